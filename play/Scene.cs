// The start's scene: one root object for each scene singleton and each small script that nothing else creates,
// in an order that lets each Awake find what it reads, and the page scripts on the GameObject fields that hold them.
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    static readonly Type[] Roots =
    {
        typeof(cmessage_center), typeof(game_data), typeof(game_player), typeof(sys), typeof(InitTalkingData),
        typeof(ui_base), typeof(main_gui), typeof(UIManager), typeof(Loading), typeof(director),
        typeof(TrainValueManager), typeof(BackpackManager), typeof(save_file), typeof(FileManager), typeof(ShareManager),
        typeof(MaskManager), typeof(CharacterCameraCtrl), typeof(CameraManager), typeof(RoomCameraCtrl), typeof(SkyboxManager),
        typeof(PlayDirectorSwitchCamera), typeof(SceneObjectManager), typeof(GameTimeManager), typeof(schedule), typeof(ManagerCtrl),
        typeof(BehaviorManager), typeof(DressUpBehavior), typeof(TrainMainPage), typeof(PromptPage),
        typeof(NewbieGuideManager), typeof(RandomReward_gui), typeof(RandomRewardManager), typeof(GoodSuperRandom),
        typeof(ShopManager), typeof(GiftManagerPage), typeof(HoldingPageManager), typeof(MakeupPage),
        typeof(PhotoManager), typeof(photo_page), typeof(WishFood), typeof(CalendarManager),
        typeof(PropSynthesisManager), typeof(StartGame), typeof(body_mode_x), typeof(body_mode_yz),
        typeof(head_mode), typeof(face_mode), typeof(AuraRotate), typeof(Blinking), typeof(Floating),
        typeof(GameObjectRelated), typeof(ItemShowManager), typeof(Logcat), typeof(OnMouseCilick), typeof(tes),
        typeof(PlayTimeControl),
    };

    // Owner script, its GameObject field, the page script that the scene keeps on that object.
    static readonly (Type owner, string field, Type page)[] Pages =
    {
        (typeof(ui_base), "m_select_dialog_box", typeof(select_dialog_box)),
        (typeof(TrainMainPage), "m_gui", typeof(TrainMainGui)),
        (typeof(HoldingPageManager), "select_gui", typeof(HoldingSelect_gui)),
        (typeof(HoldingPageManager), "memories_gui", typeof(Memories_gui)),
        (typeof(HoldingPageManager), "album_gui", typeof(Album_gui)),
        (typeof(HoldingPageManager), "showroom_gui", typeof(Showroom_gui)),
        (typeof(HoldingPageManager), "gift_gui", typeof(Gift_gui)),
        (typeof(PhotoManager), "m_photoView", typeof(PhotoView)),
        (typeof(photo_page), "m_photo_gui", typeof(photo_gui)),
        (typeof(CalendarManager), "m_calendarPage", typeof(CalendarPart)),
    };

    /// <summary>Builds the scene, runs its first frame and the loading step's calls.</summary>
    public static void Load()
    {
        foreach (Type type in Roots)
        {
            GameObject root = Host.AddRoot(type.Name);
            // The floating decoration rests off the centre, so its swing is seen.
            if (type == typeof(Floating))
                root.transform.localPosition = new Vector3(40, 20, 0);
            Component script = root.AddComponent(type);
            foreach (var page in Pages)
                if (page.owner == type)
                    ((GameObject)type.GetField(page.field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script)).AddComponent(page.page);
            // The main page's date labels and level bar are parts of the screen, shown from the start, not pages.
            if (script is TrainMainPage main)
                foreach (GameObject part in new[] { main.m_guiDay, main.m_guiMonth, main.m_feel })
                    part.SetActive(true);
        }
        Host.Frame();
        ManagerCtrl._instance.GameOrder();
        BehaviorManager._instance.StartBehavior();
        BehaviorManager._instance.StartUpdateBehavior();
    }

    /// <summary>The scene's component of the script named, or null.</summary>
    public static Component Find(string script)
    {
        Type type = typeof(ManagerCtrl).Assembly.GetType(script) ?? typeof(Host).Assembly.GetType(script);
        return type == null || !typeof(Component).IsAssignableFrom(type) ? null : Host.FindInScene(type);
    }
}
