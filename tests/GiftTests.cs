// Gifts and reward boxes on a stage-4 save at 11:30, where the hobby task runs the free activity (schedule type 11).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GiftTests : GameTest
{
    /// <summary>
    /// 41400 is 11:30; the preset task, activity and schedule type 11 put the save into the free
    /// activity, and extra prefs are appended so they can override these.
    /// </summary>
    static void StartAt1130(params object[] prefs) =>
        Start(new object[] { "NewTrainGameInitValue", 4, "game_time", 41400, "now_task_id", 5, "now_action_name", "game,sofa_rest",
            "now_schedule_type", 11 }.Concat(prefs).ToArray());

    static GiftsGui List => GiftManagerPage._instance.m_GiftsGUI;

    /// <summary>
    /// Waits for start-up, taps bt_grft on the main page, then sends OnClick to the list cell named
    /// by the item id, with half-second waits between.
    /// </summary>
    static void ChooseGift(string id)
    {
        Wait(1);
        Host.Send(TrainMainPage._instance.gameObject, "click", new GameObject("bt_grft"));
        Wait(0.5f);
        Host.Send(List.m_root.transform.Find(id).gameObject, "OnClick", null);
        Wait(0.5f);
    }

    /// <summary>
    /// Amounts of all reward boxes under a root, in child order.
    /// </summary>
    static int[] Nums(GameObject root) => root.GetComponentsInChildren<RandomReward>().Select(b => b.num).ToArray();

    static RandomReward Box(GameObject root) => root.GetComponentInChildren<RandomReward>();

    static string Label(GameObject obj, string path) => obj.transform.Find(path).GetComponent<UILabel>().text;

    [Fact]
    public void AGiftIsPaidPlaysItsSceneGivesASuperRewardWhoseChestPaysAndIsOnceADay()
    {
        // 100 diamonds pay for gift 230002, which costs 40, leaving 60; a cool-down key is saved
        // and one super reward box is added.
        StartAt1130("dia", 100);
        // The gift scene runs over the behaviour tick at 10 s, whose fixed-time action (sleep at the virtual 06:00) is held.
        Wait(7);
        ChooseGift("230002");
        Assert.Equal(60, game_player._instance.get_dia());
        Assert.True(PlayerPrefs.HasKey("Gift_CoolDown"));
        Transform super = RandomReward_gui._instance.GoodSuperRoot.transform;
        Assert.Equal(1, super.childCount);
        Wait(2);
        // The gift scene plays after 2 s; 4.5 s later the list is gone, the main view is back with
        // 60 diamonds and the clock runs again.
        Assert.Equal("Start_Hostel,gift_bear", director._instance.m_scene);
        Wait(4.5f);
        Assert.False(List.gameObject.activeSelf);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
        Assert.Equal("60", TrainMainPage._instance.m_dia.text);
        int time = PlayerPrefs.GetInt("game_time");
        Wait(21);
        Assert.True(PlayerPrefs.GetInt("game_time") > time);

        // A second gift on the same day only shows the thank-you prompt.
        Host.Send(TrainMainPage._instance.gameObject, "click", new GameObject("bt_grft"));
        Wait(0.5f);
        Assert.Equal("You already gave me a gift today. Thank you!", Label(Host.FindInScene<PromptPage>().gameObject, "m_Speak"));

        // Opening the super box and then choosing AddGood removes the box and adds 20 to 30 good
        // feeling, which the level bar shows against level 0's 50.
        Host.Send(RandomReward_gui._instance.gameObject, "OnClick", super.GetChild(0).gameObject);
        Wait(4);
        Host.Send(GoodSuperRandom._instance.gameObject, "select", new GameObject("AddGood"));
        Wait(3.1f);
        Assert.Equal(0, super.childCount);
        Assert.InRange(TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling), 20, 30);
        Assert.StartsWith(TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling) + " / 50", Label(TrainMainPage._instance.m_feel, "BG/experience"));
    }

    [Fact]
    public void TooFewDiamondsOfferRechargeAndCancelReturnsToTheList()
    {
        // 10 diamonds are short of gift 230001's 20, so nothing is paid or rewarded and a recharge
        // dialog replaces the list; button1 cancels back to it.
        StartAt1130("dia", 10);
        ChooseGift("230001");
        Assert.Equal(10, game_player._instance.get_dia());
        Assert.False(PlayerPrefs.HasKey("IsThereTodayGift"));
        Assert.Equal(0, RandomReward_gui._instance.GoodSuperRoot.transform.childCount);
        Assert.False(List.gameObject.activeSelf);
        Host.Send(select_dialog_box._instance.gameObject, "click", select_dialog_box._instance.transform.Find("dialog/button1").gameObject);
        Wait(0.5f);
        Assert.True(List.gameObject.activeSelf);
    }

    [Fact]
    public void AGiftWithoutAGroupAndSceneTakesTheDiamondsAndGivesNothingElse()
    {
        StartAt1130("dia", 100);
        // With the item's value_0 replaced, the 20 diamonds are still taken and the GiveGift scene
        // plays, but no daily gift key or super box follows.
        game_data._instance.get_t_item(230001).value_0 = "flowers";
        ChooseGift("230001");
        Assert.Equal(80, game_player._instance.get_dia());
        Assert.Equal("Start_Hostel,GiveGift", director._instance.m_scene);
        Assert.False(PlayerPrefs.HasKey("IsThereTodayGift"));
        Assert.Equal(0, RandomReward_gui._instance.GoodSuperRoot.transform.childCount);
    }

    [Fact]
    public void ClosingTheGiftListShowsTheCallingPageAgain()
    {
        StartAt1130();
        Wait(1);
        GameObject page = new GameObject("page");
        // OpenGiftsGUI hides the page it is given, and closing the list shows that page again.
        GiftManagerPage._instance.OpenGiftsGUI(page);
        Wait(0.5f);
        Assert.False(page.activeSelf);
        Click(List, "close");
        Wait(2);
        Assert.True(page.activeSelf);
    }

    [Fact]
    public void BoxesFromTheTimeAwayGrowPayAndOutlastAPause()
    {
        // world_time 10 s back adds a time share to the saved totals: 5 diamonds become a box of 6
        // and 100 good feeling a box of 110.
        StartAt1130("dia", 100, "GameRewardDia", 5, "GameRewardGood", 100,
            "world_time", ((ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 10000).ToString());
        RandomReward_gui boxes = RandomReward_gui._instance;
        Wait(1);
        Assert.Equal(new[] { 6 }, Nums(boxes.DiaRoot));
        Assert.Equal(new[] { 110 }, Nums(boxes.GoodRoot));
        // Boxes keep growing while the game runs: after 15 s the diamond box holds 7, and opening
        // it with AddDia adds 7 to 100.
        Wait(15);
        Assert.Equal(new[] { 7 }, Nums(boxes.DiaRoot));
        Host.Send(Box(boxes.DiaRoot).gameObject, "select", new GameObject("AddDia"));
        Assert.Equal(107, game_player._instance.get_dia());
        Wait(4);
        Assert.Empty(Nums(boxes.DiaRoot));
        Assert.Equal("107", TrainMainPage._instance.m_dia.text);

        int good = Box(boxes.GoodRoot).num;
        Assert.True(good > 110);
        // A pause writes the grown good box back to GameRewardGood; restarting from that total
        // rebuilds one box of the same size, and opening it sets good feeling to it and the level
        // to 1.
        Host.Pause(true);
        Assert.Equal(good, PlayerPrefs.GetInt("GameRewardGood"));

        StartAt1130("GameRewardGood", good);
        Wait(1);
        Assert.Equal(new[] { good }, Nums(RandomReward_gui._instance.GoodRoot));
        Host.Send(Box(RandomReward_gui._instance.GoodRoot).gameObject, "select", new GameObject("AddGood"));
        Wait(3.1f);
        Assert.Equal(good, TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling));
        Assert.Equal("1", Label(TrainMainPage._instance.m_feel, "BG/lever"));
    }

    [Fact]
    public void SavedTotalsAndTheMinimumTimeSplitIntoFullBoxesAndARest()
    {
        StartAt1130("GameRewardDia", 125, "GameRewardGood", 1500);
        Wait(1);
        // 125 saved diamonds and the minimum 10 time units (1 diamond): three full boxes of 40 and 6.
        Assert.Equal(new[] { 40, 40, 40, 6 }, Nums(RandomReward_gui._instance.DiaRoot));
        // 1500 good feeling splits into full boxes of 600 and a rest of 300, and both saved totals
        // are zeroed once moved into boxes.
        Assert.Equal(new[] { 600, 600, 300 }, Nums(RandomReward_gui._instance.GoodRoot));
        Assert.Equal(0, PlayerPrefs.GetInt("GameRewardDia"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameRewardGood"));
    }

    [Fact]
    public void AnOpenedBoxIsNotSavedAgainByAPause()
    {
        // With no world_time the minimum time share applies: 5 saved diamonds open as 6, while 100
        // good feeling opens unchanged.
        StartAt1130("GameRewardDia", 5, "GameRewardGood", 100);
        RandomReward_gui boxes = RandomReward_gui._instance;
        Wait(1);
        Host.Send(Box(boxes.DiaRoot).gameObject, "select", new GameObject("AddDia"));
        Host.Send(Box(boxes.GoodRoot).gameObject, "select", new GameObject("AddGood"));
        Wait(3.1f);
        Assert.Equal(6, game_player._instance.get_dia());
        Assert.Equal(100, TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling));
        // Opened boxes are not counted again, so the pause leaves both saved totals at 0.
        Host.Pause(true);
        Assert.Equal(0, PlayerPrefs.GetInt("GameRewardDia"));
        Assert.Equal(0, PlayerPrefs.GetInt("GameRewardGood"));
    }

    [Fact]
    public void GainAwardGivesDistinctIndicesBelowEachCallsCount()
    {
        StartAt1130();
        // 20 calls give 12 distinct indices, and 3 give each of 0, 1 and 2 once, in any order.
        Assert.Equal(12, RandomReward_gui._instance.GainAward(20).Distinct().Count());
        Assert.Equal(new[] { 0, 1, 2 }, RandomReward_gui._instance.GainAward(3).OrderBy(i => i));
    }

    [Fact]
    public void ACoinBouncesOnEveryDrop()
    {
        StartAt1130();
        // A coin is cloned from the booth box's diamond object; each round disables the flight to
        // the target and re-enables the drop, so both rounds start a fresh drop.
        GameObject coin = UnityEngine.Object.Instantiate(RandomReward_gui._instance.m_boothRes.GetComponent<RandomReward>().m_dia);
        ItemDrop drop = coin.GetComponent<ItemDrop>();
        for (int round = 0; round < 2; round++)
        {
            coin.GetComponent<FlyToTheTarget>().enabled = false;
            drop.enabled = true;
            coin.SetActive(true);
            // The drop only falls; from 0.6 s the bounce lifts the coin.
            bool rose = false;
            float y = coin.transform.localPosition.y;
            // 50 frames of 1/30 s cover about 1.67 s, long enough for the bounce, after which the
            // drop has disabled itself.
            for (int frame = 0; frame < 50; frame++)
            {
                Wait(1 / 30f);
                rose |= coin.transform.localPosition.y > y;
                y = coin.transform.localPosition.y;
            }
            Assert.True(rose);
            Assert.False(drop.enabled);
            coin.SetActive(false);
        }
    }

    [Fact]
    public void ANewDiamondBoxComesOnlyWhenTheBoxesAreFull()
    {
        // 39 saved diamonds and the minimum 10 time units fill one box of 40.
        StartAt1130("GameRewardDia", 39);
        RandomReward_gui boxes = RandomReward_gui._instance;
        // The single box stays at 40 for 30 s, and 1.5 s later a second box starts at 1.
        Wait(30);
        Assert.Equal(new[] { 40 }, Nums(boxes.DiaRoot));
        Wait(1.5f);
        Assert.Equal(new[] { 40, 1 }, Nums(boxes.DiaRoot));
        // The second box is not full, so a forced add and 16 more seconds still leave two boxes.
        boxes.AddGameReward(true);
        Wait(16);
        Assert.Equal(2, Nums(boxes.DiaRoot).Length);
    }

    [Fact]
    public void GoodFeelingTextIsANumberOrARange()
    {
        StartAt1130();
        // The private method is reached through reflection; a single number comes back as is, and
        // "10/12" gives a value from 10 to 11, so the upper end is excluded.
        MethodInfo add = typeof(GiftManagerPage).GetMethod("addGoogFeeling", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(5, add.Invoke(GiftManagerPage._instance, new object[] { "5" }));
        Assert.InRange((int)add.Invoke(GiftManagerPage._instance, new object[] { "10/12" }), 10, 11);
        // DoNotWrapExceptions makes Invoke rethrow the method's FormatException for "a" instead of
        // wrapping it in a TargetInvocationException.
        Assert.Throws<FormatException>(() => add.Invoke(GiftManagerPage._instance, BindingFlags.DoNotWrapExceptions, null, new object[] { "a" }, null));
    }
}
