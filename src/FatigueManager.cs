/*
 * Tracks a fatigue value and splits a span of clock time into signed stretches that walk backwards
 * from an "H/M" start time. GetGameFatigueCount scales the span, clears the shared list and starts
 * the recursion in StartGameFatigueCount. Each step asks TimeCount for the stretch back to the
 * previous boundary (8:00, 13:00, 14:00 or 23:00), appends it, and continues from the boundary
 * left in x and y. Stretches inside 23:00–8:00 and 13:00–14:00 come back positive, the others
 * negative; Init must run first, because it creates the list.
 */
using System;
using System.Collections.Generic;

public class  FatigueManager: BasisValue {
    /// <summary>
    /// AddValue and LessenValue keep this within 0 to 100, while SetValue and Init store any value
    /// unchecked.
    /// </summary>
    private int fatigueValue;
    /// <summary>
    /// Holds the most recent stretch first; each GetGameFatigueCount call clears and returns this
    /// same instance, so a later call changes a list an earlier caller still holds.
    /// </summary>
    private List<int> m_fatigueTimeList;
    public FatigueManager()
    {

    }
    public void Init(int value)
    {
        SetValue(value);
        m_fatigueTimeList = new List<int>();
    }
    /// <summary>
    /// 增加数值
    /// </summary>
    public int AddValue(int value)
    {
        fatigueValue += value;
        if (fatigueValue >= 100)
        {
            fatigueValue = 100;
        }
        return fatigueValue;
    }
    /// <summary>
    /// 判断数值
    /// </summary>
    public int GetValue()
    {
        return fatigueValue;
    }
    /// <summary>
    /// 减少数值
    /// </summary>
    public int LessenValue(int value)
    {
        fatigueValue -= value;
        if (fatigueValue <= 0)
        {
            fatigueValue = 0;
        }
        return fatigueValue;
    }
    /// <summary>
    /// 设置数值
    /// </summary>
    public int SetValue(int value)
    {
        fatigueValue = value;
        return fatigueValue;
    }

    private void ApplyFatigueSegments()
    {
        for (int i = m_fatigueTimeList.Count - 1; i >= 0; --i)
        {
            if (m_fatigueTimeList[i] > 0)
            {
                fatigueValue += m_fatigueTimeList[i] / 3;
                if (fatigueValue >= 100)
                {
                    fatigueValue = 100;
                }
            }
            else
            {
                fatigueValue += m_fatigueTimeList[i] / 3 / 3;
                if (fatigueValue < 0)
                {
                    fatigueValue = Math.Abs(fatigueValue) * 3;
                }
            }
        }
    }
    public List<int> GetGameFatigueCount(int timeCalculate, string virtuaTime)
    {
        return GameFatigueCount(timeCalculate, virtuaTime);
    }

    private List<int> GameFatigueCount(int timeCalculate, string virtuaTime)
    {
        // The span is divided by 20 and capped at 24: 480 and above give 24 and 479 gives 23.
        // Anything under 20 gives 0, which TimeCount returns at once for non-negative hours and
        // minutes, leaving a single 0 in the list.
        if (timeCalculate >= 480)
        {
            timeCalculate = 24;
        }
        else
        {
            timeCalculate /= 20;
        }
        m_fatigueTimeList.Clear();
        StartGameFatigueCount(virtuaTime, timeCalculate);
        return m_fatigueTimeList;
    }
    /// <summary>
    /// Hour and minute of the next start; TimeCount writes them only when a stretch falls short of
    /// the remaining span, which is the only case in which the recursion reads them.
    /// </summary>
    private int x = 0;
    private int y = 0;
    /// <summary>
    /// Example: with a span of 24 from "8/10", TimeCount gives -10 and sets 8:00, leaving 14. From
    /// "8/0" the 540-minute night stretch covers the remaining 14, so the list is [-10, 14] and 14
    /// is returned.
    /// </summary>
    public int StartGameFatigueCount(string virtuaTime, int timeCalculate)
    { 
        int time = TimeCount(virtuaTime, timeCalculate);
        m_fatigueTimeList.Add(time);
        // Stops once a stretch used the whole remaining span; otherwise the span shrinks by that
        // stretch's length.
        if (Math.Abs(time) == timeCalculate)
        {
            return time;
        }
        timeCalculate -= Math.Abs(time);
        string t = string.Format("{0}/{1}", x, y);
        return StartGameFatigueCount(t, timeCalculate);
    }
    /// <summary>
    /// 特定时间回调时间
    /// </summary>
    /// <returns>正数为加体力负数为扣体力</returns>
    private int TimeCount(string timeString, int timeCalculate)
    {
        // Input without '/' or with non-numeric parts makes the indexing or int.Parse throw.
        string[] timestring = timeString.Split('/');
        int timeH = int.Parse(timestring[0]);
        int timeM = int.Parse(timestring[1]);

        
        // Before 8:00 the stretch reaches back to 23:00 of the previous day, so 2:15 gives 3*60+15
        // = 195.
        if (timeH < 8)
        {
            if ((1 + timeH) * 60 + timeM >= timeCalculate)
            {
                return timeCalculate;
            }
            else
            {
                x = 23;
                y = 0;
                return (1 + timeH) * 60 + timeM;
            }
        }
        else if (timeH == 23)
        {
            // 23:00 exactly looks back over 14:00–23:00, 540 minutes, negative; later minutes give
            // timeM, positive.
            if (timeM <= 0)
            {
                if ((timeH - 14) * 60 + timeM >= timeCalculate)
                {
                    return -timeCalculate;
                }
                else
                {
                    x = 14;
                    y = 0;
                    return -((timeH - 14) * 60 + timeM);
                }
            }
            else
            {
                if (timeM >= timeCalculate)
                {
                    return   timeCalculate;
                }
                else
                {
                    x = 14;
                    y = 0;
                    return timeM;
                }
            }
        }
        else if (timeH >= 8 && timeH < 13)
        {
            // 8:00 looks back over the whole 540-minute night, positive; later times before 13:00
            // count negatively back to 8:00.
            if (timeH == 8 && timeM == 0)
            {
                if ((timeH + 1) * 60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 23;
                    y = 0;
                    return (timeH + 1) * 60 + timeM;
                }
            }
            if ((timeH - 8) * 60 + timeM >= timeCalculate)
            {
                return -timeCalculate;
            }
            else
            {
                x = 8;
                y = 0;
                return -((timeH - 8) * 60 + timeM);
            }
        }
        else if (timeH == 13)
        {
            // 13:00 looks back over 8:00–13:00, 300 minutes, negative; later minutes count
            // positively.
            if (timeM <= 0)
            {
                if ((timeH - 8) * 60 + timeM >= timeCalculate)
                {
                    return -timeCalculate;
                }
                else
                {
                    x = 8;
                    y = 0;
                    return -((timeH - 8) * 60 + timeM);
                }
            }
            else
            {
                if (timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 13;
                    y = 0;
                    return timeM;
                }
            }
        }
        else if (timeH >= 14 && timeH < 23)
        {
            // 14:00 looks back over the 60-minute 13:00–14:00 stretch, positive; later times count
            // negatively back to 14:00.
            if (timeH == 14 && timeM == 0)
            {
                if (60 + timeM >= timeCalculate)
                {
                    return timeCalculate;
                }
                else
                {
                    x = 13;
                    y = 0;
                    return 60 + timeM;
                }
            }
            if ((timeH - 14) * 60 + timeM >= timeCalculate)
            {
                return -timeCalculate;
            }
            else
            {
                x = 14;
                y = 0;
                return -((timeH - 14) * 60 + timeM);
            }
        }
        return 0;

    }

  
}
