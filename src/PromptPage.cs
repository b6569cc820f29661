/*
 * Drives the speech box and the opening panel from messages sent through cmessage_center, and
 * handles clicks on their buttons by object name. Start registers this page as an IMessage handler
 * and OnDestroy removes it again. Most message types show, hide, move or retexture m_SpeakBox, or
 * type localized text into m_Speak with a TypewriterEffect. The PlayerPrefs key
 * NewTrainGameInitValue links two handlers: New_BieGuide_Over moves it from 2 to 3, and a
 * StartGame click at 3 plays the opening and moves it to 4. The isStart flag turns later StartGame
 * clicks into a plain swap from speakGui to TrainMainPage's GUI.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PromptPage : MonoBehaviour, IMessage
{
    /// <summary>
    /// The box that the Open, Update, Position, Image and Hide messages act on. It needs an
    /// Animator with an IsShow trigger and a child named Mascot that carries a UITexture.
    /// </summary>
    [SerializeField]
    Transform m_SpeakBox;
    [SerializeField]
    Transform m_Speak;
    /// <summary>
    /// Panel with a StartGame button and a text label. show_learn_text opens it, and StartGame
    /// clicks hide it.
    /// </summary>
    [SerializeField]
    Transform speakGui;
    [SerializeField]
    Transform m_EventButton;
    [SerializeField]
    Transform m_HideBoxButton;
    /// <summary>
    /// Set by the first StartGame click even when the PlayerPrefs key is absent and nothing else
    /// happened.
    /// </summary>
    bool isStart;

    private void Awake()
    {

    }

    void Start()
    {
        // Paired with remove_handle in OnDestroy, so the handler is registered for this
        // component's lifetime from Start on.
        cmessage_center._instance.add_handle(this);

    }

    private void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// Branches on the clicked object's name. A name that matches no branch does nothing.
    /// </summary>
    void click(GameObject obj)
    {
        var m_name = obj.name;
        if (m_name == "StartGame" && !isStart)
        {
            // With no stored stage, this click changes no panel but still sets isStart, so the
            // next click takes the swap branch.
            if (PlayerPrefs.HasKey("NewTrainGameInitValue"))
            {

                // Stage 3 is set by New_BieGuide_Over. Writing 4 here stops the opening from being
                // queued again.
                if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 3)
                {
                    s_message mess = new s_message();
                    mess.m_type = "play_director";
                    mess.m_string.Add("game");
                    mess.m_string.Add("kaichang2");
                    cmessage_center._instance.add_message(mess);

                    speakGui.gameObject.SetActive(false);
                    PlayerPrefs.SetInt("NewTrainGameInitValue",4);
                    // The current time is stored as its ToString text, next to a fixed starting
                    // game_time.
                    PlayerPrefs.SetString("world_time", timer.now().ToString());
                    PlayerPrefs.SetInt("game_time", 25500);
                }
                else
                {
                    // Any stored stage other than 3 skips the opening and goes straight to the
                    // main GUI.
                    speakGui.gameObject.SetActive(false);
                    TrainMainPage._instance.m_gui.SetActive(true);
                }

            }
            isStart = true;
        }
        else if (m_name == "StartGame" && isStart)
        {
            speakGui.gameObject.SetActive(false);
            TrainMainPage._instance.m_gui.SetActive(true);
        }
        else if (m_name == "bt_share")
        {
            // The hide button and the box are closed before the shop opens over the main GUI.
            m_HideBoxButton.gameObject.SetActive(false);
            m_SpeakBox.gameObject.SetActive(false);
            ShopManager._instance.openShopGUI(TrainMainPage._instance.m_gui);

        }
        else if (m_name == "hide_gui")
        {
            // Here obj is the hide_gui button itself, so the button hides along with the box.
            obj.SetActive(false);
            m_SpeakBox.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Compares m_type against fixed strings. Any other type is ignored.
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "Open_SpeakBox")
        {
            m_SpeakBox.gameObject.SetActive(true);
            // Opening resets the position, which undoes any earlier Update_Speak_Position.
            m_SpeakBox.transform.localPosition = Vector3.zero;
        }
        else if (message.m_type == "Update_Speak_text")
        {

            // Plain text hides the event button, while the Demand variant below shows it.
            m_EventButton.gameObject.SetActive(false);
            m_SpeakBox.gameObject.SetActive(true);
            m_SpeakBox.GetComponent<Animator>().SetTrigger("IsShow");
            TypewriterEffect typewriterEffect = m_Speak.GetComponent<TypewriterEffect>();
            if (typewriterEffect==null)
            {
                typewriterEffect = m_Speak.gameObject.AddComponent<TypewriterEffect>();
            }
            // The typewriter is off while its text and speed are set, and back on only after the
            // optional sound. m_string[0] goes through get_t_language before display.
            typewriterEffect.enabled = false;
            typewriterEffect.mFullText = game_data._instance.get_t_language(message.m_string[0].ToString());            
            typewriterEffect.charsPerSecond = 30;
            // An optional second string names a sound for sys to play.
            if (message.m_string.Count>=2)
            {
                sys._instance.play_sound(message.m_string[1].ToString());

            }
            typewriterEffect.enabled = true;
        }
        else if (message.m_type == "Update_Speak_Demand")
        {

            // Also shows the event button and the hide button. The second string goes to girl01's
            // girlBroadcast instead of to a sound.
            m_EventButton.gameObject.SetActive(true);
            m_SpeakBox.gameObject.SetActive(true);
            m_HideBoxButton.gameObject.SetActive(true);
            m_SpeakBox.GetComponent<Animator>().SetTrigger("IsShow");
            TypewriterEffect typewriterEffect = m_Speak.GetComponent<TypewriterEffect>();
            if (typewriterEffect == null)
            {
                typewriterEffect = m_Speak.gameObject.AddComponent<TypewriterEffect>();
            }
            typewriterEffect.enabled = false;
            typewriterEffect.mFullText = game_data._instance.get_t_language(message.m_string[0].ToString());
            typewriterEffect.charsPerSecond = 30;
            if (message.m_string.Count >= 2)
            {
                director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast(message.m_string[1].ToString());

            }
            // Only the count of m_bools is checked, so any entry, true or false, hides the event
            // button again.
            if (message.m_bools.Count>=1)
            {
                m_EventButton.gameObject.SetActive(false);
            }
            typewriterEffect.enabled = true;
        }
        else if (message.m_type == "Update_Speak_Position")
        {
            // Expects "x,y,z" in invariant culture, so "0,-120,0" places the box at (0,-120,0).
            // Fewer than three parts changes nothing, and a non-numeric part makes float.Parse
            // throw.
            string[] pos = ((string)message.m_string[0]).Split(',');
            if (pos.Length >= 3)
            {
                Vector3 temp = new Vector3();
                temp.x = float.Parse(pos[0], CultureInfo.InvariantCulture);
                temp.y = float.Parse(pos[1], CultureInfo.InvariantCulture);
                temp.z = float.Parse(pos[2], CultureInfo.InvariantCulture);
                m_SpeakBox.transform.localPosition = temp;
            }
        }
        else if (message.m_type == "Update_SpeakBox_Image")
        {
            // Loads from Resources under ui/texture/. A missing texture leaves the current mascot
            // image in place.
            Texture temp = Resources.Load("ui/texture/" + message.m_string[0].ToString()) as Texture;
            if (temp != null)
            {
                m_SpeakBox.Find("Mascot").GetComponent<UITexture>().mainTexture = temp;
            }
        }
        else if (message.m_type == "Hide_SpeakBox")
        {
            m_SpeakBox.gameObject.SetActive(false);
        }

        else if (message.m_type == "show_learn_text")
        {
            // && binds tighter than ||, so this runs when speakGui is already active, or when
            // isHideOrShow is set and either the main GUI is active or no GUI is open.
            if ((TrainMainPage._instance.m_gui.activeInHierarchy || TrainMainPage._instance.m_OpenGui == null) && TrainMainPage._instance.isHideOrShow || speakGui.gameObject.activeInHierarchy)
            {
                // Stopping this page's coroutines cancels an earlier pending StartGame reveal. The
                // delay is girlBroadcast's return value plus 2, so a return of 3 shows StartGame
                // after 5 seconds.
                StopAllCoroutines();
                    StartCoroutine(ManagerCtrl._instance.DelayFunc(director._instance.get_unit("girl01").GetComponent<face>().girlBroadcast(message.m_string[2].ToString()) + 2, () =>
                    {
                        speakGui.transform.Find("StartGame").gameObject.SetActive(true);
                    }));
                   // The panel opens only with more than four strings and a fifth equal to 1.
                   // int.Parse throws on a non-integer. The panel text comes from m_string[1].
                   if (message.m_string.Count > 4)
                        if (int.Parse(message.m_string[4].ToString()) == 1)
                        {

                        speakGui.gameObject.SetActive(true);
                        speakGui.transform.Find("StartGame").gameObject.SetActive(false);

                        speakGui.transform.Find("text").GetComponent<UILabel>().text = game_data._instance.get_t_language(message.m_string[1].ToString());

                            TrainMainPage._instance.m_gui.SetActive(false);

                        }
            }

        }
        else if (message.m_type == "New_BieGuide_Over")
        {
            // With no key, game_player initialises the values. A stored 2 becomes 3, which arms
            // the opening on the next StartGame click. Other values stay as they are.
            if (!PlayerPrefs.HasKey("NewTrainGameInitValue"))
            {
                game_player._instance.NewGameInitValue();
            }
            else if (PlayerPrefs.GetInt("NewTrainGameInitValue") == 2)
            {
                PlayerPrefs.SetInt("NewTrainGameInitValue", 3);
            }
        }
        else if (message.m_type == "Show_MainGUI")
        {
            // Starts the time updates one second after the main GUI is shown. The delay runs on
            // ManagerCtrl, so a learn text that cancels this page's coroutines leaves it.
            ManagerCtrl._instance.StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, () =>
            {
                ManagerCtrl._instance.StartTimeUpdate();
            }));
        }
    }

    /// <summary>
    /// Network messages are ignored.
    /// </summary>
    void IMessage.net_message(s_net_message message)
    {

    }

}
