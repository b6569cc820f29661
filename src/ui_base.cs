/*
 * Loads the text tables on Awake, then on Start registers the select dialog box with the message
 * center; its own handlers do nothing.
 */
using UnityEngine;
public class ui_base : MonoBehaviour, IMessage
{
    public GameObject m_select_dialog_box;
    public GameObject m_pack_panel;
    void Awake()
    {
        game_data._instance.load_txt();
    }
    void Start()
    {
        cmessage_center._instance.add_handle(m_select_dialog_box.GetComponent<select_dialog_box>());
    }
    void IMessage.net_message(s_net_message message)
    {
    }
    void IMessage.message(s_message message)
    {
    }
}
