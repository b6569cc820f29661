/*
 * Tests the shop, recharge, mystery shop and backpack pages. It opens them from TrainMainPage,
 * clicks cells in their root lists, and checks diamonds from get_dia, item counts, prompts and
 * which GUIs are shown. OpenShop seeds a diamond count and selects a tab by name. Buy clicks a
 * cell, confirms the buy dialog and waits briefly. Cells and Cell read a list's children by name,
 * which here are item ids.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{

    /// <summary>
    /// Cells keeps child order, so the list asserts also check order. Cell throws if no child has
    /// the id.
    /// </summary>
    static List<string> Cells(GameObject root) => root.transform.Cast<Transform>().Select(t => t.name).ToList();

    static GameObject Cell(GameObject root, string id) => root.transform.Cast<Transform>().First(t => t.name == id).gameObject;

    static shop_gui Shop => ShopManager._instance.m_shop;

    static void OpenShop(int dia, string category)
    {
        Start("NewTrainGameInitValue", 4, "dia", dia);
        Wait(1);
        Click(TrainMainPage._instance, "bt_shop");
        Click(ShopManager._instance, category, "select");
    }

    static void Buy(string id)
    {
        Host.Send(Cell(Shop.m_root, id), "OnClick", null);
        Click(ShopManager._instance.m_buyDialog, "bt_ok");
        Wait(0.1f);
    }

    [Fact]
    public void ConfirmingACellBuysItAndTheMainPageFollows()
    {
        OpenShop(300, "1");
        Assert.Equal(new[] { "200001", "200002", "200003" }, Cells(Shop.m_root));
        Buy("200002");
        // From 300 diamonds the item 200002 costs 12, leaving 288.
        Assert.Equal(288, game_player._instance.get_dia());
        Assert.Equal(1, game_player._instance.get_item_num("200002"));
        Assert.Equal("Noodles was added to your items", sys._instance.transform.Find("prompt").GetComponent<UILabel>().text);
        Assert.False(ShopManager._instance.m_buyDialog.gameObject.activeSelf);
        // Two closes on ShopManager lead back to the main page, whose diamond label must then show
        // 288.
        Click(ShopManager._instance, "close");
        Click(ShopManager._instance, "close");
        Assert.Equal("288", TrainMainPage._instance.m_dia.text);
    }

    [Fact]
    public void TooFewDiamondsTakeNothingAndOfferRecharge()
    {
        OpenShop(5, "1");
        // Buying with 5 diamonds changes neither diamonds nor items and shows the
        // select_dialog_box dialog instead.
        Buy("200001");
        Assert.Equal(5, game_player._instance.get_dia());
        Assert.Equal(0, game_player._instance.get_item_num("200001"));
        Assert.True(select_dialog_box._instance.transform.Find("dialog").gameObject.activeSelf);
    }

    [Fact]
    public void BathItemsComeInFives()
    {
        OpenShop(300, "2");
        Click(Shop, "24", "select");
        Buy("240001");
        Assert.Equal(5, game_player._instance.get_item_num("240001"));
        // One buy of 240001 adds five of it for 10 diamonds.
        Assert.Equal(290, game_player._instance.get_dia());
    }

    [Fact]
    public void ASceneItemPlaysWithThePageHiddenAndRestartsTheClock()
    {
        OpenShop(300, "2");
        // world_time is set to 0 so the asserts can see when it is written again.
        PlayerPrefs.SetString("world_time", "0");
        Buy("300002");
        Assert.False(Shop.gameObject.activeSelf);
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
        // Between 8.5 and 9 seconds after the buy, world_time changes and the shop reappears. The
        // main page comes back one second later.
        Wait(8.5f);
        Assert.Equal("0", PlayerPrefs.GetString("world_time"));
        Wait(0.5f);
        Assert.NotEqual("0", PlayerPrefs.GetString("world_time"));
        Assert.True(Shop.gameObject.activeSelf);
        Assert.Equal("1", Cell(Shop.m_root, "300002").transform.Find("num").GetComponent<UILabel>().text);
        Wait(1);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void RechargeListsOnlyShownItemsAndOnlyAPaidPurchaseAddsDiamonds()
    {
        OpenShop(10, "3");
        Assert.Equal(new[] { "80001", "80002", "80003" }, Cells(Shop.m_root));
        Host.Send(Cell(Shop.m_root, "80002"), "OnClick", null);
        Wait(0.1f);
        Assert.Equal(10, game_player._instance.get_dia());
        // Pays is static, so finally sets it back even if Send throws, keeping later tests on the
        // default false.
        AppStore.Pays = true;
        try
        {
            Host.Send(Cell(Shop.m_root, "80002"), "OnClick", null);
        }
        finally
        {
            AppStore.Pays = false;
        }
        Wait(0.1f);
        // The paid click on 80002 adds 300 to the 10 diamonds.
        Assert.Equal(310, game_player._instance.get_dia());
        Assert.Equal("310", TrainMainPage._instance.m_dia.text);
    }

    [Fact]
    public void ClosingRechargeBackToTheTabsLeavesTheNextCardListShown()
    {
        OpenShop(300, "3");
        Click(Shop, "close");
        Click(ShopManager._instance, "close");
        Click(ShopManager._instance, "1", "select");
        Assert.True(Cell(Shop.m_root, "200001").activeInHierarchy);
    }

    [Fact]
    public void AnOpenShowTypeMessageRebuildsTheApparelTabInItsOwnLayout()
    {
        OpenShop(300, "0");
        Vector3 before = Cell(Shop.m_root, "10009").transform.localPosition;
        cmessage_center._instance.add_message(new s_message { m_type = "Open_show_type" });
        Wait(0.1f);
        Assert.Equal(before, Cell(Shop.m_root, "10009").transform.localPosition);
    }

    [Fact]
    public void ADestroyedSecondShopManagerLeavesTheFirstAsTheInstance()
    {
        Start();
        ShopManager first = ShopManager._instance;
        // UnityEngine.Object.Destroy takes effect after the current frame, hence the wait before
        // checking the instance.
        Object.Destroy(new GameObject("second").AddComponent<ShopManager>().gameObject);
        Wait(0.1f);
        Assert.Same(first, ShopManager._instance);
    }

    [Fact]
    public void BoothIndexAndStartTypeFollowTheOpenShop()
    {
        OpenShop(300, "1");
        Assert.Equal(1, ShopManager._instance.getBoothIndex(21));
        Assert.Equal(-1, ShopManager._instance.getBoothIndex(17));
        ShopManager._instance.closeShopGUI();
        ShopManager._instance.setStartType(18);
        ShopManager._instance.openMakeupGUI(null);
        // After setStartType(18) and openMakeupGUI, 17 gets booth index 1 and the strip's first
        // cell is 160001. After 18 is selected and the GUI reopened, the strip opens on 180001.
        Assert.Equal(1, ShopManager._instance.getBoothIndex(17));
        Assert.Equal("160001", Cells(ShopManager._instance.m_bottomExhibit.transform.Find("root").gameObject)[0]);
        Click(ShopManager._instance.m_bottomExhibit, "18", "select");
        ShopManager._instance.closeMakeupGUI();
        ShopManager._instance.openMakeupGUI(null);
        Assert.Equal("180001", Cells(ShopManager._instance.m_bottomExhibit.transform.Find("root").gameObject)[0]);
    }

    [Fact]
    public void MysteryRefreshCostsDiamondsOrClosesWhenShort()
    {
        Start("NewTrainGameInitValue", 4, "dia", 150);
        Wait(1);
        Click(TrainMainPage._instance, "bt_mystrcal");
        MysteryGhopPage page = ShopManager._instance.m_ysteryGhopPage;
        Assert.Equal("150", page.m_dia.text);
        page.UpdateMystrcalGUI();
        // Each refresh costs 100. The first leaves 50; the second, with too few diamonds, leaves
        // 50 and closes the page.
        Assert.Equal("50", page.m_dia.text);
        page.UpdateMystrcalGUI();
        Assert.Equal(50, game_player._instance.get_dia());
        Assert.False(page.gameObject.activeSelf);
    }

    [Fact]
    public void GainAwardGivesDistinctIndicesCappedAtTheCount()
    {
        Start();
        List<int> some = ShopManager._instance.m_ysteryGhopPage.GainAward(3, 5);
        // Counts the distinct indices from 0 to 4, and three are expected. With only 2 to choose
        // from, asking for 4 gives exactly 0 and 1, sorted so order does not matter.
        Assert.Equal(3, some.Distinct().Count(i => i >= 0 && i < 5));
        Assert.Equal(new[] { 0, 1 }, ShopManager._instance.m_ysteryGhopPage.GainAward(4, 2).OrderBy(i => i));
    }

    [Fact]
    public void TheBackpackListsOwnedItemsAndClosesBackToTheCaller()
    {
        Start("NewTrainGameInitValue", 4, "item_200001", 3, "item_240001", 2);
        Wait(1);
        Click(TrainMainPage._instance, "bt_lockers");
        GameObject page = TrainMainPage._instance.m_OpenGui;
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
        Assert.Contains("200001", Cells(page));
        Assert.Contains("240001", Cells(page));
        Assert.DoesNotContain("200002", Cells(page));
        // A cell's num label shows the owned count: 3 for 200001.
        Assert.Equal("3", Cell(page, "200001").transform.Find("num").GetComponent<UILabel>().text);
        Click(BackpackManager._instance, "close");
        Assert.False(page.activeSelf);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }
}
