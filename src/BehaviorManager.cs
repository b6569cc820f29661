/*
 * Chooses and times the character's behaviour on each game-time tick. After StartUpdateBehavior
 * registers it, each Update_game_time message first runs the current action's countdown. It then
 * picks a fixed-time behaviour from the virtual clock, else a need-driven one, else a random
 * autonomous action. The static code currentBehavior tracks what runs, and isUpdateBehavior blocks
 * new temporary or autonomous actions until leftTime drops below zero. The playing action is saved
 * in PlayerPrefs as "name/time" under LastUnfinishedAnimation, so StartBehavior can deduct time
 * passed and PlayAutonomyBehavior can resume it. StartGiftsBehavior suspends tick handling until
 * EndGiftsBehavior.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class BehaviorManager : MonoBehaviour, IMessage
{
    CleanlinessBehavior m_cleanlinessBehavior;
    HungerBehavior m_hungerBehavior;
    ThirstBehavior m_thirstBehavior;
    FatigueBehavior m_fatigueBehavior;
    GoodFeelingBehavior m_goodFeelingBehavior;
    AutonomyBehavior m_AutonomyBehavior;

    GameTimeManager m_gameTimeManager;

    /// <summary>
    /// Only the first instance to wake sets _instance, but every instance still runs Init.
    /// </summary>
    public static BehaviorManager _instance;
    /// <summary>
    /// Codes used here: 0 none, 2 eating or drinking, 4 cleanliness or gifts, 8 fatigue, 16
    /// autonomous action and a fixed slot, 32, 64 and 128 fixed slots that only log. The code is
    /// static, so every instance shares it.
    /// </summary>
    public static int currentBehavior { get; protected set; }
    public bool isTest = true;

    /// <summary>
    /// True when a new temporary or autonomous action may start; cleared while an action's
    /// countdown runs.
    /// </summary>
    public bool isUpdateBehavior;
    public bool isStartGameBehavior;

    /// <summary>
    /// Remaining time of the current action, in the same units as the elapsed value carried by each
    /// tick message.
    /// </summary>
    int leftTime;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        Init();
    }

    void Start()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        m_cleanlinessBehavior = new CleanlinessBehavior();
        m_hungerBehavior = new HungerBehavior();
        m_thirstBehavior = new ThirstBehavior();
        m_fatigueBehavior = new FatigueBehavior();
        m_goodFeelingBehavior = new GoodFeelingBehavior();
        m_AutonomyBehavior = new AutonomyBehavior();
        m_gameTimeManager = GameTimeManager._instance;
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// 开始行为系统
    /// </summary>
    public void StartUpdateBehavior()
    {
        // Tick messages reach this object only after this registration; OnDestroy removes it.
        cmessage_center._instance.add_handle(this);
        isUpdateBehavior = true;
    }

    /// <summary>
    /// 行为系统启动
    /// </summary>
    public void StartBehavior()
    {
        // Time passed is taken from the saved remaining time. Example: a saved "name/120" with 45
        // elapsed leaves 75 in leftTime and in the key; with 200 elapsed the key is deleted, so
        // nothing resumes.
        ulong elapsed = GameTimeManager._instance.timeCalculate;

        if (PlayerPrefs.HasKey("LastUnfinishedAnimation"))
        {
            //断点小于减去差值
            string[] directorNameArr = PlayerPrefs.GetString("LastUnfinishedAnimation").Split('/');

            if (ulong.Parse(directorNameArr[1]) > elapsed)
            {
                ulong time = ulong.Parse(directorNameArr[1]) - elapsed;
                leftTime = (int)time;
                PlayerPrefs.SetString("LastUnfinishedAnimation", string.Format("{0}/{1}", directorNameArr[0], time.ToString()));
            }
            else
            {
                PlayerPrefs.DeleteKey("LastUnfinishedAnimation");
            }
        }
    }

    /// <summary>
    /// 更新行为系统
    /// </summary>
    /// <param name="message"></param>
    private void UpdateBehavior(s_message message)
    {
        // No behaviour runs until the first-run stage reaches 2.
        if (PlayerPrefs.GetInt("NewTrainGameInitValue") < 2)
        {
            return;
        }

        // The first string is the virtual time, split by '/' for FixedTimeBehavior, which returns
        // a fixed code or a value UpdateFixedBehavior does not match.
        string[] temp = message.m_string[0].ToString().Split('/');
        int fixedBehavior = m_gameTimeManager.m_gameVirtualTime.FixedTimeBehavior(temp);

        //固定的
        if (UpdateFixedBehavior(fixedBehavior))
        {
            //做好相应动作
            PlayerPrefs.DeleteKey("LastUnfinishedAnimation");
        }
        //非固定
        else if (isUpdateBehavior && !UpdateTemporaryBehavior())
        {
            // Reached only when no fixed slot matches, actions are unlocked and no need was
            // handled; during a fixed slot the saved action is deleted instead, so it is not
            // resumed later.
            PlayAutonomyBehavior();
        }

        // Sent on every tick: the GrftUI is hidden only while the fatigue code 8 is current.
        if (currentBehavior == 8)
        {
            s_message m = new s_message();
            m.m_type = "Hide_GrftUI";
            cmessage_center._instance.add_message(m);
        }
        else
        {
            s_message m = new s_message();
            m.m_type = "Show_GrftUI";
            cmessage_center._instance.add_message(m);
        }


    }
    /// <summary>
    /// 更新固定行为
    /// </summary>
    bool UpdateFixedBehavior(int behavior)
    {
        // Each fixed code starts its behaviour only when it differs from currentBehavior, so a
        // slot that spans many ticks starts once. Any matched code still returns true, which keeps
        // temporary and autonomous actions off for the whole slot. If code 16 is already current
        // from an autonomous action, the fixed 16 slot does nothing.
        if (behavior == 2)
        {

            if (currentBehavior != behavior)
            {
                m_hungerBehavior.StartHunger();
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 4)
        {
            if (currentBehavior != behavior)
            {
                m_cleanlinessBehavior.StartCleanliness();
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 8)
        {
            if (currentBehavior != behavior)
            {
                m_fatigueBehavior.PlayFatigueBehavior();
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 16)
        {
            if (currentBehavior != behavior)
            {
                Debug.Log("锻炼时间");
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 32)
        {
            if (currentBehavior != behavior)
            {
                Debug.Log("刷牙时间");
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 64)
        {
            if (currentBehavior != behavior)
            {
                Debug.Log("吹头时间");
                currentBehavior = behavior;
            }
            return true;
        }
        else if (behavior == 128)
        {
            if (currentBehavior != behavior)
            {
                Debug.Log("瑜伽时间");
                currentBehavior = behavior;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 更新临时行为
    /// </summary>
    /// <returns></returns>
    bool UpdateTemporaryBehavior()
    {
        //吃东西
        if (TrainValueManager._instance.GetValue(TrainValueTag.Hunger) < 50)
        {
            // Needs are checked in the order hunger, thirst, fatigue, and only the first one below
            // its threshold is handled. A hungry character with no item of type 22 returns false
            // without checking thirst, so an autonomous action plays instead. While code 8 is
            // current, eating and drinking are refused.
            if (currentBehavior != 8)
            {
                if (BackpackManager._instance.HasItemOfType(22))
                {
                    m_hungerBehavior.StartHunger();
                    currentBehavior = 2;
                    return true;
                }
                return false;
            }
            else
            {
                Debug.Log("现在不是吃饭时间感觉到饿了  但是在睡觉 所以不吃东西");
                return false;
            }
        }
        //渴了
        else if (TrainValueManager._instance.GetValue(TrainValueTag.Thirst) < 50)
        {
            if (currentBehavior != 8)
            {
                if (BackpackManager._instance.HasItemOfType(21))
                {
                    m_thirstBehavior.StartThirst();
                    // Drinking sets code 2, the same code as eating.
                    currentBehavior = 2;
                    return true;
                }

                return false;
            }
            else
            {
                Debug.Log("现在不是吃饭时间感觉到渴了  但是在睡觉 所以不吃东西");
                return false;
            }
        }
        //疲劳了
        else if (TrainValueManager._instance.GetValue(TrainValueTag.Fatigue) < 0)
        {
            // Fatigue below zero starts the fatigue behaviour even when code 8 is already current.
            m_fatigueBehavior.PlayFatigueBehavior();
            currentBehavior = 8;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置提升相应训练数值的物品
    /// </summary>
    /// <param name="id"></param>
    public void SetUseItemData(s_t_item _s_item)
    {
        // Routes the chosen item by type: 21 to thirst, 20 and 22 to hunger, 23 to good feeling,
        // 24 to cleanliness; other types are ignored.
        switch (_s_item.type)
        {
            case 21:
                m_thirstBehavior.SetUseItemData(_s_item);
                break;
            case 20:
            case 22:
                m_hungerBehavior.SetUseItemData(_s_item);
                break;
            case 23:
                m_goodFeelingBehavior.SetUseItemData(_s_item);
                break;
            case 24:
                m_cleanlinessBehavior.SetUseItemData(_s_item);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放洗澡动作
    /// </summary>
    public void PlayCleanlinessBehavior()
    {
        m_cleanlinessBehavior.PlayCleanliness();
    }
    /// <summary>
    /// 播放吃东西动作
    /// </summary>
    public void PlayhungerBehavior()
    {
        m_hungerBehavior.PlayhungerBehavior();
    }

    /// <summary>
    /// 播放喝水动作
    /// </summary>
    public void PlayThirstBehavior()
    {
        m_thirstBehavior.PlayThirstBehavior();
    }

    /// <summary>
    /// 播放自主行为
    /// </summary>
    public void PlayAutonomyBehavior()
    {
        // Code 16 blocks repeats until currentBehavior changes. A saved unfinished action takes
        // precedence over a new random one and resumes with its stored remaining time.
        if (currentBehavior != 16)
        {
            if (PlayerPrefs.HasKey("LastUnfinishedAnimation"))
            {
                string[] directorNameArr = PlayerPrefs.GetString("LastUnfinishedAnimation").Split('/');

                sys._instance.prompt_dialog_box("上次未播完动作 ：" + directorNameArr[0]);

                UpdateAction(directorNameArr[0], int.Parse(directorNameArr[1]));
                // UpdateAction has just saved the key again; deleting it here means the resumed
                // action ends through the keyless branch of the tick countdown.
                PlayerPrefs.DeleteKey("LastUnfinishedAnimation");
            }
            else
            {
                m_AutonomyBehavior.PlayAutonomyBehavior();
            }
            currentBehavior = 16;
        }
    }

    /// <summary>
    /// 播放微信送花行为
    /// </summary>
    public void PlayGoodFeelingBehavior()
    {
        m_goodFeelingBehavior.PlayGoodFeelingBehavior();
    }

    /// <summary>
    /// 添加动作
    /// </summary>
    /// <param name="directorName">动画名</param>
    /// <param name="time">动画剩余时间</param>
    public void UpdateAction(int time, string directorName = null)
    {
        // The key is written only when a name is given; the countdown starts either way.
        if (directorName != null)
        {
            PlayerPrefs.SetString("LastUnfinishedAnimation", string.Format("{0}/{1}", directorName, time.ToString()));
        }
        StartCoroutine(AllowUpdateAction(time));
    }

    /// <summary>
    /// 添加动作
    /// </summary>
    /// <param name="directorName">动画名</param>
    /// <param name="time">动画剩余时间</param>
    public void UpdateAction(string directorName, int time)
    {
        Debug.Log(string.Format("播放随机动作：{0} ", directorName));
        // 保存本次动画名称和播放剩余时间
        if (directorName != null)
        {
            PlayerPrefs.SetString("LastUnfinishedAnimation", string.Format("{0}/{1}", directorName, time.ToString()));
        }

        // The name must split by commas into at least two parts, which become the two strings of
        // the play_director message; otherwise only a log entry is written and no countdown
        // starts.
        string[] _text = directorName.Split(',');

        if (_text.Length > 1)
        {
            //启动下一段剧情
            s_message m = new s_message();
            m.m_type = "play_director";
            m.m_string.Add(_text[0]);
            m.m_string.Add(_text[1]);
            cmessage_center._instance.add_message(m);

            StartCoroutine(AllowUpdateAction(time));
        }
        else
        {
            Debug.Log(string.Format("{0} : {1}  {2}", directorName, "脚本错误", "再次随机新动作"));
        }
    }

    /// <summary>
    /// Delayed form of the dispatch in UpdateAction: it waits 0.8 seconds, then plays the script
    /// and starts the countdown without saving the key.
    /// </summary>
    IEnumerator PlayerDirector(string directorName, int time)
    {
        yield return new WaitForSeconds(0.8f);

        string[] _text = directorName.Split(',');

        if (_text.Length > 1)
        {
            //启动下一段剧情
            s_message m = new s_message();
            m.m_type = "play_director";
            m.m_string.Add(_text[0]);
            m.m_string.Add(_text[1]);
            cmessage_center._instance.add_message(m);

            StartCoroutine(AllowUpdateAction(time));
        }
        else
        {
            Debug.Log(string.Format("{0} : {1}  {2}", directorName, "脚本错误", "再次随机新动作"));
        }
    }

    /// <summary>
    /// StartCoroutine runs this up to the first yield at once, so leftTime and the lock are set
    /// before the caller continues.
    /// </summary>
    IEnumerator AllowUpdateAction(int time = 1)
    {
        leftTime = time;
        isUpdateBehavior = false;
        yield return new WaitForSeconds(1); //时间不够所加的时间
    }

    /// <summary>
    /// Called each tick with the elapsed time; when the countdown drops below zero it unlocks
    /// behaviour and clears the saved animation. An action whose key was deleted (a fixed-time
    /// behaviour, a resumed action) still runs out: a fixed code is kept, so its slot does not
    /// start it again.
    /// </summary>
    void AllowUpdateAction(long time)
    {
        // This overload takes a long, so the tick handler reaches it rather than the coroutine.
        // Example: leftTime 5 with ticks of 3 goes to 2, then -1, which unlocks; landing exactly
        // on 0 waits one more tick.
        if (PlayerPrefs.HasKey("LastUnfinishedAnimation"))
        {
            leftTime -= (int)time;
            if (leftTime<0)
            {
                // Before the first-run stage 2 the opening script is played instead.
                if (PlayerPrefs.GetInt("NewTrainGameInitValue") < 2)
                {
                    Debug.Log("AllowUpdateAction : NewTrainGameInitValuePhase2 ");

                    s_message m1 = new s_message();
                    m1.m_type = "play_director";
                    m1.m_string.Add("game");
                    m1.m_string.Add("kaichang");
                    cmessage_center._instance.add_message(m1);
                }
                currentBehavior=0;
                isUpdateBehavior = true;
                PlayerPrefs.DeleteKey("LastUnfinishedAnimation");
                if (isStartGameBehavior)
                {
                    isStartGameBehavior = false;
                    ManagerCtrl._instance.StartGame();
                }
            }
        }
        else if (!isUpdateBehavior && (leftTime -= (int)time) < 0)
        {
            isUpdateBehavior = true;
            if (currentBehavior == 16)
                currentBehavior = 0;
        }

    }

    /// <summary>
    /// Plays a comma-separated script if one is given. When time is non-zero it then waits that
    /// many seconds and calls func; with time 0, func is never called.
    /// </summary>
    public IEnumerator PlayerGiftsBehavior(string directorName, float time = 0, UnityAction func = null)
    {
        if (directorName != null)
        {
            string[] _text2 = directorName.Split(',');

            if (_text2.Length > 1)
            {
                //启动下一段剧情
                s_message m = new s_message();
                m.m_type = "play_director";
                m.m_string.Add(_text2[0]);
                m.m_string.Add(_text2[1]);
                cmessage_center._instance.add_message(m);
            }
        }

        if (time != 0)
        {
            yield return new WaitForSeconds(time);
            if (func != null)
            {
                func();
            }

        }
    }

    public void StartGiftsBehavior()
    {
        // Stores the current leftTime in the saved key so the interrupted action can later resume
        // with what remained.
        if (PlayerPrefs.HasKey("LastUnfinishedAnimation"))
        {
            string[] directorNameArr = PlayerPrefs.GetString("LastUnfinishedAnimation").Split('/');
            PlayerPrefs.SetString("LastUnfinishedAnimation", string.Format("{0}/{1}", directorNameArr[0], leftTime.ToString()));
        }


        s_message m = new s_message();
        m.m_type = "play_director";
        m.m_string.Add("Start_Hostel");
        m.m_string.Add("GiveGift");
        cmessage_center._instance.add_message(m);
        // isStartGameBehavior stops tick handling in message(), so the countdown and behaviour
        // choice pause until EndGiftsBehavior.
        isStartGameBehavior = true;
        isUpdateBehavior = false;
        currentBehavior = 4;
    }

    public void EndGiftsBehavior()
    {
        isStartGameBehavior = false;
        isUpdateBehavior = true;
        currentBehavior = 0;

        s_message message = new s_message();
        // Evaluates behaviour at once with the current virtual time instead of waiting for the
        // next tick. The same message object is then retyped and sent, so it also carries that
        // time string.
        message.m_string.Add(GameTimeManager._instance.virtuaTime);
        UpdateBehavior(message);

        message.m_type = "stop_Undate_Dress";
        cmessage_center._instance.add_message(message);

        StartCoroutine(ManagerCtrl._instance.DelayFunc(1, delegate
        {
            main_gui._instance.OpenMainVive();
        }));
    }

    void OnApplicationQuit()
    {
    }

    #region 消息定义
    void IMessage.message(s_message message)
    {
        // The countdown runs before UpdateBehavior, so an action that ends on this tick unlocks
        // new actions in the same tick.
        if (message.m_type == "Update_game_time"&&!isStartGameBehavior)
        {
            AllowUpdateAction(long.Parse(message.m_ints[0].ToString()));

            s_message m = new s_message();
            m.m_type = "start_Undate_Dress";
            cmessage_center._instance.add_message(m);

            UpdateBehavior(message);
        }
    }

	void IMessage.net_message(s_net_message message)
    {
    }
    #endregion
}
