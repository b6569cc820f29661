// The collections: the select page behind bt_memory, memories, the album and its new-photo popup, the showroom, and
// the produced gift's scene, on a stage-4 save.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
    /// <summary>
    /// Shortcut to the holding page's singleton, which owns the select page and every collection
    /// panel the tests open.
    /// </summary>
    static HoldingPageManager Holding => HoldingPageManager._instance;

    /// <summary>
    /// Names of a transform's direct children in order, read by enumerating the Transform itself,
    /// so grandchildren are not included.
    /// </summary>
    static List<string> Names(Transform parent) => parent.Cast<Transform>().Select(t => t.name).ToList();

    static string Text(Transform obj) => obj.GetComponent<UILabel>().text;

    [Fact]
    public void TheMemoryButtonOpensTheSelectPageItsCardsOpenThePanelsAndCloseGoesBack()
    {
        Start("NewTrainGameInitValue", 4);
        Wait(2);
        // Opening the holding page hides the main view, so the first check is that m_gui went
        // inactive.
        Click(TrainMainPage._instance, "bt_memory");
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
        Transform cards = Holding.select_gui.transform.Find("select");
        // The three cards must appear in exactly this order under "select", since Names is
        // compared as a sequence.
        Assert.Equal(new[] { "memories_gui", "album_gui", "showroom_gui" }, Names(cards));
        // A card is chosen by sending "select" with the card's own object, which swaps the select
        // page for that card's panel.
        Host.Send(Holding.gameObject, "select", cards.Find("memories_gui").gameObject);
        Assert.False(Holding.select_gui.activeSelf);
        Assert.Equal(new[] { "1", "2", "3" }, Names(Holding.memories_gui.transform.Find("root/items_view")));
        // "close" goes back one level to the select page, while "closeHolding" leaves the holding
        // page and restores the main view.
        Click(Holding, "close");
        Assert.True(Holding.select_gui.activeSelf);
        Assert.False(Holding.memories_gui.activeSelf);
        Click(Holding, "closeHolding");
        Assert.False(Holding.select_gui.activeSelf);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void AMemoryUnlocksAtItsThresholdAndReplaysItsSceneBackToTheMainView()
    {
        // Good feeling 100 is enough for memory 2 but short of the 300 that memory 3 needs, as its
        // explanation label states.
        Start("NewTrainGameInitValue", 4, "TrainValueGoodFeeling", 100);
        // The memory scene runs over the behaviour tick at 10 s, which plays the sleep of the virtual 06:00.
        Wait(8);
        Click(TrainMainPage._instance, "bt_memory");
        Click(Holding, "memories_gui", "select");
        Transform view = Holding.memories_gui.transform.Find("root/items_view");
        // An unlocked entry holds a playable child named after its director scene, and a locked
        // one holds a "lock" child instead.
        Assert.Contains("memory,first_walk", Names(view.Find("2")));
        Assert.Contains("lock", Names(view.Find("3")));
        Assert.Equal("Reach 300 affection to unlock.", Text(view.Find("3/Explanation")));

        // The bus is created before the replay so it records every play_director message sent from
        // here on.
        Bus bus = new Bus();
        Host.Send(Holding.memories_gui, "select", view.Find("2/memory,first_walk").gameObject);
        Wait(8);
        Assert.Contains("memory,first_walk", bus.Sent("play_director"));
        // The replay ends by hiding the memories panel and showing the main view, after which
        // game,shuijiao1 also plays.
        Assert.False(Holding.memories_gui.activeSelf);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
        Assert.Contains("game,shuijiao1", bus.Sent("play_director"));
        // The clock is read after the replay and must advance over the next 21 s, which shows time
        // updates restarted.
        int time = PlayerPrefs.GetInt("game_time");
        Wait(21);
        Assert.True(PlayerPrefs.GetInt("game_time") > time);
    }

    [Fact]
    public void AnAlbumActivityShowsItsNewPhotoOnceAndTheAlbumListsItWithItsDayAndASavedPhotoWithNoText()
    {
        // 57600 game seconds is 16:00, the hour whose activity adds album photo 02 and shows its
        // new-photo popup.
        Start("NewTrainGameInitValue", 4, "game_time", 57600);
        Wait(3);
        AlbumShaer popup = Holding.m_albumShaer;
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("A sunny walk in the park.", popup.m_data.text);
        // The photo's unlock day is saved under collectionalbum_02_time as the current
        // DaysOfGameOperation value.
        int day = PlayerPrefs.GetInt("DaysOfGameOperation");
        Assert.Equal(day, PlayerPrefs.GetInt("collectionalbum_02_time"));
        Click(popup, "close");
        // Rerunning the current schedule after the popup is closed must not show it again.
        ManagerCtrl._instance.m_schedule.now_schedule();
        Wait(3);
        Assert.False(popup.gameObject.activeSelf);
        // A PNG in the DCIM folder with a date in its name appears in the album as a photo of that
        // date; it is written before the album opens and deleted right after, because the album
        // reads the folder when it opens.
        string file = "/sdcard/DCIM/Girl/Girl_1999-01-02_test.png";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, new Texture2D(4, 3).EncodeToPNG());

        Click(TrainMainPage._instance, "bt_memory");
        Click(Holding, "album_gui", "select");
        File.Delete(file);
        Transform root = Holding.album_gui.GetComponent<Album_gui>().m_root.transform, cell = root.Find("2");
        // The cell shows its unlock day as the game date for that day, formatted yyyy/MM/dd, and
        // its mask is hidden because the photo is unlocked.
        Assert.Equal(ManagerCtrl._instance.GetGameDate(day).ToString("yyyy/MM/dd"), cell.GetComponent<AlbumShow>().m_time.text);
        Assert.False(cell.GetComponent<AlbumShow>().m_Mask.activeSelf);
        // Tapping the saved photo reuses the same popup, with no caption text and no lock shown.
        Click(root.GetComponentsInChildren<AlbumShow>().Single(photo => photo.m_time.text == "1999/01/02"), "m_pack_res(Clone)");
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("", popup.m_data.text);
        Assert.False(popup.m_lock.activeSelf);
    }

    [Fact]
    public void ASavedPhotoScrolledOutOfViewAndBackShowsItsImageAgain()
    {
        // The file must exist before Start so the album finds it, and it is only deleted once the
        // image has been reloaded.
        string file = "/sdcard/DCIM/Girl/Girl_1999-01-03_scroll.png";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, new Texture2D(4, 3).EncodeToPNG());
        Start("NewTrainGameInitValue", 4);
        Click(TrainMainPage._instance, "bt_memory");
        Click(Holding, "album_gui", "select");
        Transform root = Holding.album_gui.GetComponent<Album_gui>().m_root.transform;
        UITexture photo = root.GetComponentsInChildren<AlbumShow>().Single(p => p.m_time.text == "1999/01/03").m_photo;
        // Moving the root 1000 units down pushes the cell out of view, and within 0.1 s its
        // texture is released; moving it back loads the file again.
        Vector3 at = root.localPosition;
        root.localPosition = at + new Vector3(0, -1000, 0);
        Wait(0.1f);
        Assert.Null(photo.mainTexture);
        root.localPosition = at;
        Wait(0.1f);
        File.Delete(file);
        Assert.True(photo.mainTexture);
        // Width 4 matches the 4 by 3 texture written above, so the reloaded image is the saved
        // file.
        Assert.Equal(4, photo.mainTexture.width);
    }

    [Fact]
    public void TheNewPhotoWaitsWhileTheMainViewIsHidden()
    {
        Start("NewTrainGameInitValue", 4, "game_time", 57600);
        // The album activity comes due at 16:00, but the holding page opens at 1.5 s, before the
        // popup appears.
        Wait(1.5f);
        Click(TrainMainPage._instance, "bt_memory");
        Wait(4);
        Assert.False(Holding.m_albumShaer.gameObject.activeSelf);
        // While the main view is hidden neither the popup shows nor the key is written; both
        // happen within 2.1 s of closing the holding page, the key set to 1.
        Assert.False(PlayerPrefs.HasKey("collectionalbum_02"));
        Click(Holding, "closeHolding");
        Wait(2.1f);
        Assert.True(Holding.m_albumShaer.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("collectionalbum_02"));
    }

    [Fact]
    public void TheShowroomListsMadeItemsButTheBabysAndACellOpensItsBox()
    {
        // Both behaviour keys are set, yet only 5003 is listed, and 5004, saved with value 2, is
        // left out.
        Start("NewTrainGameInitValue", 4, "behavior_5003", 1, "behavior_5004", 2);
        Wait(2);
        Click(TrainMainPage._instance, "bt_memory");
        Click(Holding, "showroom_gui", "select");
        Transform root = Holding.showroom_gui.GetComponent<Showroom_gui>().m_root.transform;
        Assert.Equal(new[] { "5003" }, Names(root));
        // A showroom cell reacts to "click" on itself, hiding the showroom and filling the buy
        // box's name and description labels.
        Host.Send(root.Find("5003").gameObject, "click", null);
        Assert.False(Holding.showroom_gui.activeSelf);
        Assert.Equal("Tea time", Text(Holding.buy_gui.transform.Find("des")));
        // des_2 joins the item's description and where it was made with a slash.
        Assert.Equal("Tea and cake in the afternoon./Made at snack time.", Text(Holding.buy_gui.transform.Find("des_2")));
        // closeBuyBox returns to the showroom rather than to the select page.
        Click(Holding, "closeBuyBox");
        Assert.True(Holding.showroom_gui.activeSelf);
    }

    [Fact]
    public void AProducedItemIsGivenOnceByTheGiftScenesSharePage()
    {
        // "produce" names a made item: on start it is added to the inventory, the key is removed
        // and the guide shows the item on a share page.
        Start("NewTrainGameInitValue", 4, "produce", 5003, "behavior_5003", 1);
        Wait(2);
        Transform guide = Host.FindInScene<NewbieGuideManager>().transform;
        Assert.Equal("Tea time", Text(guide.Find("m_Highlight/StartGiftSharePage(Clone)/m_pack_res/Sprite/Label")));
        Assert.Equal(1, game_player._instance.get_item_num("5003"));
        Assert.False(PlayerPrefs.HasKey("produce"));

        // Clicking the guide's EventButton ends the gift scene and returns to the main view
        // without adding the item again, so the count stays 1.
        Host.Send(guide.gameObject, "click", guide.Find("EventButton").gameObject);
        Wait(3);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
        Assert.Equal(1, game_player._instance.get_item_num("5003"));
    }
}
