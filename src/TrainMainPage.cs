/*
 * Runs the training main screen: the diamond count, the calendar, the good-feeling level bar, the
 * clock, and the button clicks that open other pages or send speech messages through the message
 * center. Start registers for messages, refreshes the calendar and caches the bar's full width.
 * UpdateLevel then turns the good-feeling value and the level table into a level number, a
 * filled-bar width and a progress label. The lever string it sets is what GetNowLever later
 * parses. Messages from the center show or hide the whole GUI and single buttons, and hideAndShow
 * folds the GUI away while the photo camera is in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 训练主界面上的各种功能按钮
/// </summary>
public class TrainMainPage : MonoBehaviour, IMessage
{
    #region variables

    /// <summary>
    /// Set by the first instance to wake; other classes reach this page through it.
    /// </summary>
    public static TrainMainPage _instance = null;

    public GameObject m_gui;

    public GameObject m_guiDay;

    public GameObject m_guiMonth;

    public editRoles_gui m_editRoles;

    public UILabel m_dia;

    public UILabel m_time;

    public GameObject m_feel;

    /// <summary>
    /// Records the page opened by the latest click, for the branches that return one.
    /// </summary>
    public GameObject m_OpenGui = null;//我打开的界面

    /// <summary>
    /// bgBcheduleW is the full width of the bar background. The filled bar's width is this value
    /// times the progress fraction.
    /// </summary>
    [HideInInspector]
    public int bgBcheduleW;//记录进度条的大小，方便计算

    [HideInInspector]
    public string lever;//等级

    [HideInInspector]
    public bool isHideOrShow = true;//UIRoot是否隐藏


    #endregion

    #region Unity Methods
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        cmessage_center._instance.add_handle(this);


        _instance.UpdateCalendar();  //刷新日历
        // The full width must be cached before any width is computed; UpdateLevel reads it again
        // on each partial-progress path.
        bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;



    }

	#region EnableMethod

	void OnEnable()
	{
        
	}



	#endregion



    #endregion

    #region Own Methods
    //刷新钻石数量
    public void UpdateDia()
    {
        // Refreshing the diamond count also refreshes the level bar and the calendar.
        m_dia.text = game_player._instance.get_dia().ToString();
        UpdateLevel();

        _instance.UpdateCalendar();  //刷新日历
}
    /// <summary>
    /// 刷新日历
    /// </summary>
    public void UpdateCalendar()
    {
        // A missing DaysOfGameOperation key reads as 0 and is passed to GetGameDate unchanged.
        DateTime dateTime = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt("DaysOfGameOperation"));
        m_guiDay.GetComponent<UILabel>().text = dateTime.Day.ToString();
        // The month name comes from a language key; for month 3 the key is "data_Month3".
        m_guiMonth.GetComponent<UILabel>().text = game_data._instance.get_t_language("data_Month" + dateTime.Month.ToString());
    }

    public void UpdateDia(bool isEffect)
    {
        // With isEffect true the diamond label's parent plays its trigger and the count is
        // refreshed. With false only the feel bar's animator fires and no text changes. The sound
        // plays in both cases.
        if (isEffect)
        {
            m_dia.transform.parent.GetComponent<Animator>().SetTrigger("Trigger");
            m_dia.text = game_player._instance.get_dia().ToString();
        }
        else
        {
            m_feel.GetComponent<Animator>().SetTrigger("Trigger");
        }
        sys._instance.play_sound("sound/Others/Resource Acquisition");
        
    }

    public void UpdateLevel()
    {
        // The table is read from index 0 upward, and the first entry whose experience exceeds the
        // current value marks the level in progress.
        List<s_t_level> s_t_Levels = game_data._instance.get_LevelList();
        // lever starts at the first entry's level and keeps it if the early branch below returns.
        lever = s_t_Levels[0].level.ToString();
        //最小等级
        if (TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) < s_t_Levels[0].experience)
        {
            // Below the first threshold the label shows "0", while lever still holds the first
            // entry's level.
            m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = "0";

            bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;
            // Example: good feeling 30 and a first threshold of 100 give 0.3; with a full width of
            // 200 the bar is 60 wide and the text reads "30 / 100 (30%)".
            float bgBcheduleP = (float)TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) / (float)s_t_Levels[0].experience;

            m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width =(int)( bgBcheduleW * bgBcheduleP);
            m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = string.Format("{0} / {1} ({2})", TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling), s_t_Levels[0].experience, (bgBcheduleP * 100).ToString("0") + "%");
            // Returning here skips both the final label write and the app-rating check.
            return;

        }

        //最大等级
        if (s_t_Levels[s_t_Levels.Count - 1].experience <= TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling))
        {
            // At or above the last threshold the text shows MAX and the bar is full. There is no
            // return, so the final label write later replaces the "50" with lever.
            lever = s_t_Levels[s_t_Levels.Count - 1].level.ToString();
            m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = "MAX";
            m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = bgBcheduleW;
            m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = 50.ToString();
        }
       

        // When the value is at least the first threshold, index 0 never matches, so i - 1 is
        // always a valid index inside this branch.
        for (int i = 0; i < s_t_Levels.Count; i++)
        {
            if (s_t_Levels[i].experience > TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling))
            {
                bgBcheduleW = m_feel.transform.Find("BG/bg_schedule").GetComponent<UISprite>().width;
                // The level shown is the one whose threshold has already been passed, not the one
                // at index i.
                lever = s_t_Levels[i - 1].level.ToString();


                //之间的所又经验
                float levelSpan = s_t_Levels[i].experience - s_t_Levels[i - 1].experience;
                //与上级有多少经验
                float expInLevel = TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) - s_t_Levels[i - 1].experience;
                //占经验比例
                float progress = expInLevel / levelSpan;

                m_feel.transform.Find("BG/experience").GetComponent<UILabel>().text = string.Format("{0} / {1} ({2})", expInLevel, levelSpan, (progress * 100).ToString("0") + "%"); 

                // Keeps the filled width from going past the full width.
                if (bgBcheduleW * progress <= bgBcheduleW)
                {
                    m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = (int)(bgBcheduleW * progress);
                }
                else
                {
                    m_feel.transform.Find("BG/bg_schedule/schedule").GetComponent<UISprite>().width = bgBcheduleW;
                }
                break;

            }

        }
        // lever must hold an integer string, because int.Parse reads it just below.
        m_feel.transform.Find("BG/lever").GetComponent<UILabel>().text = lever;

        // The rating prompt is shown once, the first time the level rises above 2.
        if (!PlayerPrefs.HasKey("IsClickAppRating") && int.Parse(lever) > 2)
        {
            // The key is written before the delayed spawn, so a refresh during the 2-second wait
            // does not queue a second prompt.
            PlayerPrefs.SetInt("IsClickAppRating", 1);
            StartCoroutine(ManagerCtrl._instance.DelayFunc(2f, () =>
            {
                // After 2 seconds the AppRating prefab is created under this page at the local
                // origin with unit scale.
                GameObject appRatingObj = Resources.Load<GameObject>("ui/UIPrefab/AppRating");
                GameObject appRating = Instantiate(appRatingObj);
                appRating.transform.SetParent(transform);
                appRating.transform.localPosition = Vector3.zero;
                appRating.transform.localScale = Vector3.one;
                appRating.transform.SetParent(transform);
                appRating.SetActive(true);
            }
            ));

        }

    }

    /// <summary>
    /// 讲感觉条提到最前
    /// </summary>
    /// <param name="depth"></param>
    public void HightFeelGUI(int depth)
    {
        m_feel.transform.Find("BG").GetComponent<UIPanel>().depth = depth;
    }

    /// <summary>
    /// 获得感觉条等级
    /// </summary>
    /// <returns></returns>
    public int GetNowLever()
    {
        // lever is null until Start or UpdateLevel sets it, so calling this earlier makes
        // int.Parse throw.
        return int.Parse(lever);
    }


    /// <summary>
    /// 显示时间
    /// </summary>
    /// <param name="time">The time.</param>
    private void updateShowTime(string time)
    {
        // Expects "hour/minute": "9/5" shows "09:05" and passes 9 and 5 to the blinking label on
        // the child named "Label". Fewer than two parts throws.
        string[] timeArr = time.Split('/');

        m_time.text = string.Format("{0}:{1}", timeArr[0].PadLeft(2, '0'), timeArr[1].PadLeft(2, '0'));
        m_time.transform.Find("Label").GetComponent<LableBlinking>().UpdateTimeRot(int.Parse(timeArr[0].PadLeft(2, '0')),
            int.Parse(timeArr[1].PadLeft(2, '0')));
    }


    /// <summary>
    /// Updates the show time.
    /// </summary>
    /// <param name="time">The time.</param>
    public void updateShowTime(int time)
    {
        // time is in seconds: 3725 gives 62 whole minutes, so minute 2 and hour 1, shown as
        // "01:02". The hour is not wrapped at 24.
        int min = (time / 60) % 60;
        int hour = (time / 60) / 60;


        m_time.text = string.Format("{0}:{1}", hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'));

        // Unlike the string overload, this calls LableBlinking on m_time itself rather than on its
        // "Label" child.
        m_time.GetComponent<LableBlinking>().UpdateTimeRot(hour, min);
    }
    void OnDestroy()
    {
        // Only the registered instance clears the static reference; every instance unregisters
        // from the message center.
        if (_instance == this)
        {
            Destroy(this.gameObject);
            _instance = null;
        }
        cmessage_center._instance.remove_handle(this);
    }
    /// <summary>
    /// 显示使用指南Icon
    /// </summary>
    public void ShowHelpGUI()
    {
        m_gui.transform.Find("bt_help").gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏使用指南Icon
    /// </summary>
    public void HideHelpGUI()
    {
        m_gui.transform.Find("bt_help").gameObject.SetActive(false);
    }


    #endregion

    #region Click
    void click(GameObject obj)
    {
        // Every click first sends a message to hide the speech box, whatever button was pressed.
        s_message msg = new s_message();
        msg.m_type = "Hide_SpeakBox";
        cmessage_center._instance.add_message(msg);
        if (obj.name == "bt_help")
        {
            // The collider is off for 1 second so repeated taps cannot queue several hints.
            obj.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;
            }));

            // Maps the current task's first type to a pair of hint keys. Only the first key of the
            // pair is sent, and a task type outside 5, 8, 2, 9, 4 and 12 throws
            // KeyNotFoundException.
            Dictionary<int, List<string>> helpContent = new Dictionary<int, List<string>>();
            helpContent.Add(5, new List<string>() { "waltman_hint01", "waltman_hint02" });
            helpContent.Add(8, new List<string>() { "waltman_hint03", "waltman_hint04" });
            helpContent.Add(2, new List<string>() { "waltman_hint05", "waltman_hint06" });
            helpContent.Add(9, new List<string>() { "waltman_hint09", "waltman_hint10" });
            helpContent.Add(4, new List<string>() { "waltman_hint08", "waltman_hint07" });
            helpContent.Add(12, new List<string>() { "waltman_hint11", "waltman_hint12" });
            s_message showContent = new s_message();
            showContent.m_type = "Update_Speak_Demand";

            showContent.m_string.Add(helpContent[ManagerCtrl._instance.m_now_task.m_type[0]][0]);
            cmessage_center._instance.add_message(showContent);

        }
        else if (obj.name == "bt_shop")
        {
            // The shop, gift, collection, backpack, mystery, wish-food and calendar branches store
            // the page they open in m_OpenGui. The recharge branch does not.
            m_OpenGui = ShopManager._instance.openShopGUI(m_gui);
        }
        else if (obj.name == "bt_grft")
        {

            // The gift button is gated in this order: a gift already taken today, then the first
            // run of the scene, then a stored schedule type other than 11. Only when all three
            // pass does the gift page open.
            if (PlayerPrefs.HasKey("IsThereTodayGift"))
            {
                s_message msgshow = new s_message();
                msgshow.m_type = "Update_Speak_Demand";
                msgshow.m_string.Add("gift_notice06");
                msgshow.m_bools.Add(false);
                cmessage_center._instance.add_message(msgshow);
                return;
            }

            //第一次进入场景，礼物不能打开
            if (!ManagerCtrl.IsGameNormalRuntime)
            {
                s_message msgshow = new s_message();
                msgshow.m_type = "Update_Speak_Demand";
                msgshow.m_string.Add("gift_notice09");
                msgshow.m_bools.Add(false);
                cmessage_center._instance.add_message(msgshow);
                return;
            }
            // A missing key reads as 0, but the HasKey test below keeps that default from reaching
            // the lookup.
            int scheduleType = PlayerPrefs.GetInt("now_schedule_type");

            if (PlayerPrefs.HasKey("now_schedule_type") && scheduleType != 11)
            {
                Debug.Log(PlayerPrefs.GetInt("now_schedule_type"));
                Dictionary<int, List<string>> showTips = new Dictionary<int, List<string>>();

                // Covers schedule types 1 to 10 and 12, and only the first key of each pair is
                // shown. Any other stored type throws on lookup.
                showTips.Add(2, new List<string>() { "gift_notice08", "waltman_hint02" });
                showTips.Add(4, new List<string>() { "gift_notice08", "waltman_hint04" });
                showTips.Add(9, new List<string>() { "gift_notice05", "waltman_hint10" });
                showTips.Add(12, new List<string>() { "gift_notice05", "waltman_hint12" });
                showTips.Add(10, new List<string>() { "gift_notice07", "waltman_hint10" });
                showTips.Add(8, new List<string>() { "gift_notice04", "waltman_hint12" });

                showTips.Add(5, new List<string>() { "gift_notice03", "waltman_hint12" });
                showTips.Add(6, new List<string>() { "gift_notice03", "waltman_hint12" });
                showTips.Add(3, new List<string>() { "gift_notice02", "waltman_hint12" });
                showTips.Add(7, new List<string>() { "gift_notice02", "waltman_hint12" });
                showTips.Add(1, new List<string>() { "gift_notice01", "waltman_hint12" });
                s_message showContent = new s_message();
                showContent.m_type = "Update_Speak_Demand";

                showContent.m_string.Add(showTips[PlayerPrefs.GetInt("now_schedule_type")][0]);
                showContent.m_bools.Add(false);
                cmessage_center._instance.add_message(showContent);


                return;
            }

            Debug.Log("打开礼品界面");
            m_OpenGui = GiftManagerPage._instance.OpenGiftsGUI(m_gui);
        }
        else if (obj.name == "bt_memory")
        {
            Debug.Log("打开收藏界面");
            m_OpenGui = HoldingPageManager._instance.OpenHoldingPupup(HoldingPopup.select, m_gui);
        }
        else if (obj.name == "bt_lockers")
        {
            Debug.Log("打开背包界面");
            m_OpenGui = BackpackManager._instance.openShopGUI(m_gui);
        }
        else if (obj.name == "bt_mystrcal")
        {
            m_OpenGui = ShopManager._instance.openMystrcalGUI(m_gui);
        }
        else if (obj.name == "bt_masonry")
        {
            ShopManager._instance.openRechargeGUI(m_gui);
        }
        else if (obj.name == "bt_hideAndShow")
        {
            hideAndShow(obj);
        }
        else if (obj.name == "bt_Time")
        {
            Debug.Log("打开心愿食物说明");
            m_OpenGui = WishFood._instance.OpenWishFoodPage(m_gui);
        }
        else if (obj.name == "bt_calendar")
        {
            Debug.Log("打开日历");
            m_OpenGui = CalendarManager._instance.OpenCalendarPage(m_gui);
        }
        else if (obj.name == "bt_covered" || obj.name == "bt_closeLight")
        {
            // These buttons are turned on by the light_state and bad_state messages, and a click
            // turns them off again.
            obj.SetActive(false);
        }

    }

    /// <summary>
    /// 展开隐藏Gui
    /// </summary>
    private void hideAndShow(GameObject obj)
    {
        //隐藏GUI
        if (isHideOrShow)
        {
            // Hiding calls add_scale_anim on m_gui with 1 then 0, rotates the button to 135° on z,
            // opens the photo camera and hides the random reward objects.
            sys._instance.add_scale_anim(m_gui, 0.3f, 1f, 0, 0);
            sys._instance.add_rot_anim(obj, 0.3f, obj.transform.localRotation.eulerAngles, new Vector3(0, 0, 135), 0);
            isHideOrShow = false;
            PhotoManager._instance.openPhotoCam();
            RandomReward_gui._instance.hideAllObj();
            // The collider stays off for 1 second, so the fold animation cannot be reversed while
            // it is playing.
            obj.GetComponent<BoxCollider>().enabled = false;
            obj.transform.Find("Sprite").gameObject.SetActive(false);

            StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;
            }));
        }
        //显示GUI
        else
        {
            // The flag is flipped first, so the next click takes the hide branch.
            isHideOrShow = true;
            // Showing reverses the hide: scale arguments 0 then 1, a rotation to -45°, the camera
            // closed and the reward objects shown again.
            sys._instance.add_scale_anim(m_gui, 0.3f, 0, 1f, 0);
            sys._instance.add_rot_anim(obj, 0.3f, obj.transform.localRotation.eulerAngles, new Vector3(0, 0, -45), 0);
            PhotoManager._instance.closeCam();
            RandomReward_gui._instance.ShowAllObj();
            obj.GetComponent<BoxCollider>().enabled = false;

            // The button's Sprite comes back after 0.3 seconds and is set active again at 1
            // second, when the collider is re-enabled.
            StartCoroutine(ManagerCtrl._instance.DelayFunc(0.3f, () =>
            {
                obj.transform.Find("Sprite").gameObject.SetActive(true);
            }));

            StartCoroutine(ManagerCtrl._instance.DelayFunc(1f, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;
                obj.transform.Find("Sprite").gameObject.SetActive(true);
            }));
        }
    }

    /// <summary>
    /// 文件夹按钮监听
    /// </summary>
    /// <param name="go"></param>
    public void folderEvent(GameObject go)
    {
        if (go.name == "new")
        {
            // "new" asks to save first: one choice opens the save dialog, the other calls
            // initMakeup on the makeup page by name.
            EventDelegate saveDelegate = new EventDelegate();
            saveDelegate.target = save_file._instance;
            saveDelegate.methodName = "openMakeupDialog";
            // The save choice passes m_gui as the first argument of openMakeupDialog.
            saveDelegate.parameters[0].value = m_gui;

            EventDelegate changeSceneDelegate = new EventDelegate();
            changeSceneDelegate.target = MakeupPage._instance;
            changeSceneDelegate.methodName = "initMakeup";
            string titles = game_data._instance.get_t_language("button_know04");
            string text = game_data._instance.get_t_language("prompt_list2");

            string button0 = game_data._instance.get_t_language("button_know02");
            string button1 = game_data._instance.get_t_language("button_know03");
            select_dialog_box._instance.openSelectDialogBox(titles, text, button0, button1, saveDelegate, changeSceneDelegate);
        }
        else if (go.name == "save")
        {
            // The save, list, import and share branches all work on makeup files and pass m_gui to
            // the page they open.
            FileManager._instance.m_save.openMakeupDialog(m_gui);
        }
        else if (go.name == "list")
        {
            FileManager._instance.m_folder.openFileFolder(eFileType.MAKEUP, m_gui);
        }
        else if (go.name == "import")
        {
            ShareManager._instance.openImportPanel(eFileType.MAKEUP, m_gui);
        }
        else if (go.name == "share")
        {
            ShareManager._instance.openSharePanel(eFileType.MAKEUP, m_gui);
        }
    }
    #endregion

    #region IMessage
    public void message(s_message message)
    {

        // A game-time message is accepted but changes nothing here.
        if (message.m_type == "Update_game_time")
        {
        }
        else if (message.m_type == "light_state")
        {
            // The light and covered buttons appear on these state messages and hide themselves
            // when clicked.
            m_gui.transform.Find("bt_closeLight").gameObject.SetActive(true);
        }
        else if (message.m_type == "bad_state")
        {
            m_gui.transform.Find("bt_covered").gameObject.SetActive(true);
        }
        else if (message.m_type == "Hide_MainGUi")
        {
            // Hide_MainGUi and Show_Main_m_gui toggle the whole GUI; the Grft pair toggles only
            // the gift button.
            m_gui.SetActive(false);
        }
        else if (message.m_type == "Show_GrftUI")
        {
            m_gui.transform.Find("bt_grft").gameObject.SetActive(true);
        }
        else if (message.m_type == "Hide_GrftUI")
        {
            m_gui.transform.Find("bt_grft").gameObject.SetActive(false);
        }
        else if (message.m_type == "Show_Main_m_gui")
        {
            m_gui.SetActive(true);
        }
    }
    public void net_message(s_net_message message)
    {

    }
    #endregion
}
