using System;
using UnityEngine;

public static class timer
{
    /// <summary>
    /// Wall clock in milliseconds.
    /// </summary>
    public static ulong now()
    {
        return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// Keeps the end of a cool-down of the given seconds under the key, as milliseconds.
    /// </summary>
    public static void AddGameCoolDown(string key, int time)
    {
        PlayerPrefs.SetString(key, (now() + (ulong)time * 1000).ToString());
    }
}
