using System.Collections.Generic;

/// <summary>
/// A row of the "task" table, read by schedule.load_txt.
/// </summary>
public class s_t_task
{
    public int m_id;
    public string m_action;
    public string m_need_action;
    public List<int> m_type = new List<int>();
    public float m_start_time;
    public float m_end_time;
}
