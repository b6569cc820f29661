/*
 * Keeps a cleanliness score and posts messages to cmessage_center when it changes: AddValue caps
 * it at 100, and LessenValue floors it at 0 and passes the new score to LessenCleanliness, which
 * picks messages by threshold. The rest splits an elapsed span into segments, walking back from a
 * virtual "hour/minute" time to the 8:00 and 20:00 boundaries. TimeCount returns each segment
 * length and leaves the next start point in x and y. StartGameCleanlinessCount records that length
 * in m_linessTimeList and recurses on x/y. ApplyCleanlinessSegments turns the recorded lengths
 * into deductions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CleanlinessManager : BasisValue
{
    /// <summary>
    /// 清洁值
    /// </summary>
    int cleanlinessValue;

    /// <summary>
    /// Boundary hour and minute that TimeCount writes when a segment stops short;
    /// StartGameCleanlinessCount formats them as the next start time.
    /// </summary>
    int x;
    int y;
    public CleanlinessManager()
    {

    }
    public void Init(int value)
    {
        SetValue(value);//初始值
    }

    public void OnDestroy()
    {

    }
    /// <summary>
    /// Segment lengths from the latest split, newest first; GameCleanlinessCount clears it before
    /// each split and hands back this same list object, so a caller's copy changes on the next
    /// call.
    /// </summary>
    List<int> m_linessTimeList = new List<int>();


    /// <summary>
    /// 增加清洁度
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int AddValue(int value)
    {
        // Only the upper end is clamped here, so 95 plus 10 gives 100.
        cleanlinessValue += value;
        if (cleanlinessValue >= 100)
            cleanlinessValue = 100;
        Debug.Log("增加清洁度");
        // The message carries only its type.
        s_message m_message = new s_message();
        m_message.m_type = "temp_value_add";
        cmessage_center._instance.add_message(m_message);
        return cleanlinessValue;
    }



    public int GetValue()
    {
        return cleanlinessValue;
    }
    /// <summary>
    /// 减少清洁度
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int LessenValue(int value)
    {
        cleanlinessValue -= value;
        if (cleanlinessValue <= 0)
            cleanlinessValue = 0;
        // LessenCleanliness sees the already clamped score, so a drop past zero is reported as 0.
        LessenCleanliness(cleanlinessValue);
        return cleanlinessValue;
    }
    /// <summary>
    /// 计算清洁度
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int SetValue(int value)
    {
        // Assigned as given, with no clamp; Init sets the starting score through here.
        cleanlinessValue = value;
        return cleanlinessValue;
    }
    void ApplyCleanlinessSegments()
    {
        // Walks the segments oldest first, since the list holds the newest first, and takes
        // ceil(length / 15) from the score for each; a segment of 40 gives ceil(2.67) = 3. The
        // floor at 0 applies on every step, while the cap at 100 is skipped for the entry at index
        // 0.
        for (int i = m_linessTimeList.Count - 1; i >= 0; i--)
        {
            cleanlinessValue -= (int)Math.Ceiling(m_linessTimeList[i] / 3.0 / 5.0);
            if (cleanlinessValue < 0)
            {
                cleanlinessValue = 0;
            }
            if (i == 0)
                continue;
            if (cleanlinessValue >= 100)
            {
                cleanlinessValue = 100;
            }

        }
    }

    #region 扣减清洁度计算方式 帮次
    public List<int> GetGameCleanlinessCount(int timeCalculate, string virtuaTime)
    {
        return GameCleanlinessCount(timeCalculate, virtuaTime);
    }
    List<int> GameCleanlinessCount(int timeCalculate, string virtuaTime)
    {
        // Integer division drops any remainder below 20, so 1219 becomes 60.
        timeCalculate /= 20;//游戏分钟时差转换成游戏秒时差
        m_linessTimeList.Clear();
        // The returned value (the last segment) is not kept because the list already holds every
        // segment.
        StartGameCleanlinessCount(virtuaTime, timeCalculate);
        return m_linessTimeList;
    }
    #endregion
    public int StartGameCleanlinessCount(string virtuaTime, int timeCalculate)//游戏虚拟时间
    {
        // For "10/30" with 200 to cover, TimeCount returns 150 (back to 8:00) and sets x/y to 8/0;
        // the recursion then gets "8/0" with 50 left, which fits in the 720 before that, so the
        // list ends as [150, 50].
        int time = TimeCount(virtuaTime, timeCalculate);


        m_linessTimeList.Add(time);

        // When the span fits, TimeCount returns the remaining amount itself, so equality marks the
        // last segment and ends the recursion.
        if (Math.Abs(time) == timeCalculate)
        {
            return timeCalculate;
        }
        timeCalculate -= Math.Abs(time);
        string tt = string.Format("{0}/{1}", x, y);
        return StartGameCleanlinessCount(tt, timeCalculate);

    }
    /// <summary>
    /// Returns the minutes back from the given time to the previous 8:00 or 20:00 boundary, or the
    /// whole remainder if that comes first. Exactly 8:00 or 20:00 counts a full 720-minute half day
    /// back to the other boundary. Hours before 8 count from 20:00 of the previous day, so "3/15"
    /// gives (3+4)*60+15 = 435.
    /// </summary>
    int TimeCount(string timeString, int timeCalculate)
    {
        string[] timestring = timeString.Split('/');
        int hour = int.Parse(timestring[0]);
        int minutes = int.Parse(timestring[1]);
        if (hour >= 20)
        {
            if (minutes == 0 && hour == 20)
            {
                if ((hour - 8) * 60 + minutes >= timeCalculate)
                {
                    return timeCalculate;
                }
                x = 8;
                y = 0;
                return (hour - 8) * 60 + minutes;
            }
            else
            {
                if ((hour - 20) * 60 + minutes >= timeCalculate)
                {
                    return timeCalculate;
                }
                x = 20;
                y = 0;
                return (hour - 20) * 60 + minutes;
            }


        }
        else if (hour >= 8)
        {
            if (hour == 8 && minutes == 0)
            {
                if ((hour + 4) * 60 + minutes >= timeCalculate)
                {
                    return timeCalculate;
                }
                x = 20;
                y = 0;
                return (hour + 4) * 60 + minutes;
            }
            else
            {
                if ((hour - 8) * 60 + minutes >= timeCalculate)
                {
                    return timeCalculate;
                }
                x = 8;
                y = 0;
                return (hour - 8) * 60 + minutes;
            }


        }
        if (hour < 8)
        {
            if ((hour + 4) * 60 + minutes >= timeCalculate)
            {
                return timeCalculate;
            }
            x = 20;
            y = 0;
            return (hour + 4) * 60 + minutes;
        }

        return 0;
    }
    /// <summary>
    /// 清洁度减少时候触发
    /// </summary>
    /// <param name="value"></param>
    void LessenCleanliness(int value)
    {
        // A score of 30 or more only logs. A score from 10 to 29 posts a bathe message holding the
        // score plus a less_GoogFeeling message with 3. A score from 1 to 9 posts less_GoogFeeling
        // with 5, and exactly 0 only logs.
        if (value >= 30)
        {
            Debug.Log("清洁值 ：" + value + "正常");
        }
        else if (value < 30 && value >= 10)//对应NPC应该为不洗头发状态
        {
            Debug.Log("清洁值 ：" + value + "有物品可以洗澡");
            s_message m_message = new s_message();
            m_message.m_type = "Train_bathe";
            m_message.m_ints.Add(value);
            cmessage_center._instance.add_message(m_message);
            s_message m_message1 = new s_message();
            m_message1.m_type = "less_GoogFeeling";
            m_message1.m_ints.Add(3);//扣除好感度
            cmessage_center._instance.add_message(m_message1);
        }
        else
        {
            if (value == 0)
            {
                Debug.Log("清洁值 ：" + value + "不在扣除好感度");
            }
            else if (value < 10)//对应NPC应该为不洗头发状态
            {
                Debug.Log("清洁值 ：" + value + "邋遢状态");
                s_message m_message2 = new s_message();
                m_message2.m_type = "less_GoogFeeling";
                m_message2.m_ints.Add(5);
                cmessage_center._instance.add_message(m_message2);
            }
        }
    }
    void AddCleanliness(int value)
    {

    }
}
