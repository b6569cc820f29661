/*
 * Checks three things: a new save brings up ManagerCtrl and writes game_time, Program.Main runs
 * console commands and prints each failure before going on, and Logcat.Log can be called before
 * any Logcat exists.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void NewSaveLoadsTheSceneAndRunsTheFirstFrames()
    {
        Start();
        Wait(1);
        Assert.NotNull(ManagerCtrl._instance);
        Assert.True(ManagerCtrl._instance.m_schedule.gameObject.activeInHierarchy);
        Assert.True(PlayerPrefs.HasKey("game_time"));
    }

    [Fact]
    public void AFailingCommandPrintsItsErrorTheNextRunsAndCallReachesAStaticMethod()
    {
        Fresh("NewTrainGameInitValue", 4);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Five commands in order: a wait with a bad number, a call that loads a missing file, a
        // static call, show and quit.
        Console.SetIn(new StringReader("wait abc\ncall body_mode_x loadData nosuchfile.txt\ncall Logcat Log hello\nshow Logcat\nquit\n"));
        Console.SetOut(output);
        // Console.Out is put back in finally, so later output is not lost if Main throws.
        try { Program.Main(); }
        finally { Console.SetOut(console); }
        string text = output.ToString();
        Assert.Contains("The input string 'abc' was not in a correct format.", text);
        Assert.Contains("nosuchfile.txt", text);
        Assert.Contains("hello\"", text);
        Assert.Contains("game_time", File.ReadAllText(Environment.GetEnvironmentVariable("GAME_PREFS")));
    }

    [Fact]
    public void ALogBeforeAnyLogcatWokeThrowsNothing()
    {
        Fresh();
        Assert.Null(Record.Exception(() => Logcat.Log("hello")));
    }
}
