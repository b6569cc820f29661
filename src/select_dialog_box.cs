using UnityEngine;

/// <summary>
/// Two-button dialog.
/// </summary>
public class select_dialog_box : MonoBehaviour, IMessage
{
    public static select_dialog_box _instance;

    void Awake()
    {
        _instance = this;
    }

    public void openSelectDialogBox(string title, string text, string button0, string button1, EventDelegate event0, EventDelegate event1)
    {
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    void IMessage.message(s_message message)
    {
    }
}
