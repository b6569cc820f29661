/// <summary>
/// Keys TrainValueManager's five values; each PlayerPrefs key is "TrainValue" plus the tag's name.
/// </summary>
public enum TrainValueTag
{
    Hunger,
    Thirst,
    Fatigue,
    Cleanliness,
    GoodFeeling,
}
