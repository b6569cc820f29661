/// <summary>
/// A network message; nothing here sends one.
/// </summary>
public class s_net_message
{
}
