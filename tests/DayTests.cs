// The day: the game clock, the task of the hour and its activity, the catch-up after an absence, the new day,
// the main page's level bar and GameTimeManager's message, on a stage-4 save.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests : GameTest
{
    /// <summary>
    /// Unix milliseconds for a real time the given hours back, as the string world_time holds; for
    /// example 1/3 hour subtracts 1,200,000 ms.
    /// </summary>
    static string HoursAgo(double hours) => ((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (ulong)(hours * 3600000)).ToString();

    /// <summary>
    /// Puts the save at stage 4 with world_time at the present, so no absence is caught up unless a
    /// later pair overrides it; later pairs win because Fresh writes prefs in order.
    /// </summary>
    static void StartDay(int gameTime, params object[] prefs) =>
        Start(new object[] { "NewTrainGameInitValue", 4, "game_time", gameTime, "world_time", HoursAgo(0) }.Concat(prefs).ToArray());

    /// <summary>
    /// Spaces are replaced with colons so a time label compares as "06:03".
    /// </summary>
    static string Label(GameObject obj) => obj.GetComponent<UILabel>().text.Replace(' ', ':');

    [Fact]
    public void TheClockRunsThreeGameSecondsASecondAndThePageFollows()
    {
        // 21600 is 06:00; 60 s at three game seconds each adds 180, giving 21780, which is 06:03.
        StartDay(21600);
        Wait(61);
        Assert.Equal(21780, PlayerPrefs.GetInt("game_time"));
        Assert.Equal("06:03", Label(TrainMainPage._instance.m_time.gameObject));
        Assert.Equal("14", Label(TrainMainPage._instance.m_guiDay));
        Assert.Equal("August", Label(TrainMainPage._instance.m_guiMonth));
    }

    [Fact]
    public void TheHourTaskPaysForAnAffordableActivityAndPlaysIt()
    {
        // 72000 is 20:00; the hour's activity costs one item_240001, leaving 1 of 2.
        StartDay(72000, "item_240001", 2);
        Bus bus = new Bus();
        Wait(1);
        Assert.Contains("game,bath_salt", bus.Sent("play_director"));
        Assert.Equal(1, PlayerPrefs.GetInt("item_240001"));
        Assert.Equal("game,bath_salt", PlayerPrefs.GetString("now_action_name"));
        Assert.Equal(12, PlayerPrefs.GetInt("now_task_id"));
        Assert.Equal(3, PlayerPrefs.GetInt("now_schedule_type"));
    }

    [Fact]
    public void AnActivityNeedingAnObjectHidesIt()
    {
        // At 21:00 the console activity hides object 300003 while it plays but does not use up the
        // item.
        StartDay(75600, "item_300003", 1);
        Bus bus = new Bus();
        Wait(1);
        Assert.Contains("game,console", bus.Sent("play_director"));
        Assert.Contains("300003", bus.Sent("Hide_Scene_Object"));
        Assert.Equal(1, PlayerPrefs.GetInt("item_300003"));
    }

    [Fact]
    public void NothingAffordableSetsTheClockBackPlaysTheNeedSceneAndHelpSaysWhy()
    {
        // At 09:30 with no items nothing is affordable, so the clock drops to 09:00 (32400),
        // game,hungry03 plays and the help button explains through a speech message.
        StartDay(34200, "TrainValueGoodFeeling", 300);
        Bus bus = new Bus();
        Wait(1);
        Assert.Equal(32400, PlayerPrefs.GetInt("game_time"));
        Assert.Contains("game,hungry03", bus.Sent("play_director"));
        GameObject help = TrainMainPage._instance.m_gui.transform.Find("bt_help").gameObject;
        Assert.True(help.activeSelf);
        Host.Send(TrainMainPage._instance.gameObject, "click", help);
        Wait(0.1f);
        Assert.Contains("waltman_hint01", bus.Sent("Update_Speak_Demand"));
    }

    [Fact]
    public void CatchUpRunsTheTasksOfTheAbsenceFromTheSavedTasksEnd()
    {
        // Three real hours at three game seconds a second are nine game hours: 06:00 plus 32400 is
        // 15:00 (54000), with a few seconds allowed for ticks. Each item count falls by the units
        // the absence's tasks paid.
        StartDay(21600, "now_task_id", 1, "world_time", HoursAgo(3), "item_220001", 5, "item_200001", 5, "item_210001", 9);
        Assert.InRange(PlayerPrefs.GetInt("game_time"), 54000, 54006);
        Assert.Equal(1, PlayerPrefs.GetInt("DaysOfGameOperation"));
        Assert.Equal(3, PlayerPrefs.GetInt("item_220001"));
        Assert.Equal(4, PlayerPrefs.GetInt("item_200001"));
        Assert.Equal(7, PlayerPrefs.GetInt("item_210001"));
    }

    [Fact]
    public void CatchUpInsideATaskKeepsItsActivityPaidWithItsLastUnit()
    {
        // 08:50 plus 20 real minutes, that is 60 game minutes, is 09:50 (35400), and the single
        // item_220001 is spent on the activity in progress.
        StartDay(31800, "now_task_id", 2, "world_time", HoursAgo(1 / 3.0), "item_220001", 1, "WishFoodID", 220002);
        Assert.InRange(PlayerPrefs.GetInt("game_time"), 35400, 35406);
        Assert.Equal(0, PlayerPrefs.GetInt("item_220001"));
    }

    [Fact]
    public void CatchUpAcrossMidnightStartsANewDay()
    {
        // 23:00 plus six game hours is 05:00 of the next day (18000); the day counter goes to 2,
        // the daily keys are deleted and the day label moves from 14 to 15.
        StartDay(82800, "now_task_id", 14, "world_time", HoursAgo(2), "IsThereTodayGift", 1, "SuperRewardNum", 2);
        Wait(1.5f);
        Assert.InRange(PlayerPrefs.GetInt("game_time"), 18000, 18010);
        Assert.Equal(2, PlayerPrefs.GetInt("DaysOfGameOperation"));
        Assert.False(PlayerPrefs.HasKey("IsThereTodayGift"));
        Assert.False(PlayerPrefs.HasKey("SuperRewardNum"));
        Assert.Equal("15", Label(TrainMainPage._instance.m_guiDay));
    }

    [Theory]
    [InlineData(20, "0", "20 / 50 (40%)")]
    [InlineData(200, "2", "50 / 150 (33%)")]
    [InlineData(1000, "5", "MAX")]
    public void TheLevelBarShowsTheGoodFeelingAgainstTheLevels(int good, string level, string bar)
    {
        StartDay(21600, "TrainValueGoodFeeling", good);
        Wait(1.5f);
        Transform bg = TrainMainPage._instance.m_feel.transform.Find("BG");
        Assert.Equal(level, Label(bg.Find("lever").gameObject));
        Assert.Equal(bar, bg.Find("experience").GetComponent<UILabel>().text);
    }

    [Fact]
    public void GameTimeManagerBroadcastsTheVirtualTimeEveryTenSeconds()
    {
        StartDay(21600);
        Bus bus = new Bus();
        Wait(10.1f);
        // Exactly one Update_game_time message arrives in the first 10.1 s; its string holds two
        // numbers separated by a slash and its first int is 10.
        s_message tick = Assert.Single(bus.Got, m => m.m_type == "Update_game_time");
        Assert.Matches(@"^\d+/\d+$", (string)tick.m_string[0]);
        Assert.Equal("10", tick.m_ints[0].ToString());
    }
}
