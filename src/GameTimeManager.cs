/*
 * Tracks elapsed time for the game and broadcasts it through cmessage_center. The first instance
 * becomes _instance and, in Init, computes the seconds since the player's last saved game time
 * along with the current virtual "hour/minute" string. OnEnable, resuming from pause and a
 * 10-second countdown in Update each post an "Update_game_time" message. That message carries the
 * virtual time and the change in timer.now()/1000 since UpdateCalculateTime, after which the
 * baseline moves to now.
 */
using UnityEngine;

public class GameTimeManager : MonoBehaviour
{
    /// <summary>
    /// 游戏虚拟时间
    /// </summary>
    public readonly GameVirtualTime m_gameVirtualTime = new GameVirtualTime();

    /// <summary>
    /// 游戏时间
    /// </summary>
    public ulong timeCalculate { get; private set; }
    /// <summary>
    /// 游戏虚拟时间 
    /// </summary>
    public string virtuaTime { get; private set; }

    public ulong UpdateCalculateTime { get; private set; }
  
    private TimeCalculate m_timeCalculate;

    public static GameTimeManager _instance;

    float countdown = 10;

    void Awake()
    {

        // Only the first instance registers and runs Init; later instances are not stored in
        // _instance.
        if (_instance == null)
        {
            _instance = this;
            Init();
        }
    }
    public void Init()
    {
        if (m_timeCalculate == null)//游戏时间计算
        {
            m_timeCalculate = new TimeCalculate();
        }
        //游戏时间转换为ulong 分钟数
        timeCalculate = m_timeCalculate.ReturnTimeDifferenceMinuteValue(game_player._instance.GetLastGameTime());


        virtuaTime = m_gameVirtualTime.GetVirtualTime(timeCalculate);
    }
    // Use this for initialization
    void OnEnable()
    {
        // Setting the baseline first makes the message below report an interval near zero instead
        // of the whole timer.now()/1000 value.
        UpdateCalculateTime = timer.now() / 1000;
        UpdateGameTime();
        StartGameTimeCalculate();
    }
   
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Restarting the countdown keeps Update from posting a second interval right after
            // this one.
            countdown = 10;
            virtuaTime = m_gameVirtualTime.GetVirtualTime(timeCalculate);
            UpdateGameTime();
        }
    }
    /// <summary>
    /// 消息读取游戏虚拟时间并做计算
    /// </summary>
    public void UpdateGameTime()
    {
        s_message m_message = new s_message();
        m_message.m_type = "Update_game_time";
        m_message.m_string.Add(virtuaTime);
        ulong currentTime = timer.now();
        // The baseline moves only after the interval is taken, so consecutive messages cover
        // back-to-back spans without overlap.
        m_message.m_ints.Add(currentTime / 1000 - UpdateCalculateTime);
        cmessage_center._instance.add_message(m_message);
        UpdateCalculateTime = currentTime / 1000;
    }
    /// <summary>
    /// 开始游戏虚拟时间计算
    /// </summary>
    public void StartGameTimeCalculate()
    {
        s_message m_message = new s_message();
        m_message.m_type = "Start_game_timeCalculate";
        // Posted once from OnEnable with the offline span that Init computed.
        m_message.m_string.Add(timeCalculate); //游戏间隔时间
        m_message.m_string.Add(virtuaTime); //游戏间隔时间虚拟时间
        cmessage_center._instance.add_message(m_message);
    }
    void Update()
    {
        // Time.deltaTime follows Time.timeScale, so the 10-second period is in scaled time.
        countdown -= Time.deltaTime;
        if (countdown < 0)
        {
            ulong currentTime = timer.now();
            countdown = 10;
            s_message m_message = new s_message();
            m_message.m_type = "Update_game_time";
            virtuaTime = m_gameVirtualTime.GetVirtualTime(currentTime / 1000 - UpdateCalculateTime);
            m_message.m_string.Add(virtuaTime);
            m_message.m_ints.Add(currentTime / 1000 - UpdateCalculateTime);
            cmessage_center._instance.add_message(m_message);
            UpdateCalculateTime = currentTime / 1000;
        }
    }

    void OnDestroy()
    {

    }
}
