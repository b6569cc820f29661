/*
 * Measures how long ago a saved "year/month/day/hour/minute/second" time was, in whole seconds;
 * the string constructor stores that figure in differenceMinutes.
 */
using System;
using UnityEngine;

public class TimeCalculate
{
    /// <summary>
    /// 相距的分钟数；
    /// </summary>
    public ulong differenceMinutes;

    public TimeCalculate(string time)
    {
        differenceMinutes = ReturnTimeDifferenceMinuteValue(time);
    }

    public TimeCalculate()
    {

    }

    public ulong ReturnTimeDifferenceMinuteValue(string lastTime)
    {
        string[] parts = lastTime.Split('/');
        System.DateTime currentTime = System.DateTime.Now;
        System.DateTime lastGetTime = new DateTime(int.Parse(parts[0]), int.Parse(parts[1]),
            int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
        ulong timeDifference = 0;
        TimeSpan ts = currentTime - lastGetTime;
        // Only positive components are added, so a saved time in the future yields 0. A gap of 1
        // day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784, with milliseconds dropped.
        if (ts.Days > 0)
        {
            timeDifference += (ulong)ts.Days * 1440 * 60;
        }
        if (ts.Hours > 0)
            timeDifference += (ulong)ts.Hours * 60 * 60;
        if (ts.Minutes > 0)
            timeDifference += (ulong)ts.Minutes * 60;
        if (ts.Seconds > 0)
        {
            timeDifference += (ulong)ts.Seconds;
        }
        return timeDifference;
    }
}
