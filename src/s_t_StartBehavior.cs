/// <summary>
/// A row of the StartBehavior table.
/// </summary>
public class s_t_StartBehavior
{
    public int tag;
    public int needValue;
}
