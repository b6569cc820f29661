/// <summary>
/// A row of the item table.
/// </summary>
public class s_t_item
{
    public int id;
    public string name;
    public string icon;
    public string text;
    public string res;
    public int type;
    public int type_ex;
    public int index;
    public string value_0;
    public string value_2;
    public int isSexy;
    public int resDuration;
    public int dia_cost;
    public int gold;
    public int source;
    public int showLevel;
    public int goods;

    /// <summary>
    /// Gold price.
    /// </summary>
    public int get_cost()
    {
        return gold;
    }
}
