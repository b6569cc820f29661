using UnityEngine;

/// <summary>
/// Owns the character's values: hunger, thirst, fatigue, cleanliness and affection.
/// </summary>
public class TrainValueManager : MonoBehaviour
{
    public static TrainValueManager _instance;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The saved value, key "TrainValue" + tag (e.g. "TrainValueGoodFeeling").
    /// </summary>
    public int GetValue(TrainValueTag tag)
    {
        return PlayerPrefs.GetInt("TrainValue" + tag);
    }

    public void AddValue(int value, TrainValueTag tag, int arg = 0)
    {
        PlayerPrefs.SetInt("TrainValue" + tag, GetValue(tag) + value);
    }

    public void RunTimeCleanlinessValue()
    {
    }

    public void RunTimeHungerSnacksValue()
    {
    }

    public void RunTimeThirstValue()
    {
    }
}
