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

    // The cameras the scene holds, off while the photo camera shows the room: the room cameras under CameraManager that
    // RoomCameraCtrl's picker names ("main_cam" first, the fallback), and the director's under PlayDirectorSwitchCamera.
    static readonly string[] RoomCameras = { "main_cam", "room_cam01", "room_cam02" };
    static readonly string[] SceneCameras = { "scene_cam01", "scene_cam02" };

    /// <summary>Builds the scene, runs its first frame and the loading step's calls.</summary>
    public static void Load()
    {
        foreach (Type type in Roots)
        {
            GameObject root = Host.AddRoot(type.Name);
            // The floating decoration rests off the centre, so its swing is seen.
            if (type == typeof(Floating))
                root.transform.localPosition = new Vector3(40, 20, 0);
            foreach (string name in type == typeof(CameraManager) ? RoomCameras : type == typeof(PlayDirectorSwitchCamera) ? SceneCameras : new string[0])
            {
                GameObject cam = new GameObject(name);
                cam.SetActive(false);
                cam.transform.SetParent(root.transform);
            }
            // The room's objects that SceneObjectManager shows: one for each type-30 item, named by its id.
            if (type == typeof(SceneObjectManager))
                foreach (int id in game_data._instance.get_itemList(30))
                    new GameObject(id.ToString()).transform.SetParent(root.transform);
            Component script = root.AddComponent(type);
            foreach (var page in Pages)
                if (page.owner == type)
                    ((GameObject)type.GetField(page.field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script)).AddComponent(page.page);
            Wire(script);
        }
        Host.Frame();
        ManagerCtrl._instance.GameOrder();
        BehaviorManager._instance.StartBehavior();
        BehaviorManager._instance.StartUpdateBehavior();
    }

    /// <summary>What the scene holds beyond the placeholder rule, which starts GameObject fields hidden: the main page's
    /// date labels and level bar and the shop's item grid are parts of their screens, shown; the photo camera is the
    /// character camera's moving object; the director's player is the girl; the sky's root and the pose gallery's grid
    /// and tabs are shown; a pose pad shows its point, and the face pad holds the eight expression faces beside its
    /// point.</summary>
    static void Wire(Component script)
    {
        if (script is TrainMainPage main)
            foreach (GameObject part in new[] { main.m_guiDay, main.m_guiMonth, main.m_feel })
                part.SetActive(true);
        if (script is ShopManager shop)
            shop.m_shop.m_root.SetActive(true);
        // The collections' grids and their progress bars are parts of their pages, shown.
        if (script is HoldingPageManager holding)
            foreach (Component grid in new Component[] { holding.album_gui.GetComponent<Album_gui>(), holding.showroom_gui.GetComponent<Showroom_gui>(), holding.gift_gui.GetComponent<Gift_gui>() })
                foreach (string part in new[] { "m_root", "m_schedule", "m_scheduleNum" })
                    ((GameObject)grid.GetType().GetField(part).GetValue(grid)).SetActive(true);
        if (script is CharacterCameraCtrl cam)
            cam.m_cam = cam.m_PhotoCamera.gameObject;
        if (script is PlayDirectorSwitchCamera switcher)
            switcher.m_player = director._instance.get_unit("girl01");
        if (script is SkyboxManager sky)
            sky.m_root.SetActive(true);
        if (script is photo_page page)
        {
            page.m_photo_gui.GetComponent<photo_gui>().m_root.SetActive(true);
            page.m_photo_gui.GetComponent<photo_gui>().m_boothRoot.SetActive(true);
        }
        if (script is body_mode_x || script is body_mode_yz || script is head_mode || script is face_mode)
            ((GameObject)script.GetType().GetField("m_point").GetValue(script)).SetActive(true);
        // The reward boxes sit under RandomRewardManager, which moves them with the main GUI; their roots and the gift
        // list's grid are shown.
        if (script is RandomRewardManager rewards)
        {
            RandomReward_gui._instance.transform.SetParent(rewards.transform);
            rewards.m_RandomReward = RandomReward_gui._instance.gameObject;
        }
        if (script is RandomReward_gui boxes)
        {
            foreach (GameObject root in new[] { boxes.DiaRoot, boxes.GoodRoot, boxes.GoodSuperRoot })
                root.SetActive(true);
            // The box prefab's red and green frames are its buttons.
            RandomReward box = boxes.m_boothRes.AddComponent<RandomReward>();
            box.m_Addgood.name = "AddGood";
            box.m_Adddia.name = "AddDia";
            // Its coins drop and fly: the affection coin to the level bar, the diamond coin to the diamond count.
            Coin(box.m_good, TrainMainPage._instance.m_feel.transform, false);
            Coin(box.m_dia, TrainMainPage._instance.m_dia.transform, true);
        }
        if (script is GiftManagerPage gifts)
            gifts.m_GiftsGUI.m_root.SetActive(true);
        if (script is GoodSuperRandom chest)
            Coin(chest.m_good, TrainMainPage._instance.m_feel.transform, false);
        if (script is face_mode pad)
            for (int i = 0; i < 8; i++)
            {
                GameObject face = new GameObject("face" + i);
                face.transform.SetParent(pad.m_point.transform.parent);
                pad.m_faces.Add(face);
            }
        // The select dialog's object is shown, so its Awake sets _instance (the dialog is its child); the name field is
        // in the name entry and holds its placeholder text.
        if (script is ui_base ui)
            ui.m_select_dialog_box.SetActive(true);
        if (script is MakeupPage makeup)
        {
            makeup.m_key_name.transform.SetParent(makeup.name_gui.transform);
            makeup.m_key_name.SetActive(true);
            makeup.m_key_name.GetComponent<UILabel>().text = game_data._instance.get_t_language("button1_code03");
        }
        // The wish page holds its tips; the calendar's day grid is six weeks of seven cells, each with its date label and
        // a hidden today mark.
        if (script is WishFood wish)
            wish.m_Date.SetParent(wish.m_WishFoodPage.transform);
        if (script is CalendarManager calendar)
            for (int i = 0; i < 42; i++)
            {
                GameObject cell = new GameObject("day" + i), date = new GameObject("date"), mark = new GameObject("taday");
                cell.transform.SetParent(calendar.m_calendarPage.GetComponent<CalendarPart>().m_dyasObj);
                date.transform.SetParent(cell.transform);
                mark.transform.SetParent(cell.transform);
                mark.SetActive(false);
            }
    }

    /// <summary>A reward coin: it drops, then flies to the target, where the main page refreshes the diamonds or the level.</summary>
    static void Coin(GameObject coin, Transform target, bool isdia)
    {
        coin.AddComponent<ItemDrop>();
        FlyToTheTarget fly = coin.AddComponent<FlyToTheTarget>();
        fly.enabled = false;
        fly.pointB = target;
        fly.isdia = isdia;
    }

    /// <summary>The scene's component of the script named, or null.</summary>
    public static Component Find(string script)
    {
        Type type = typeof(ManagerCtrl).Assembly.GetType(script) ?? typeof(Host).Assembly.GetType(script);
        return type == null || !typeof(Component).IsAssignableFrom(type) ? null : Host.FindInScene(type);
    }
}
