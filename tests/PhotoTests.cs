/*
 * Covers photo taking, room and scene cameras, the screen mask, the pose and face pads, and the
 * pose gallery. Most tests send UI messages and wait for the scene to react. The local Click sends
 * a message, click by default, to the script's object with the named child as its argument. Some
 * tests build pose_value and control_data directly or post s_message objects to cmessage_center.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhotoTests : GameTest
{
    /// <summary>
    /// Transform.Find returns null for a missing child, so a wrong name ends in a
    /// NullReferenceException before any message is sent.
    /// </summary>
    static void Click(Component script, string name, string method = "click") =>
        Host.Send(script.gameObject, method, script.transform.Find(name).gameObject);

    [Fact]
    public void PhotoIsTakenAtTheScreensAspectAndSavedAsPng()
    {
        Start();
        Wait(1);
        // Set one second back so that a file time kept to whole seconds still counts as written
        // after this point.
        DateTime before = DateTime.Now.AddSeconds(-1);
        Click(TrainMainPage._instance, "bt_hideAndShow");
        Assert.True(PhotoManager._instance.m_gui.activeSelf);
        Click(PhotoManager._instance, "bt_cam");
        Wait(1);
        PhotoView view = PhotoManager._instance.m_photoView.GetComponent<PhotoView>();
        Texture2D photo = (Texture2D)view.m_tex.mainTexture;
        // 2048 * 1280 / 720 is 3640 in integer arithmetic, so a 1280 by 720 aspect gives a 3640 by
        // 2048 photo.
        Assert.Equal((2048 * 1280 / 720, 2048), (photo.width, photo.height));
        Click(view, "bt_seve");
        // Single fails unless exactly one Girl_*.png in the folder was written since before.
        string file = Directory.GetFiles("/sdcard/DCIM/Girl", "Girl_*.png").Single(f => File.GetLastWriteTime(f) >= before);
        Texture2D saved = new Texture2D(0, 0);
        Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
        // Deleted before the size asserts, so a mismatch still removes the file.
        File.Delete(file);
        Assert.Equal((photo.width, photo.height), (saved.width, saved.height));
        Assert.Equal("Photo saved", sys._instance.transform.Find("prompt").GetComponent<UILabel>().text);
        Wait(1);
        Click(TrainMainPage._instance, "bt_hideAndShow");
        Wait(1);
        Assert.False(PhotoManager._instance.m_gui.activeSelf);
        Assert.Equal(Vector3.one, TrainMainPage._instance.m_gui.transform.localScale);
    }

    [Fact]
    public void PickerSwitchesRoomCamerasAndTheDirectorPlacesTheGirl()
    {
        Start();
        Click(RoomCameraCtrl._instance, "room_cam01", "OnClick");
        Wait(1.5f);
        Transform cams = Host.FindInScene<CameraManager>().transform;
        Assert.Equal(new[] { "room_cam01" }, cams.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
        Assert.False(CharacterCameraCtrl._instance.m_PhotoCamera.gameObject.activeSelf);
        Click(RoomCameraCtrl._instance, "main_cam", "OnClick");
        Wait(3);
        Assert.True(CharacterCameraCtrl._instance.m_PhotoCamera.gameObject.activeSelf);
        Assert.False(MaskManager._instance.m_gui.activeSelf);

        unit girl = director._instance.get_unit("girl01").GetComponent<unit>();
        s_message scene = new s_message();
        scene.m_type = "Switching_Scene_Camera";
        scene.m_string.Add("scene_cam01");
        s_message message = new s_message();
        message.m_type = "Switching_Player_Camera";
        message.m_string.AddRange(new[] { "scene_cam01", "1,0,2", "0,90,0" });
        // The scene camera message is queued before the player one. The player message names the
        // same scene_cam01, with a position of 1,0,2 and Euler angles of 0,90,0.
        cmessage_center._instance.add_message(scene);
        cmessage_center._instance.add_message(message);
        Wait(1);
        Assert.Equal("scene_cam01", CharacterCameraCtrl._instance.m_PhotoCamera.transform.parent.name);
        Assert.True(CharacterCameraCtrl._instance.m_PhotoCamera.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(1, 0, 2), girl.m_target_pos);
        // Precision 3 compares after rounding to three decimals, which allows for float error in
        // eulerAngles.
        Assert.Equal(90f, girl.m_target_angle.eulerAngles.y, 3);
        Assert.Equal("scene_cam01", girl.transform.parent.name);
    }

    [Fact]
    public void ThePickersCallingButtonShowsAgainWhenItClosesOrPicksARoom()
    {
        Start();
        GameObject button = new GameObject("bt_room");
        RoomCameraCtrl._instance.OpenGUI(button);
        Assert.False(button.activeSelf);
        Click(RoomCameraCtrl._instance, "close", "OnClick");
        Assert.True(button.activeSelf);
        RoomCameraCtrl._instance.OpenGUI(button);
        Click(RoomCameraCtrl._instance, "room_cam01", "OnClick");
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void AMaskAlreadyCoveringRunsTheNextFadeInsCallback()
    {
        Start();
        MaskManager mask = MaskManager._instance;
        mask.maskIn();
        Wait(1.5f);
        // The mask already covers after the first fade, so the second maskIn is expected to run
        // its maskOut callback and hide the mask GUI.
        mask.maskIn(new EventDelegate { target = mask, methodName = "maskOut" });
        Wait(1.5f);
        Assert.False(mask.m_gui.activeSelf);
    }

    [Fact]
    public void PosePadPlaysItsTrackAndHoldsTheLastSample()
    {
        string track = Path.GetTempFileName(), back = Path.GetTempFileName();
        // Line i reads like "3 -3 0.5", giving 20 samples from (1,-1,0.5) to (20,-20,0.5).
        File.WriteAllText(track, string.Concat(Enumerable.Range(1, 20).Select(i => i + " " + -i + " 0.5\n")));
        Start();
        body_mode_x pad = Host.FindInScene<body_mode_x>();
        pad.loadData(track);
        pad.actReset(true);
        Wait(0.2f);
        Vector3 at = pad.m_point.transform.localPosition;
        // After 0.2 seconds the point must be partway through the track and on the x, -x, 0.5
        // line. After a further second it must hold the last sample.
        Assert.InRange(at.x, 5, 15);
        Assert.Equal(new Vector3(at.x, -at.x, 0.5f), at);
        Wait(1);
        Assert.Equal(new Vector3(20, -20, 0.5f), pad.m_point.transform.localPosition);
        control_data data = new control_data();
        data.load(track);
        // Asking for sample 99, past the 20 written, returns the last one.
        Assert.Equal(new Vector3(20, -20, 0.5f), data.get_value(99));
        pad.writeData(back);
        // writeData must give back exactly the text that was loaded.
        Assert.Equal(File.ReadAllText(track), File.ReadAllText(back));
        pad.initActData();
        pad.actReset(true);
        Wait(0.2f);
        Assert.Equal(Vector3.zero, pad.m_point.transform.localPosition);
    }

    [Fact]
    public void APoseSliderResetsToZeroWhateverTheSignOfItsUpperLimit()
    {
        pose_value pose = new pose_value { m_range_name = "xy" };
        pose.m_range.Add(new Vector3(-10, 20, 0));
        pose.m_range.Add(new Vector3(-20, -5, 0));
        // Both values of the second range are negative, unlike those of the first; reset must
        // still leave m_add.x and m_add.y at 0.
        pose.reset();
        Assert.Equal((0f, 0f), (pose.m_add.x, pose.m_add.y));
    }

    [Fact]
    public void FacePadPicksTheNearestFace()
    {
        Start();
        face_mode pad = Host.FindInScene<face_mode>();
        Assert.Same(director._instance.get_unit("girl01").GetComponent<face>(), pad.m_face);
        Wait(0.1f);
        // Placing the point at half of face 2's position should enlarge face 2 to 1.2 and set
        // expression 2 at weight 0.5.
        pad.m_point.transform.localPosition = pad.m_faces[2].transform.localPosition * 0.5f;
        Wait(0.1f);
        Assert.Equal(new[] { 1f, 1f, 1.2f, 1f, 1f, 1f, 1f, 1f }, pad.m_faces.Select(f => f.transform.localScale.x));
        Assert.Equal(2, pad.m_face.m_expression);
        Assert.Equal(0.5f, pad.m_face.m_expression_weight, 3);
    }

    [Fact]
    public void GalleryListsPosesByTypeAndClosesOnUse()
    {
        Start();
        Click(photo_page._instance, "bt_begin");
        Wait(1);
        photo_gui gallery = photo_page._instance.m_photo_gui.GetComponent<photo_gui>();
        Assert.Equal(new[] { "600001", "600002", "600003" }, gallery.m_root.transform.Cast<Transform>().Select(c => c.name));
        Click(gallery, "61", "select");
        Wait(0.1f);
        Assert.Equal(new[] { "610001", "610002" }, gallery.m_root.transform.Cast<Transform>().Select(c => c.name));
        // Using a pose item is expected to close the gallery while the photo page stays open.
        sys._instance.use_item(game_data._instance.get_t_item(600002), false);
        Wait(0.1f);
        Assert.False(gallery.gameObject.activeSelf);
        Assert.True(photo_page._instance.m_gui.activeSelf);
    }
}
