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
}
