/*
 * Drives the first stages of a save through the director: the tutorial on an empty save, the
 * opening scene at 07:00 on a stage-1 save, and the restart of time updates when a learn text
 * follows the main view's exit. Each test loads the scene through Start, advances virtual time
 * with Wait and reads stage progress from the NewTrainGameInitValue pref.
 */
using UnityEngine;
using Xunit;

public class DirectorTests : GameTest
{
    [Fact]
    public void NewSavePlaysTheTutorialUntilTheClickThenStartsTheGame()
    {
        // With no prefs the tutorial scene plays; its highlight stays empty for the first second
        // and holds two children by 5 s, and the stage key stays unset until the click.
        Start();
        Wait(1);
        Transform guide = Host.FindInScene<NewbieGuideManager>().transform;
        Assert.Equal("NewBieGuide,New_BieGuide", director._instance.m_scene);
        Assert.Equal(0, guide.Find("m_Highlight").childCount);
        Wait(4);
        Assert.Equal(2, guide.Find("m_Highlight").childCount);
        Assert.False(PlayerPrefs.HasKey("NewTrainGameInitValue"));

        // The click finishes the tutorial: stage 1 is saved, one item 200002 is given and the main
        // view shows.
        Host.Send(guide.gameObject, "click", guide.Find("EventButton").gameObject);
        Wait(4);
        Assert.Equal(1, PlayerPrefs.GetInt("NewTrainGameInitValue"));
        Assert.Equal(1, game_player._instance.get_item_num("200002"));
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void StartAtSevenPlaysTheOpeningAndStartGameMovesToStageFour()
    {
        // At 25200 (07:00) stage 1 moves straight to 3 and plays the opening; the StartGame button
        // appears 2 s later and clicking it saves stage 4.
        Start("NewTrainGameInitValue", 1, "game_time", 25200);
        Wait(1);
        Assert.Equal(3, PlayerPrefs.GetInt("NewTrainGameInitValue"));
        PromptPage prompt = Host.FindInScene<PromptPage>();
        GameObject startGame = prompt.transform.Find("speakGui/StartGame").gameObject;
        Assert.False(startGame.activeSelf);
        Wait(2);
        Assert.True(startGame.activeSelf);

        Host.Send(prompt.gameObject, "click", startGame);
        Wait(3);
        Assert.Equal(4, PlayerPrefs.GetInt("NewTrainGameInitValue"));
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void TheTickThatReachesSevenPlaysTheOpening()
    {
        Start("NewTrainGameInitValue", 1, "game_time", 25150, "now_task_id", 1);
        Wait(1);
        Assert.Equal(1, PlayerPrefs.GetInt("NewTrainGameInitValue"));
        // Moving world_time back 30000 makes the next tick's catch-up carry the clock from 25150
        // past 07:00, so the opening comes from the tick and not from start-up.
        PlayerPrefs.SetString("world_time", (timer.now() - 30000).ToString());
        Wait(21);
        Assert.Equal("game,kaichang", director._instance.m_scene);
        Assert.Equal(3, PlayerPrefs.GetInt("NewTrainGameInitValue"));
    }

    /// <summary>
    /// Queues a message of the given type, with its strings in order, on the game's message center.
    /// </summary>
    static void Post(string type, params string[] args)
    {
        s_message message = new s_message();
        message.m_type = type;
        foreach (string arg in args)
            message.m_string.Add(arg);
        cmessage_center._instance.add_message(message);
    }

    [Fact]
    public void ALearnTextRightAfterTheMainViewLeavesTheTimeUpdatesToStart()
    {
        Start("NewTrainGameInitValue", 4);
        Wait(1);
        // Time updates are stopped first, so a later clock advance can only come from the learn
        // text that follows Show_MainGUI.
        ManagerCtrl._instance.StopTimeUpdate();
        int before = PlayerPrefs.GetInt("game_time");
        Post("Show_MainGUI");
        Wait(0.5f);
        Post("show_learn_text", "kaichang", "kaichang_01", "sound/girl/kaichang01");
        Wait(21);
        Assert.True(PlayerPrefs.GetInt("game_time") > before);
    }
}
