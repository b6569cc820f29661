// The wish food (rolled by meal slot, shown on bt_Time, met by the schedule's meal) and the calendar page, on a
// stage-4 save.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a started game to check the wish food and drink and the calendar page. Each test first
/// calls StartDay, which seeds stage 4, a game clock and any extra prefs before Start. The tests
/// then read results from PlayerPrefs, item counts and UI labels. WishFood, the clock and
/// ManagerCtrl.EnjoyFood share the wish through the keys WishFoodTyge, WishFoodID and WishWaterID.
/// The calendar tests read the 42 cells that CalendarManager lays out for a month.
/// </summary>
public class WishCalendarTests : GameTest
{

    /// <summary>
    /// prefs carries more alternating key, value pairs and is appended after the defaults, so a
    /// test can add item counts or preset wishes; world_time is the current real time in Unix
    /// milliseconds, stored as a string.
    /// </summary>
    static void StartDay(int gameTime, params object[] prefs) =>
        Start(new object[] { "NewTrainGameInitValue", 4, "game_time", gameTime,
            "world_time", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() }.Concat(prefs).ToArray());

    /// <summary>
    /// A wrong path makes Find return null and GetComponent throw, so a renamed child fails the
    /// test at once.
    /// </summary>
    static string Text(Transform root, string path) => root.Find(path).GetComponent<UILabel>().text;

    /// <summary>
    /// Looks up the item id stored under a pref key, so label checks follow whatever id was rolled.
    /// </summary>
    static string Name(string key) => game_data._instance.get_t_item(PlayerPrefs.GetInt(key)).name;

    [Fact]
    public void TheWishIsRolledShownAndMetByTheMeal()
    {
        // 32340 seconds is 8:59, just before the 9:30 slot, and only foods 220001 and 220002 are
        // owned; the roll is asserted to land on one of them.
        StartDay(32340, "item_220001", 2, "item_220002", 2);
        Assert.Equal(1, PlayerPrefs.GetInt("WishFoodTyge"));
        int food = PlayerPrefs.GetInt("WishFoodID");
        Assert.Contains(food, new[] { 220001, 220002 });
        Assert.Contains(PlayerPrefs.GetInt("WishWaterID"), new[] { 210001, 210002, 210003 });

        Click(TrainMainPage._instance, "bt_Time");
        Transform page = WishFood._instance.m_WishFoodPage.transform;
        Assert.True(page.gameObject.activeSelf);
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
        // The food is wished for 9:30~10:00 and the drink for the half hour after, the same pair
        // the slot table below gives at 34200.
        Assert.Equal(new[] { Name("WishFoodID"), "09:30~10:00", Name("WishWaterID"), "10:00~10:30" },
            new[] { "two/des1", "two/time1", "two/des2", "two/time2" }.Select(p => Text(page, p)));
        // The five tips centre on the hour's task (2, study).
        Assert.Equal(new[] { "Sweet dreams", "Sleeping", "Study time", "Breakfast", "A drink" },
            Enumerable.Range(1, 5).Select(i => Text(page, "m_Date/Tips" + i)));
        Assert.Equal("07:00~09:00", Text(page, "m_Date/time3"));
        Click(WishFood._instance, "close", "OnClick");
        Assert.False(page.gameObject.activeSelf);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);

        // After Wait(21) the meal has been served: one unit of the wished food is used, 2 to 1,
        // and the other food stays at 2.
        Wait(21);
        Assert.False(PlayerPrefs.HasKey("WishFoodID"));
        Assert.True(PlayerPrefs.HasKey("WishWaterID"));
        Assert.Equal(1, game_player._instance.get_item_num(food.ToString()));
        Assert.Equal(2, game_player._instance.get_item_num((food == 220001 ? 220002 : 220001).ToString()));
        Assert.Equal("AddSuperGood", RandomReward_gui._instance.GoodSuperRoot.transform.GetChild(0).name);
    }

    [Fact]
    public void EachMealSlotRollsOnceAtItsEdges()
    {
        StartDay(21600);
        // Each time sits on an edge or one second past it, read as seconds of the day: 34200 is
        // 9:30 and 34201 is 9:30:01. Past the edge the food wish is gone (type 0) while the slot
        // number stays. Slot 5 is the only one with no drink wish, and 66601 wraps back to slot 1.
        var slots = new (int time, string range, int slot, int foodType)[]
        {
            (34200, "09:30~10:00/10:00~10:30", 1, 22), (34201, "10:00~10:30", 1, 0), (45000, "12:30~13:00/13:00~13:30", 3, 20),
            (45001, "13:00~13:30", 3, 0), (46800, "13:00~13:30", 3, 0), (46801, "14:30~15:00", 5, 22), (52200, "14:30~15:00", 5, 22),
            (52201, "18:00~18:30/18:30~19:00", 6, 20), (64800, "18:00~18:30/18:30~19:00", 6, 20), (64801, "18:30~19:00", 7, 0),
            (66600, "18:30~19:00", 7, 0), (66601, "09:30~10:00/10:00~10:30", 1, 22),
        };
        foreach (var s in slots)
        {
            WishFood._instance.ShowWishFood(s.time);
            Assert.Equal(s.range, WishFood._instance.m_foodTime);
            Assert.Equal(s.slot, PlayerPrefs.GetInt("WishFoodTyge"));
            Assert.Equal(s.foodType, PlayerPrefs.HasKey("WishFoodID") ? game_data._instance.get_t_item(PlayerPrefs.GetInt("WishFoodID")).type : 0);
            Assert.Equal(s.slot != 5, PlayerPrefs.HasKey("WishWaterID"));
        }
        // The drink rolled at 18:00 is the one wished for 18:30~19:00.
        for (int day = 0; day < 8; day++)
        {
            // 52201 enters slot 6 with a fresh drink roll; 64801 enters slot 7 and must keep that
            // drink, checked over eight separate rolls.
            WishFood._instance.ShowWishFood(52201);
            int water = PlayerPrefs.GetInt("WishWaterID");
            WishFood._instance.ShowWishFood(64801);
            Assert.Equal(water, PlayerPrefs.GetInt("WishWaterID"));
        }
    }

    [Fact]
    public void TheLastServedRowOfTheWishIsTakenAndAnUnmetWishStays()
    {
        // The wish drink 210003 is not owned, while 210001 is, so the drink row offered later
        // cannot meet the wish.
        StartDay(21600, "WishFoodTyge", 1, "WishFoodID", 220001, "WishWaterID", 210003, "item_220001", 2, "item_210001", 2);
        s_t_schedule Row(int id, int cast) => new s_t_schedule { m_id = id, m_cast_id_0 = cast };

        // Rows 11 and 13 both serve the wished 220001; the last match, 13, is returned, and one
        // unit is used, 2 to 1.
        Assert.Equal(13, ManagerCtrl._instance.EnjoyFood(6, new List<s_t_schedule> { Row(11, 220001), Row(12, 220002), Row(13, 220001) }).m_id);
        Assert.Equal(1, game_player._instance.get_item_num("220001"));
        Assert.False(PlayerPrefs.HasKey("WishFoodID"));

        // Against wish 210003 the returned row has no cast item, nothing is used, and no second
        // super reward joins the one from the food.
        Assert.Equal(0, ManagerCtrl._instance.EnjoyFood(8, new List<s_t_schedule> { Row(14, 210001) }).m_cast_id_0);
        Assert.Equal(2, game_player._instance.get_item_num("210001"));
        Assert.Equal(210003, PlayerPrefs.GetInt("WishWaterID"));
        Assert.Equal(1, RandomReward_gui._instance.GoodSuperRoot.transform.childCount);
    }

    [Fact]
    public void TheCalendarShowsTheGameMonthAndTheMarkMovesOnAtANewDay()
    {
        // 86350 is 23:59:10 as seconds of the day, so Wait(21) crosses into a new day.
        StartDay(86350, "DaysOfGameOperation", 10, "TrainValueGoodFeeling", 37);
        Click(TrainMainPage._instance, "bt_calendar");
        CalendarPart part = CalendarManager._instance.m_calendarPage.GetComponent<CalendarPart>();
        List<CalendarDaysData> cells = part.m_dyasObj.Cast<Transform>().Select(t => t.GetComponent<CalendarDaysData>()).ToList();
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
        Assert.Equal("August  2018", part.m_DateHub.text);
        Assert.Equal(new[] { "Notes", "Days together: 10", "Affection: 37" }, new[] { "Tips1", "Tips2", "Tips3" }.Select(t => Text(part.m_Tips, t)));
        // 2018-08-01 is a Wednesday: three July days lead, then August, then September.
        Assert.Equal(new DateTime(2018, 7, 29), cells[0].DateTime);
        Assert.Equal(new DateTime(2018, 8, 1), cells[3].DateTime);
        // Indices 3 to 33 are the 31 August days; the three July and eight September cells are
        // gray, 3 + 31 + 8 = 42.
        Assert.Equal(Enumerable.Range(0, 42).Select(i => i >= 3 && i < 34 ? Color.black : Color.gray),
            cells.Select(c => c.transform.Find("date").GetComponent<UILabel>().color));
        // Index 3 is August 1, so cell 25 is August 23.
        Assert.Equal(new[] { 25 }, Enumerable.Range(0, 42).Where(i => cells[i].transform.Find("taday").gameObject.activeSelf));
        Click(CalendarManager._instance, "close", "OnClick");
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);

        Wait(21);
        Click(TrainMainPage._instance, "bt_calendar");
        Assert.Equal("Days together: 11", Text(part.m_Tips, "Tips2"));
        // After midnight the mark moves to August 24 and the old cell's sprite is white.
        Assert.Equal(new[] { 26 }, Enumerable.Range(0, 42).Where(i => cells[i].transform.Find("taday").gameObject.activeSelf));
        Assert.Equal(Color.white, cells[25].GetComponent<UISprite>().color);

        // Opened with no caller after another caller, closing shows the main page and not that caller.
        Click(CalendarManager._instance, "close", "OnClick");
        // Opening with null after a caller must drop that caller, so the last close leaves the
        // hidden other inactive.
        GameObject other = new GameObject("other");
        CalendarManager._instance.OpenCalendarPage(other);
        Click(CalendarManager._instance, "close", "OnClick");
        other.SetActive(false);
        CalendarManager._instance.OpenCalendarPage(null);
        Click(CalendarManager._instance, "close", "OnClick");
        Assert.False(other.activeSelf);
    }

    [Fact]
    public void MonthsStartOnTheirWeekdayAndFebruaryKnowsLeapYears()
    {
        StartDay(21600);
        CalendarManager calendar = CalendarManager._instance;
        // 2000 is a leap year even though divisible by 100, because it is divisible by 400.
        Assert.Equal(new[] { 29, 28, 29 }, new[] { 2020, 2019, 2000 }.Select(y => calendar.DaysFromMonth(y, 2)));
        // This gives the day count of the month before: March 2020 yields February's 29, and
        // January 2019 wraps to December 2018's 31.
        Assert.Equal(29, calendar.LastFromMonth(2020, 3));
        Assert.Equal(31, calendar.LastFromMonth(2019, 1));
        // 2018-07-01 is a Sunday (a whole week of June leads), 2018-10-01 a Monday.
        List<DateTime> july = calendar.Days(new DateTime(2018, 7, 15)), october = calendar.Days(new DateTime(2018, 10, 31));
        Assert.Equal(new[] { 42, 42 }, new[] { july.Count, october.Count });
        // A Sunday start gets a whole week of June before it, and 42 - 7 - 31 leaves four August
        // days, ending on August 4.
        Assert.Equal(new[] { new DateTime(2018, 6, 24), new DateTime(2018, 7, 1), new DateTime(2018, 8, 4) }, new[] { july[0], july[7], july[41] });
        // A Monday start leads with only one September day.
        Assert.Equal(new[] { new DateTime(2018, 9, 30), new DateTime(2018, 10, 1) }, new[] { october[0], october[1] });
    }
}
