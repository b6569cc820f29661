/// <summary>
/// A handler on the message bus (cmessage_center).
/// </summary>
public interface IMessage
{
    void message(s_message message);
    void net_message(s_net_message message);
}
