/// <summary>
/// A row of a key/value table (the album).
/// </summary>
public class s_t_value
{
    public int id;
    public string key;
    public string value_0;
    public string value_1;
}
