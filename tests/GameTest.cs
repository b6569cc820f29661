// Starts the game as play/ does, on a fresh save in a temporary prefs file, one test at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    /// <summary>Loads the scene on a save holding the given prefs ("key", int or string value, ...).</summary>
    protected static void Start(params object[] prefs)
    {
        Fresh(prefs);
        Scene.Load();
    }

    /// <summary>A fresh save holding the given prefs, with no scene loaded yet.</summary>
    protected static void Fresh(params object[] prefs)
    {
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("GAME_PREFS", file);
        foreach (Type type in typeof(ManagerCtrl).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsInitOnly && !field.IsLiteral && !type.IsGenericTypeDefinition)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Host.Reset();
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int value)
                PlayerPrefs.SetInt((string)prefs[i], value);
            else
                PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
        }
    }

    protected static void Wait(float seconds) => Host.Advance(seconds);

    /// <summary>A tap on the button named, as NGUI sends it to the script's object.</summary>
    protected static void Click(Component script, string name, string method = "click") => Host.Send(script.gameObject, method, new GameObject(name));

    /// <summary>A handler on the game's message bus that keeps what it is sent.</summary>
    protected class Bus : IMessage
    {
        public readonly List<s_message> Got = new List<s_message>();
        public Bus() { cmessage_center._instance.add_handle(this); }
        public void message(s_message message) { Got.Add(message); }
        public void net_message(s_net_message message) { }
        public string[] Sent(string type) => Got.Where(m => m.m_type == type).Select(m => string.Join(",", m.m_string.ToArray())).ToArray();
    }
}
