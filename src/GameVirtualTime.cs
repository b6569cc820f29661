/*
 * Maps the wall clock onto a virtual clock that runs three times faster, so every 8 real hours
 * make one virtual day, and classifies virtual times into behaviour bits. Both GetVirtualTime
 * overloads share an hour/minute/second offset saved in PlayerPrefs under one key. Whichever
 * overload runs first stores it, so the shifted clock reads 6:00 or 2:00 at that moment, which
 * maps to virtual 18/0 or 6/0. The bit methods split the "hour/minute" result and test it against
 * fixed windows, each window contributing its own bit.
 */
using System;
using UnityEngine;

public class GameVirtualTime
{
    /// <summary>
    /// 游戏虚拟时间
    /// </summary>
    public string virtualTimeString;

    public GameVirtualTime()
    {

    }
    /// <summary>
    /// 获得游戏虚拟计算时间
    /// </summary>
    /// <returns></returns>
    public string GetVirtualTime()
    {
        int dTime = (int)(GameTimeManager._instance.UpdateCalculateTime % 86400);
        string offsetText = "";

        // The offset is saved as "hours/minutes/seconds" and reused on every later call, so the
        // virtual clock keeps running from the anchor it was first given.
        if (PlayerPrefs.HasKey("virtualGmaeTime")) //本地存有时间差
        {
            offsetText = PlayerPrefs.GetString("virtualGmaeTime");
        }
        else
        {
            DateTime currentTime = System.DateTime.Now; //获得当前时间
            // After 6:00 the span is negative and its Hours and Minutes come out negative; at
            // 14:25:10 the saved text is "-8/-25/0". Before 6:00 every part is positive.
            DateTime date = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 6, 0, currentTime.Second); //当前游戏时间设为6点
            TimeSpan tS = date - currentTime; //找出游戏时间与当前时间的时间差       
            Debug.Log(tS);
            PlayerPrefs.SetString("virtualGmaeTime", string.Format("{0}/{1}/{2}", tS.Hours, tS.Minutes, tS.Seconds));
            offsetText = string.Format("{0}/{1}/{2}", tS.Hours.ToString(), tS.Minutes.ToString(), tS.Seconds.ToString());
        }


        string[] offsetParts = offsetText.Split('/');
        var now = System.DateTime.Now;
        // With offset -8/-25/0 at 15:10:30, this gives hour 7, minutes -15 and second 30, which
        // the steps below turn into 6:45:30.
        int hour = now.Hour + int.Parse(offsetParts[0]);
        int minutes = now.Minute + int.Parse(offsetParts[1]);
        int second = now.Second + int.Parse(offsetParts[2]);

        hour += 24;//把unity 中设置的24小时制改为0到23小时
        hour %= 24;

        // Turning 0 into 24 lets the minute borrow below land on 23 rather than -1; the second
        // normalisation folds 24 back to 0.
        if (hour == 0) hour = 24;

        if (minutes < 0)
        {
            hour--;
            minutes += 60;
        }
        // A positive offset can carry the seconds and the minutes past 59.
        if (second >= 60)
        {
            minutes++;
            second -= 60;
        }
        if (minutes >= 60)
        {
            hour++;
            minutes -= 60;
        }

        hour += 24;//把unity 中设置的24小时制改为0到23小时
        hour %= 24;

        //游戏虚拟秒数计算
        //现实一秒是虚拟时间的3秒 现实20分钟是虚拟1小时


        if (second < 0 && minutes > 0)
        {
            minutes--;
            second += 60;
        }

        // Each real hour mod 8 gives three virtual hours and each 20 real minutes one more; the
        // leftover minutes give three virtual minutes each, and each 20 seconds one more. 6:45:30
        // gives 6*3+2 = 20 and 5*3+1 = 16, so "20/16". Any hour 0 to 23 with minutes and seconds 0
        // to 59 stays within 0 to 23 and 0 to 59.
        return string.Format("{0}/{1}", hour % 8 * 3 + minutes / 20, minutes % 20 * 3 + second / 20);
    }
    public string GetVirtualTime(ulong calculateTime)
    {

        int dTime = (int)(calculateTime % 86400);
        string offsetText = "";
        if (PlayerPrefs.HasKey("virtualGmaeTime")) //本地存有时间差
        {
            offsetText = PlayerPrefs.GetString("virtualGmaeTime");
        }
        else
        {
            DateTime currentTime = System.DateTime.Now; //获得当前时间
            // Anchors at 2:00 instead of 6:00 but writes the same key, so on a device only the
            // first overload to run sets the anchor.
            DateTime date = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 2, 0, currentTime.Second); //当前游戏时间设为2点
            TimeSpan tS = date - currentTime; //找出游戏时间与当前时间的时间差       
            Debug.Log(tS);
            PlayerPrefs.SetString("virtualGmaeTime", string.Format("{0}/{1}/{2}", tS.Hours, tS.Minutes, tS.Seconds));
            offsetText = string.Format("{0}/{1}/{2}", tS.Hours.ToString(), tS.Minutes.ToString(), tS.Seconds.ToString());
        }
        string[] offsetParts = offsetText.Split('/');

        var now = System.DateTime.Now; //获得当前时间

        int hour = now.Hour + int.Parse(offsetParts[0]);
        int minutes = now.Minute + int.Parse(offsetParts[1]);
        int second = now.Second + int.Parse(offsetParts[2]);
        // Here the hour is not normalised beforehand and can range from -24 to 47 after the borrow
        // and carry; the final +24 and %24 bring it back into 0 to 23.
        if (hour == 0) hour = 24;

        if (minutes < 0)
        {
            hour--;
            minutes += 60;
        }
        // A positive offset can carry the seconds and the minutes past 59.
        if (second >= 60)
        {
            minutes++;
            second -= 60;
        }
        if (minutes >= 60)
        {
            hour++;
            minutes -= 60;
        }
        hour += 24;//把unity 中设置的24小时制改为0到23小时
        hour %= 24;

        //游戏虚拟秒数计算
        //现实一秒是虚拟时间的3秒 现实20分钟是虚拟1小时


        if (second < 0 && minutes > 0)
        {
            minutes--;
            second += 60;
        }

        return string.Format("{0}/{1}", hour % 8 * 3 + minutes / 20, minutes % 20 * 3 + second / 20);
    }
    /// <summary>
    /// 获得夜晚权重
    /// </summary>
    /// <returns></returns>
    public int GetVirtualNight()
    {
        // Virtual hours 6 to 14 give 2, 15 and 16 give 4, and 17 onward or below 6 gives 8;
        // together these cover every hour from 0 to 23.
        string[] tempTime = GetVirtualTime().Split('/');
        int hour = int.Parse(tempTime[0]);
        if (hour >= 6 && hour < 15) return 1 << 1;
        else if (hour >= 15 && hour < 17) return 1 << 2;
        else if (hour >= 17 || hour < 6) return 1 << 3;

        return 0;
    }
    /// <summary>
    /// 获得白天黑夜行为
    /// </summary>
    /// <returns></returns>
    public int DaytimeOrNight()
    {
        // The starting layer-0 value is always replaced: hours 8 to 19 give 2 and every other hour
        // gives 4.
        int addLayer = 1 << 0;//定时动作 0层
        string[] tempTime = GetVirtualTime().Split('/');
        int hour = int.Parse(tempTime[0]);

        if (hour >= 8 && hour < 20)
        {
            addLayer = 1 << 1;
        }
        else
        {
            addLayer = 1 << 2;
        }

        return addLayer;
    }
    /// <summary>
    /// 获得定时行为
    /// </summary>
    /// <returns></returns>
    public int FixedTimeBehavior()
    {
        // Only the meal, scrub and sleep windows are tested; 0 means none matched. The string[]
        // overload also tests fitness, teeth brushing, hair drying and yoga.
        int addLayer = 0;//定时动作 0层
        string[] tempTime = GetVirtualTime().Split('/');

        if (MealTime(tempTime))
        {
            addLayer = 1 << 1;
        }
        else if (ScrubTime(tempTime))
        {
            addLayer = 1 << 2;
        }
        else if (SleepingTime(tempTime))
        {
            addLayer = 1 << 3;
        }
        return addLayer;
    }
    public int FixedTimeBehavior(string[] tempTime)
    {
        int addLayer = 0;//定时动作 0层

        // As written, the windows do not overlap; hour 9, for example, splits into scrub before
        // :15, hair drying from :15 to :30 and meal after :30. The order of the chain therefore
        // does not change the result.
        if (MealTime(tempTime))
        {
            addLayer = 1 << 1;
        }
        else if (ScrubTime(tempTime))
        {
            addLayer = 1 << 2;
        }
        else if (SleepingTime(tempTime))
        {
            addLayer = 1 << 3;
        }
        else if (FitnessTime(tempTime))
        {
            addLayer = 1 << 4;
        }
        else if (BrushTeethTime(tempTime))
        {
            addLayer = 1 << 5;
        }
        else if (DryHairTime(tempTime))
        {
            addLayer = 1 << 6;
        }
        else if (YogaTime(tempTime))
        {
            addLayer = 1 << 7;
        }
        return addLayer;
    }

    /// <summary>
    /// 获得时间,在调试取时间时调用
    /// </summary>
    /// <returns></returns>
    public int FixedTimeBehavior(int Hour, int Minute)
    {
        int addLayer = 0;//定时动作 0层
        // Formatting and then splitting yields the same two-part array the other overloads take,
        // so Hour and Minute go through identical checks.
        string[] tempTime = string.Format("{0}/{1}", Hour, Minute).Split('/');

        if (MealTime(tempTime))
        {
            addLayer = 1 << 1;
        }
        else if (ScrubTime(tempTime))
        {
            addLayer = 1 << 2;
        }
        else if (SleepingTime(tempTime))
        {
            addLayer = 1 << 3;
        }
        return addLayer;
    }


    #region 判定是否为吃饭时间
    /// <summary>
    /// 吃饭时间
    /// 9：30   12：30   13：00   18：00
    /// </summary>
    /// <returns></returns>
    public bool MealTime(string[] tempTime)
    {
        // The bounds are strict: 9:30 and 12:30 are not meal time but 9:31 is. 13:00 to 13:29
        // count, and so does all of hour 18.
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 9)
        {
            if (minutes > 30)
            {
                return true;
            }
        }
        else if (hour == 12)
        {
            if (minutes > 30)
            {
                return true;
            }
        }
        else if (hour == 13)
        {
            if (minutes < 30)
            {
                return true;
            }
        }
        else if (hour == 18)
        {
            return true;
        }

        return false;
    }
    #endregion
    #region 判定是否为洗漱时间
    /// <summary>
    /// Matches 8:31 to 9:14 and 21:31 to 22:14, each window crossing an hour boundary.
    /// </summary>
    public bool ScrubTime(string[] tempTime)
    {
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 8)
        {
            if (minutes > 30)
            {
                return true;
            }
        }
        else if (hour == 9)
        {
            if (minutes < 15)
            {
                return true;
            }
        }
        else if (hour == 21)
        {
            if (minutes > 30)
            {
                return true;
            }
        }
        else if (hour == 22)
        {
            if (minutes < 15)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region 判定是否为睡觉时间
    /// <summary>
    /// 睡觉时间
    /// 7点之前及23点
    /// </summary>
    /// <returns></returns>
    public bool SleepingTime(string[] tempTime)
    {
        // Only the hour decides (any hour below 7, and all of 23), though the minute part must
        // still parse as a number.
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour < 7)
        {
            return true;
        }
        if (hour == 23)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 锻炼时间
    /// <summary>
    /// 7:30 to 8:30, inclusive at both ends.
    /// </summary>
    public bool FitnessTime(string[] tempTime)
    {
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 7)
        {
            if (minutes >= 30)
            {
                return true;
            }
        }
        else if (hour == 8)
        {
            if (minutes <= 30)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
    #region 瑜伽时间
    /// <summary>
    /// 20:30 to 21:30, inclusive at both ends.
    /// </summary>
    public bool YogaTime(string[] tempTime)
    {
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 20)
        {
            if (minutes >= 30)
            {
                return true;
            }
        }
        else if (hour == 21)
        {
            if (minutes <= 30)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
    #region  吹头发
    /// <summary>
    /// 吹头发
    /// </summary>
    /// <param name="tempTime"></param>
    /// <returns></returns>
    public bool DryHairTime(string[] tempTime)
    {
        // 9:15 to 9:30 and 22:15 to 22:30 inclusive; 9:30 belongs here rather than to MealTime.
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 9)
        {
            if (minutes >= 15 && minutes <= 30)
            {
                return true;
            }
        }
        else if (hour == 22)
        {
            if (minutes >= 15 && minutes <= 30)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 刷牙
    /// <summary>
    /// 7:00 to 7:29, ending where FitnessTime starts.
    /// </summary>
    public bool BrushTeethTime(string[] tempTime)
    {
        int hour = int.Parse(tempTime[0]);
        int minutes = int.Parse(tempTime[1]);
        if (hour == 7 && minutes < 30)
        {
            return true;
        }
        return false;
    }
    #endregion
}
