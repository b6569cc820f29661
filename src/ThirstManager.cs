/*
 * Tracks a thirst value and computes its time stretches exactly as the hunger code does. It uses
 * the same 8:30, 12:00 and 18:00 boundaries, the same uncapped division of the span by 20, and the
 * same backward recursion through StartGameThirstCount, TimeCount and the next-start fields x and
 * y.
 */
using System;
using System.Collections.Generic;

public class ThirstManager :BasisValue {
    /// <summary>
    /// AddValue and LessenValue keep this within 0 to 100; SetValue does not clamp.
    /// </summary>
    private int ThirstValue;
    /// <summary>
    /// Holds the most recent stretch first; each GetGameThirstCount call clears and returns this
    /// same instance.
    /// </summary>
    private List<int> m_ThirstTimeList;

    public ThirstManager()
    {

    }
    /// <summary>
    /// Must run before GetGameThirstCount, because the thirst segment list is only created here.
    /// </summary>
    public void Init(int value)
    {
        SetValue(value);
        m_ThirstTimeList = new List<int>();
    }
    /// <summary>
    /// 增加数值
    /// </summary>
    public int AddValue(int value)
    {
        ThirstValue += value;
        if (ThirstValue >= 100)
        {
            ThirstValue = 100;
        }
        return ThirstValue;
    }
    /// <summary>
    /// 判断数值
    /// </summary>
    public int GetValue()
    {
        return ThirstValue;
    }
    /// <summary>
    /// 减少数值
    /// </summary>
    public int LessenValue(int value)
    {
        ThirstValue -= value;
        if (ThirstValue <= 0)
        {
            ThirstValue = 0;
        }
        return ThirstValue;
    }
    /// <summary>
    /// 设置数值
    /// </summary>
    public int SetValue(int value)
    {
        return ThirstValue = value;
    }
    public int fatigueValue;
    public int cleanlinessValue;
    public List<int> GetGameThirstCount(int timeCalculate, string virtuaTime)
    {
        return GameThirstCount(timeCalculate, virtuaTime);
    }

    private List<int> GameThirstCount(int timeCalculate, string virtuaTime)
    {
        m_ThirstTimeList.Clear();
        // Example: a span of 2000 from "8/40" gives 100. TimeCount returns 10 and sets 8:30, then
        // the 870-minute stretch back to 18:00 covers the remaining 90, so the list is [10, 90].
        timeCalculate /= 20;
        StartGameThirstCount(virtuaTime, timeCalculate);
        return m_ThirstTimeList;
    }

    /// <summary>
    /// Next start hour and minute, set by TimeCount only when its stretch falls short of the
    /// remaining span.
    /// </summary>
    private int x = 0;
    private int y = 0;
    /// <summary>
    /// Ends when a stretch equals the remaining span and returns that span; otherwise it recurses
    /// from x/y with the span reduced.
    /// </summary>
    private int StartGameThirstCount(string virtuaTime, int timeCalculate)
    {
        int time = TimeCount(virtuaTime, timeCalculate);
        m_ThirstTimeList.Add(time);
        if (Math.Abs(time) == timeCalculate)
        {
            return timeCalculate;
        }
        timeCalculate -= Math.Abs(time);
        string t = string.Format("{0}/{1}", x, y);
        return StartGameThirstCount(t, timeCalculate);
    }
    /// <summary>
    /// 特定时间回调时间
    /// </summary>
    private int TimeCount(string timeString, int timeCalculate)
    {
        // Input without '/' or with non-numeric parts makes the indexing or int.Parse throw.
        string[] timestring = timeString.Split('/');
        int timeH = int.Parse(timestring[0]);
        int timeM = int.Parse(timestring[1]);
        if (timeH >= 18)
        {
            // 18:00 looks back 360 minutes to 12:00; later times count back to 18:00.
            if (timeM == 0 && timeH == 18)
            {
                if ((timeH - 12) * 60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 12;
                    y = 0;
                    return (timeH - 12) * 60 + timeM;
                }
            }
            else
            {
                if ((timeH - 18) * 60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 18;
                    y = 0;
                    return (timeH - 18) * 60 + timeM;
                }
            }

        }
        else if (timeH >= 12)
        {
            // 12:00 looks back over the 210 minutes from 8:30; later times count back to 12:00.
            if (timeH == 12 && timeM == 0)
            {
                if ((timeH - 8) * 60 - 30 >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 8;
                    y = 30;
                    return (timeH - 8) * 60 - 30;
                }
            }
            else
            {
                if ((timeH - 12) * 60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 12;
                    y = 0;
                    return (timeH - 12) * 60 + timeM;
                }
            }
        }
        else if (timeH >= 8)
        {
            // Up to 8:30 the stretch reaches back to 18:00: 8:30 gives (8+6)*60+30 = 870.
            if (timeH == 8 && timeM <= 30)
            {
                if ((timeH + 6) * 60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 18;
                    y = 0;
                    return (timeH + 6) * 60 + timeM;
                }
            }
            else
            {
                if ((timeH - 8) * 60 + timeM - 30 >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 8;
                    y = 30;
                    return (timeH - 8) * 60 + timeM - 30;
                }
            }
        }
        else if (timeH < 8)
        {
            // Before 8:00 the stretch reaches back to 18:00 of the previous day, so 3:30 gives
            // 9*60+30 = 570.
            if ((timeH + 6) * 60 + timeM >= timeCalculate)
            {
                return timeCalculate;
            }
            else
            {
                x = 18;
                y = 0;
                return (timeH + 6) * 60 + timeM;
            }
        }
        return 0;
    }



}
