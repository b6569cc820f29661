using UnityEngine;

/// <summary>
/// Two-button dialog: the child "dialog" with "title", "text" and the buttons "button0" and
/// "button1" (each with its "Label"). A button runs its EventDelegate or posts its s_message.
/// </summary>
public class select_dialog_box : MonoBehaviour, IMessage
{
    public static select_dialog_box _instance;

    private EventDelegate[] m_events = new EventDelegate[2];
    private s_message[] m_messages = new s_message[2];

    void Awake()
    {
        _instance = this;
    }

    public void openSelectDialogBox(string title, string text, string button0, string button1, EventDelegate event0, EventDelegate event1)
    {
        m_events = new EventDelegate[] { event0, event1 };
        m_messages = new s_message[2];
        show(title, text, button0, button1);
    }

    void show(string title, string text, string button0, string button1)
    {
        Transform dialog = transform.Find("dialog");
        dialog.Find("title").GetComponent<UILabel>().text = title;
        dialog.Find("text").GetComponent<UILabel>().text = text;
        dialog.Find("button0/Label").GetComponent<UILabel>().text = button0;
        dialog.Find("button1/Label").GetComponent<UILabel>().text = button1;
        dialog.gameObject.SetActive(true);
    }

    void click(GameObject obj)
    {
        int index = obj.name == "button0" ? 0 : obj.name == "button1" ? 1 : -1;
        if (index < 0)
        {
            return;
        }
        transform.Find("dialog").gameObject.SetActive(false);
        if (m_events[index] != null)
        {
            m_events[index].Execute();
        }
        if (m_messages[index] != null && !string.IsNullOrEmpty(m_messages[index].m_type))
        {
            cmessage_center._instance.add_message(m_messages[index]);
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    /// <summary>
    /// "show_select_dialog": m_string title, text, the first button's label and the cancel label;
    /// m_object the s_message of each button.
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "show_select_dialog")
        {
            m_events = new EventDelegate[2];
            m_messages = new s_message[] { (s_message)message.m_object[0], (s_message)message.m_object[1] };
            show((string)message.m_string[0], (string)message.m_string[1], (string)message.m_string[2], (string)message.m_string[3]);
        }
    }
}
