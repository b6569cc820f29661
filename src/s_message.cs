using System.Collections;

/// <summary>
/// A bus message: its name and untyped payload lists.
/// </summary>
public class s_message
{
    public string m_type;
    public ArrayList m_ints = new ArrayList();
    public ArrayList m_string = new ArrayList();
    public ArrayList m_bools = new ArrayList();
    public ArrayList m_object = new ArrayList();
}
