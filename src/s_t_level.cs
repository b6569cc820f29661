/// <summary>
/// A row of the level table.
/// </summary>
public class s_t_level
{
    public int level;
    public int experience;
}
