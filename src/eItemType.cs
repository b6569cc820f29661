/// <summary>
/// Item types of the item table.
/// </summary>
public enum eItemType
{
    POSE = 60,
    UNIONTHING = 61,
}
