/// <summary>
/// One of the character's values (HungerManager, ThirstManager, ...).
/// </summary>
public interface BasisValue
{
    int AddValue(int value);
    int GetValue();
    int LessenValue(int value);
    int SetValue(int value);
}
