using System;
using UnityEngine;

public static class timer
{
    private static ulong m_start;

    /// <summary>
    /// Wall clock in milliseconds: the wall clock when first asked, then run on by the engine's clock
    /// (Time.time).
    /// </summary>
    public static ulong now()
    {
        if (m_start == 0)
        {
            m_start = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (ulong)(Time.time * 1000);
        }
        return m_start + (ulong)(Time.time * 1000);
    }

    /// <summary>
    /// Keeps the end of a cool-down of the given seconds under the key, as milliseconds.
    /// </summary>
    public static void AddGameCoolDown(string key, int time)
    {
        PlayerPrefs.SetString(key, (now() + (ulong)time * 1000).ToString());
    }
}
