using System;
using UnityEngine;

public static class timer
{
    private static ulong m_start;

    /// <summary>
    /// Wall clock in milliseconds: the wall clock when first asked, then run on by the engine's clock
    /// (Time.time). It never starts behind the time that the last run reached ("timer_now"), so a
    /// start soon after a long wait goes on forward.
    /// </summary>
    public static ulong now()
    {
        if (m_start == 0)
        {
            ulong last = ulong.Parse(PlayerPrefs.GetString("timer_now", "0"));
            m_start = Math.Max((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), last) - (ulong)(Time.time * 1000);
        }
        ulong time = m_start + (ulong)(Time.time * 1000);
        PlayerPrefs.SetString("timer_now", time.ToString());
        return time;
    }

    /// <summary>
    /// Keeps the end of a cool-down of the given seconds under the key, as milliseconds.
    /// </summary>
    public static void AddGameCoolDown(string key, int time)
    {
        PlayerPrefs.SetString(key, (now() + (ulong)time * 1000).ToString());
    }
}
