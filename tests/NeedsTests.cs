/*
 * Tests the girl's needs and daily schedule. Seeded preferences fix the virtual time, the values
 * and the owned items, and waits then let the game pick an action, use up an item and change
 * Hunger, Thirst, Fatigue, Cleanliness or GoodFeeling. Clock turns a virtual hour and minute into
 * the virtualGmaeTime offset from the real clock. Ago gives a last_game_time some seconds back, so
 * that time away is counted on start. Some tests call GameVirtualTime and the managers' count
 * methods directly, with no scene.
 */
using System;
using UnityEngine;
using Xunit;

public class NeedsTests : GameTest
{
    /// <summary>The "virtualGmaeTime" offset that makes the virtual clock read hour/minute now.</summary>
    static string Clock(int hour, int minute)
    {
        DateTime now = DateTime.Now;
        // The offsets, taken against DateTime.Now at the call, move the real clock to hour/3
        // hours, hour%3*20 + minute/3 minutes and minute%3*20 + 10 seconds. Clock(15, 0) aims at
        // 5:00:10 and Clock(23, 10) at 7:43:30. The added 10 seconds sit in the middle of a
        // 20-second step.
        return string.Format("{0}/{1}/{2}", hour / 3 - now.Hour, hour % 3 * 20 + minute / 3 - now.Minute, minute % 3 * 20 + 10 - now.Second);
    }

    static string Ago(int seconds)
    {
        // Begins a new second first: the save keeps whole seconds, and the start must not see one more.
        System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
        // Ago(7200) gives the time two hours before the moment just after the sleep, as
        // year/month/day/hour/minute/second.
        DateTime t = DateTime.Now.AddSeconds(-seconds);
        return string.Format("{0}/{1}/{2}/{3}/{4}/{5}", t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
    }

    static int Value(TrainValueTag tag) => TrainValueManager._instance.GetValue(tag);
    static int Items(int id) => game_player._instance.get_item_num(id.ToString());

    [Fact]
    public void AnAutonomousActionPlaysAndARestartResumesIt()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "item_300001", 1);
        Wait(11);
        Assert.Equal("game,sofa_rest", director._instance.m_scene);
        Assert.Equal("game,sofa_rest/60", PlayerPrefs.GetString("LastUnfinishedAnimation"));

        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "LastUnfinishedAnimation", "game,sofa_rest/60", "last_game_time", Ago(20),
            "item_300001", 1);
        // The saved 60 comes back as 40 because the 20 seconds given by Ago are taken off the
        // unfinished action.
        Assert.Equal("game,sofa_rest/40", PlayerPrefs.GetString("LastUnfinishedAnimation"));
        Wait(11);
        Assert.Equal("game,sofa_rest", director._instance.m_scene);
        Assert.False(PlayerPrefs.HasKey("LastUnfinishedAnimation"));
        Wait(50);
        Assert.Equal("game,sofa_rest/60", PlayerPrefs.GetString("LastUnfinishedAnimation"));
    }

    [Fact]
    public void HungerComesBeforeThirst()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "TrainValueHunger", 20, "TrainValueThirst", 20,
            "item_220001", 1, "item_210001", 1);
        Wait(11);
        Assert.Equal(0, Items(220001));
        Assert.Equal(1, Items(210001));
        // Both values start at 20. The toast 220001 is used and Hunger rises by 50 to 70, while
        // the drink 210001 and Thirst stay as they were.
        Assert.Equal(70, Value(TrainValueTag.Hunger));
        Assert.Equal(20, Value(TrainValueTag.Thirst));
        Assert.Equal("game,eat_toast", director._instance.m_scene);
        Assert.Equal("game,eat_toast/20", PlayerPrefs.GetString("LastUnfinishedAnimation"));
    }

    [Fact]
    public void AfterTheMealTimeSheDrinksOnceTheMealHasRunOut()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(13, 0), "TrainValueHunger", 30, "TrainValueThirst", 30,
            "item_220001", 1, "item_210001", 1);
        Wait(11);
        Assert.Equal(80, Value(TrainValueTag.Hunger));
        PlayerPrefs.SetString("virtualGmaeTime", Clock(15, 0));
        // After the switch to 15:00 the drink is still owned 20 seconds on and gone 10 seconds
        // later, with Thirst up from 30 to 80.
        Wait(20);
        Assert.Equal(1, Items(210001));
        Wait(10);
        Assert.Equal(0, Items(210001));
        Assert.Equal(80, Value(TrainValueTag.Thirst));
    }

    [Fact]
    public void SheDoesNotEatAsleep()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(23, 10), "TrainValueHunger", 20, "item_220001", 1);
        Wait(11);
        // At 23:10 the current behaviour is 8. It changes to 16 only after the clock moves to
        // 15:00, and the toast is still not eaten.
        Assert.Equal(8, BehaviorManager.currentBehavior);
        PlayerPrefs.SetString("virtualGmaeTime", Clock(15, 0));
        Wait(10);
        Assert.Equal(1, Items(220001));
        Assert.Equal(16, BehaviorManager.currentBehavior);
    }

    [Fact]
    public void AFixedTimeBehaviourStartsOnce()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(18, 5), "TrainValueHunger", 40, "item_220001", 2);
        // Two toasts are owned, but after 31 seconds from 18:05 only one is used, taking Hunger
        // once from 40 to 90.
        Wait(31);
        Assert.Equal(1, Items(220001));
        Assert.Equal(90, Value(TrainValueTag.Hunger));
        Assert.Equal("game,eat_toast", director._instance.m_scene);
    }

    [Fact]
    public void FixedTimesAndTheirBoundaries()
    {
        GameVirtualTime clock = new GameVirtualTime();
        string[] times = { "9/30", "9/31", "13/29", "13/30", "8/31", "9/14", "6/59", "23/0", "7/30", "8/30", "7/29", "22/15", "21/30", "15/0" };
        int[] layers = { 64, 2, 2, 0, 4, 4, 8, 8, 16, 16, 32, 64, 128, 0 };
        // Each time string is paired by index with the value FixedTimeBehavior must return.
        // Neighbouring minutes such as 9/30 and 9/31, or 13/29 and 13/30, check both sides of a
        // boundary.
        for (int i = 0; i < times.Length; i++)
            Assert.Equal(layers[i], clock.FixedTimeBehavior(times[i].Split('/')));
        // Real 7:79:70 with the offset carries to 8:20:10, the start of the next 8-hour block.
        DateTime now = DateTime.Now;
        Fresh("virtualGmaeTime", string.Format("{0}/{1}/{2}", 7 - now.Hour, 79 - now.Minute, 70 - now.Second));
        Assert.Equal("1/0", clock.GetVirtualTime(0UL));
    }

    [Fact]
    public void TimeAwayIsSplitAtTheManagersBoundaries()
    {
        HungerManager hunger = new HungerManager();
        hunger.Init(0);
        // For hunger, thirst and cleanliness the parts add up to the seconds divided by 20. 20000
        // gives 1000 as 360+210+430, 16000 gives 800, and 19 gives a single 0. The start time
        // passed changes how the total is split, as 18/0 and 8/10 show.
        Assert.Equal(new[] { 360, 210, 430 }, hunger.GetGameHungerCount(20000, "18/0").ToArray());
        Assert.Equal(new[] { 0 }, hunger.GetGameHungerCount(19, "15/0").ToArray());
        Assert.Equal(new[] { 850, 150 }, hunger.GetGameHungerCount(20000, "8/10").ToArray());
        ThirstManager thirst = new ThirstManager();
        thirst.Init(0);
        Assert.Equal(new[] { 90, 870, 40 }, thirst.GetGameThirstCount(20000, "10/0").ToArray());
        FatigueManager fatigue = new FatigueManager();
        fatigue.Init(0);
        Assert.Equal(new[] { -10, 10 }, fatigue.GetGameFatigueCount(400, "8/10").ToArray());
        Assert.Equal(new[] { 24 }, fatigue.GetGameFatigueCount(100000, "2/15").ToArray());
        Assert.Equal(new[] { -10, 14 }, fatigue.GetGameFatigueCount(100000, "14/10").ToArray());
        CleanlinessManager cleanliness = new CleanlinessManager();
        Assert.Equal(new[] { 60, 720, 20 }, cleanliness.GetGameCleanlinessCount(16000, "21/0").ToArray());
    }

    [Fact]
    public void TimeAwayLowersTheValuesAndDirtCostsAffection()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "last_game_time", Ago(7200),
            "TrainValueCleanliness", 40, "TrainValueGoodFeeling", 20, "item_240001", 1);
        Wait(1);
        // Two hours away from 15:00 with 240001 owned: Cleanliness ends at 66 from 40, the item is
        // used, and GoodFeeling drops from 20 to 17.
        Assert.Equal(76, Value(TrainValueTag.Hunger));
        Assert.Equal(76, Value(TrainValueTag.Thirst));
        Assert.Equal(98, Value(TrainValueTag.Fatigue));
        Assert.Equal(17, Value(TrainValueTag.GoodFeeling));
        Assert.Equal(66, Value(TrainValueTag.Cleanliness));
        Assert.Equal(0, Items(240001));
    }

    [Fact]
    public void ValuesStayInTheirRanges()
    {
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "last_game_time", Ago(36000),
            "TrainValueCleanliness", 35, "TrainValueGoodFeeling", 2);
        Wait(1);
        // Ten hours away bring Hunger and Cleanliness down to 0 but no lower. AddValue caps Hunger
        // at 100, while GoodFeeling is stored as 502, so it has no upper cap here.
        Assert.Equal(0, Value(TrainValueTag.Hunger));
        Assert.Equal(0, Value(TrainValueTag.Cleanliness));
        Assert.Equal(2, Value(TrainValueTag.GoodFeeling));
        TrainValueManager._instance.AddValue(500, TrainValueTag.Hunger);
        TrainValueManager._instance.AddValue(500, TrainValueTag.GoodFeeling);
        Assert.Equal(100, Value(TrainValueTag.Hunger));
        Assert.Equal(502, PlayerPrefs.GetInt("TrainValueGoodFeeling"));

        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "last_game_time", Ago(3600),
            "TrainValueCleanliness", 20, "TrainValueGoodFeeling", 2);
        Wait(1);
        // From Cleanliness 20, an hour away gives 8, and GoodFeeling 2 ends at 0 rather than
        // below.
        Assert.Equal(8, Value(TrainValueTag.Cleanliness));
        Assert.Equal(0, Value(TrainValueTag.GoodFeeling));
    }

    [Fact]
    public void AComposeActionNeedsAllItsDemands()
    {
        // With only 210002 no action starts, so no unfinished action is saved. Adding 220003 lets
        // tea_time play.
        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "item_210002", 1);
        Wait(11);
        Assert.False(PlayerPrefs.HasKey("LastUnfinishedAnimation"));

        Start("NewTrainGameInitValue", 4, "virtualGmaeTime", Clock(15, 0), "item_210002", 1, "item_220003", 1);
        Wait(11);
        Assert.Equal("game,tea_time", director._instance.m_scene);
        Assert.Equal("game,tea_time/40", PlayerPrefs.GetString("LastUnfinishedAnimation"));
    }

    [Fact]
    public void TheRoomShowsOnlyTheObjectsOfOwnedItems()
    {
        Start("NewTrainGameInitValue", 4, "item_300002", 1);
        Wait(1);
        Transform room = Host.FindInScene<SceneObjectManager>().transform;
        Assert.True(room.Find("300002").gameObject.activeSelf);
        Assert.False(room.Find("300001").gameObject.activeSelf);
    }

    [Fact]
    public void AnItemShowManagerHidesItsChildObjectsAtStart()
    {
        Start();
        GameObject holder = new GameObject("holder");
        GameObject child = new GameObject("item");
        child.transform.SetParent(holder.transform);
        holder.AddComponent<ItemShowManager>();
        // The short wait lets the new component's start-up run before the child is checked.
        Wait(0.1f);
        Assert.False(child.activeSelf);
    }
}
