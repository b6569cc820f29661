/*
 * Main photo-mode screen. Its buttons leave view mode, open the pose gallery in m_photo_gui, open
 * the photo camera, or open ShopManager's clothing panel or the attention link. After every click,
 * matched or not, a "Click_Any_Button" message is posted.
 */
using UnityEngine;

public class photo_page : MonoBehaviour
{
    public static photo_page _instance = null;

    public GameObject m_gui;
    public GameObject m_photo_gui;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        //海外版不需要看贴吧
        if (game_data._instance.m_distribution_channel == e_distribution_channel.channel_android_overseas || game_data._instance.m_distribution_channel == e_distribution_channel.channel_android_universal)
        {
            // bt_FBAD is hidden for both the overseas and the universal Android channels.
            transform.Find("gui/bt_FBAD").gameObject.SetActive(false);
        }
    }

    void click(GameObject obj)
    {
        if (obj.name == "bt_main")
        {
            // Asks the director to run "Start_ViewMode" with "ViewAction_close", then hides this
            // screen.
            var mess = new s_message();
            mess.m_type = "play_director";
            mess.m_string.Add("Start_ViewMode");
            mess.m_string.Add("ViewAction_close");
            cmessage_center._instance.add_message(mess);
            m_gui.SetActive(false);
        }
        else if (obj.name == "bt_begin")
        {
            // Swaps this screen for the pose gallery; photo_gui hides itself and shows m_gui again
            // when closed.
            m_gui.SetActive(false);
            m_photo_gui.SetActive(true);
        }
        else if (obj.name == "bt_cam")
        {
            PhotoManager._instance.openPhotoCam(m_gui);
        }
        else if (obj.name == "bt_FBAD")
        {
            ShopManager._instance.Primaryclothing(gameObject);
        }
        else if (obj.name == "bt_Attention")
        {
            Application.OpenURL(game_data._instance.m_AttentionURL);
        }

        var mes = new s_message();
        mes.m_type = "Click_Any_Button";
        cmessage_center._instance.add_message(mes);
    }
}
