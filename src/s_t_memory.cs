/// <summary>
/// A row of the memory table.
/// </summary>
public class s_t_memory
{
    public int m_id;
    public string m_index;
    public string m_godFeel;
    public string m_icon;
    public string m_slogan;
    public string m_playScript;
    public string m_UnlockExplan;
    public string m_lockExplan;
}
