/*
 * Tracks a hunger value and splits a span of clock time into stretches that walk backwards from an
 * "H/M" start time to the previous boundary at 8:30, 12:00 or 18:00. GetGameHungerCount divides
 * the span by 20 with no cap, clears the shared list and starts the recursion. In that recursion
 * StartGameHungerCount appends each stretch from TimeCount and continues from the boundary left in
 * x and y. For non-negative hours and minutes no stretch comes back negative; Init must run first,
 * because it creates the list.
 */
using System;
using System.Collections.Generic;

public class HungerManager :BasisValue {

    /// <summary>
    /// Clamped to 0–100 only by AddValue and LessenValue; SetValue stores and returns any value.
    /// </summary>
    private int hungerValue;
    /// <summary>
    /// Holds the most recent stretch first; each call clears and returns this same instance.
    /// </summary>
    private List<int> m_HungerTimeList;
    
     
    public HungerManager()
    {

    }
    public void Init(int value)
    {
        SetValue(value);
        m_HungerTimeList = new List<int>();
    }
    /// <summary>
    /// 增加数值
    /// </summary>
    public int AddValue(int value)
    {
        hungerValue += value;
        if (hungerValue >= 100)
        {
            hungerValue = 100;
        }
        return hungerValue;
    }
    /// <summary>
    /// 判断数值
    /// </summary>
    public int GetValue()
    {
        return hungerValue;
    }
    /// <summary>
    /// 减少数值
    /// </summary>
    public int LessenValue(int value)
    {
        hungerValue -= value;
        if (hungerValue <= 0)
        {
            hungerValue = 0;
        }
        return hungerValue;
    }
    /// <summary>
    /// 设置数值
    /// </summary>
    public int SetValue(int value)
    {
        return hungerValue = value;
    }
    public int fatigueValue;
    public int cleanlinessValue;
    public List<int> GetGameHungerCount(int timeCalculate, string virtuaTime)
    {
        return GameHungerCount(timeCalculate, virtuaTime);
    }

    private List<int> GameHungerCount(int timeCalculate, string virtuaTime)
    {
        m_HungerTimeList.Clear();
        // Example: a span of 1000 from "12/10" gives 50. TimeCount returns 10 and sets 12:00, then
        // the 210-minute 8:30–12:00 stretch covers the remaining 40, so the list is [10, 40].
        timeCalculate /= 20;
        StartGameHungerCount(virtuaTime, timeCalculate);
        return m_HungerTimeList;
    }

    /// <summary>
    /// Next start hour and minute, written by TimeCount just before it returns a stretch shorter
    /// than the remaining span.
    /// </summary>
    private int x = 0;
    private int y = 0;
    /// <summary>
    /// Returns the span left for the last stretch rather than the stretch itself.
    /// </summary>
    private int StartGameHungerCount(string virtuaTime, int timeCalculate)
    {
        int time = TimeCount(virtuaTime, timeCalculate);
        m_HungerTimeList.Add(time);
        // If TimeCount returns 0 while time remains, the recursion never ends.
        if (Math.Abs(time) == timeCalculate)
        {
            return timeCalculate;
        }
        timeCalculate -= Math.Abs(time);
        string t = string.Format("{0}/{1}", x, y);
        return StartGameHungerCount(t, timeCalculate);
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
            // 18:00 looks back to 12:00, (18-12)*60 = 360 minutes; later times, including hours
            // above 23, count back to 18:00.
            if (timeH >= 18)
            {
                if (timeM == 0&& timeH == 18)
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
                // 12:00 looks back over 8:30–12:00, 4*60-30 = 210 minutes; later times before
                // 18:00 count back to 12:00.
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
                // Up to 8:30 the segment runs back to 18:00: from exactly 8:30 the value is
                // (8 + 6) * 60 + 30 = 870, and the next start is 18:00.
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
                    // After 8:30 and before 12:00 the stretch counts back to 8:30, so 10:00 gives
                    // 2*60+0-30 = 90.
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
                // Before 8:00 the stretch reaches back to 18:00 of the previous day, six hours to
                // midnight plus the time since, so 1:00 gives 7*60 = 420.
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
