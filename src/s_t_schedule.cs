/// <summary>
/// A row of the "director" table, read by schedule.load_txt.
/// </summary>
public class s_t_schedule
{
    public int m_id;
    public string m_name;
    public string m_icon;
    public string m_action;
    public int m_type;
    /// <summary>
    /// Start and end are floats, so they can hold fractional values.
    /// </summary>
    public float m_start_time;
    public float m_end_time;
    public int m_need_id_0;
    public int m_need_id_1;
    public int m_need_id_2;
    public int m_need_id_3;
    /// <summary>
    /// The cast fields pair up by suffix: m_cast_id_N goes with m_cast_num_N, for N from 0 to 5,
    /// six pairs in all.
    /// </summary>
    public int m_cast_id_0;
    public int m_cast_num_0;
    public int m_cast_id_1;
    public int m_cast_num_1;
    public int m_cast_id_2;
    public int m_cast_num_2;
    public int m_cast_id_3;
    public int m_cast_num_3;
    public int m_cast_id_4;
    public int m_cast_num_4;
    public int m_cast_id_5;
    public int m_cast_num_5;
    public int m_produce_id;
    /// <summary>
    /// An int, not a fraction.
    /// </summary>
    public int m_produce_probability;
}
