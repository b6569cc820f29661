// Starts the game as play/ does, on a fresh save in a temporary prefs file, one test at a time.
using System;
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
        Scene.Load();
    }

    protected static void Wait(float seconds) => Host.Advance(seconds);
}
