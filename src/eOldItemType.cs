/// <summary>
/// Sub types (s_t_item.type_ex); Old2 is the stockings.
/// </summary>
public enum eOldItemType
{
    Old2 = 2,
}
