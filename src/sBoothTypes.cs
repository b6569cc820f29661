/// <summary>
/// A shop tab: its label, item type and, on the overview cards, the types it covers.
/// </summary>
public class sBoothTypes
{
    public string sName;
    public int iType;
    public int iExType;
    public string sSlogan;
    public int index;
    public string icon;
    public int[] itemType;
}
