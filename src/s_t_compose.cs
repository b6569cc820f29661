/// <summary>
/// A row of the compose table: a behaviour and up to five (item, amount) needs; amount 0 is unused.
/// </summary>
public class s_t_compose
{
    public int id;
    public string key;
    public string luckType;
    public int tag;
    public string playBehavior;
    public int behaviorTime;
    public int demand_0;
    public int value_0;
    public int demand_1;
    public int value_1;
    public int demand_2;
    public int value_2;
    public int demand_3;
    public int value_3;
    public int demand_4;
    public int value_4;
}
