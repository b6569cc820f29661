/*
 * Drives the makeup page of a running game through GameTest's helpers. Each test builds a save,
 * clicks through MakeupPage, ShopManager, ShareManager or save_file, and then checks three things:
 * the stored sz_15 to sz_18 values, the items girl01 wears and the face slider values.
 * StartWithLook and Import hold the shared steps. A share code read from the share panel goes back
 * in through Import. Hand-built codes are gzipped JSON, then '#', then the JSON's MD5.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MakeupTests : GameTest
{

    static Component Find(string script) => Scene.Find(script);

    /// <summary>
    /// Looked up each time it is read, so after a later Start the property reaches the new save's
    /// girl01 rather than an earlier one.
    /// </summary>
    static unit Girl => director._instance.get_unit("girl01").GetComponent<unit>();

    static edit_face Face => director._instance.get_unit("girl01").GetComponent<edit_face>();

    static string Prompt => sys._instance.transform.Find("prompt").GetComponent<UILabel>().text;

    /// <summary>
    /// Reads sz_15, sz_16, sz_17 and sz_18 in that order. In these tests each value starts with its
    /// slot number, as 150003 does in slot 15.
    /// </summary>
    static int[] Makeup => new[] { 15, 16, 17, 18 }.Select(t => game_player._instance.get_value_int("sz_" + t)).ToArray();

    /// <summary>A new save with a made-up look: the four items and slider 3, and the makeup view open.</summary>
    static void StartWithLook()
    {
        // Seeds the four slots with 150003, 160003, 170002 and 180003. These are the values the
        // later asserts expect back after sharing, saving or a refused import.
        Start("NewTrainGameInitValue", 4, "value_sz_15", 150003, "value_sz_16", 160003, "value_sz_17", 170002, "value_sz_18", 180003);
        Wait(1);
        main_gui._instance.OpenStartGameVive();
        Click(MakeupPage._instance, "bt_cosmetic");
        ((editRoles_gui)Find("editRoles_gui")).setEditValue("3 0.5");
    }

    static void Import(string code)
    {
        // Opens the import panel, writes the code straight into its input label instead of typing,
        // then confirms with bt_ok.
        Click(MakeupPage._instance, "import", "folderEvent");
        ShareManager._instance.transform.Find("import/input").GetComponent<UILabel>().text = code;
        Click(ShareManager._instance, "bt_ok");
    }

    [Fact]
    public void ALipGlossFromTheStripIsPutOn()
    {
        Start("NewTrainGameInitValue", 4);
        Wait(1);
        main_gui._instance.OpenStartGameVive();
        Click(MakeupPage._instance, "bt_makeup");
        ButtonExhibit strip = ShopManager._instance.m_bottomExhibit;
        // The strip's select handler gets a GameObject whose name is the category: here 15, the
        // slot that 150002 falls in.
        Host.Send(strip.gameObject, "select", new GameObject("15"));
        Host.Send(strip.transform.Find("root").Cast<Transform>().Single(t => t.name == "150002").gameObject, "OnClick", null);
        Click(ShopManager._instance.m_buyDialog, "bt_ok");
        Wait(0.1f);
        Assert.Equal("lip02", Girl.m_lip_gloss);
        Assert.Equal(150002, game_player._instance.get_value_int("sz_15"));
        Assert.True(MakeupPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void ASharedCodeRestoresTheLookOnAnotherSave()
    {
        StartWithLook();
        Click(MakeupPage._instance, "bt_share");
        string code = ShareManager._instance.transform.Find("share/code").GetComponent<UILabel>().text;

        Start("NewTrainGameInitValue", 4);
        Wait(1);
        Import(code);
        Assert.Equal(new[] { 150003, 160003, 170002, 180003 }, Makeup);
        Assert.Equal(new[] { "lip03", "brow03", "shadow02" }, new[] { Girl.m_lip_gloss, Girl.m_eye_brow, Girl.m_eye_shadow });
        Assert.Equal(0.5f, Face.m_dicEditValue[3]);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("editRoles3"));
        // In the cases these tests assert, the used-item index is the id's last digit minus one.
        // 150003 gives 2 here, and after a reset 150002 gives 1 and 170001 gives 0.
        Assert.Equal(2, ShopManager._instance.getUsedItemIndex(15));
        Assert.Equal("Makeup imported", Prompt);
        Assert.False(ShareManager._instance.transform.Find("import").gameObject.activeSelf);
    }

    [Fact]
    public void ACodeWithFewerSlidersSetsThoseItHasAndKeepsTheRest()
    {
        StartWithLook();
        // Only Face00 and Face01 are given, so Face01 sets slider 1 to 0.25 while slider 3 keeps
        // StartWithLook's 0.5. The keys fill sz_15 to sz_18 in the order LipGloss, EyeBrow,
        // EyeShadow, meitong.
        string json = "{\"LipGloss\":150002,\"EyeBrow\":160001,\"EyeShadow\":170001,\"meitong\":180001,\"Face00\":0.0,\"Face01\":0.25}";
        Import(sys.Gzip_data(json + "#" + lr_tool.MD5Encrypt(json)));
        Assert.Equal("Makeup imported", Prompt);
        Assert.Equal(new[] { 150002, 160001, 170001, 180001 }, Makeup);
        Assert.Equal(0.25f, Face.m_dicEditValue[1]);
        Assert.Equal(0.5f, Face.m_dicEditValue[3]);
    }

    [Theory]
    [InlineData("short")]
    [InlineData("no hash")]
    [InlineData("wrong hash")]
    [InlineData("unknown item")]
    public void ABadCodeIsRefusedAndChangesNothing(string kind)
    {
        StartWithLook();
        string json = "{\"LipGloss\":159999,\"EyeBrow\":160001,\"EyeShadow\":170001,\"meitong\":180001}";
        // Four bad codes: a short literal, JSON gzipped with no '#' part, JSON altered after its
        // hash was taken, and JSON with a correct hash whose LipGloss 159999 is not an item. Each
        // must be refused, leaving everything as StartWithLook set it.
        string code = kind == "short" ? "H4sIAAAAAAAAA03O" :
            kind == "no hash" ? sys.Gzip_data(json) :
            kind == "wrong hash" ? sys.Gzip_data(json.Replace("159999", "150001") + "#" + lr_tool.MD5Encrypt(json)) :
            sys.Gzip_data(json + "#" + lr_tool.MD5Encrypt(json));
        Import(code);
        Assert.Equal("This code is not valid", Prompt);
        Assert.Equal(new[] { 150003, 160003, 170002, 180003 }, Makeup);
        // StartWithLook leaves m_lip_gloss null, so it still being null shows the refused code put
        // nothing on the girl.
        Assert.Null(Girl.m_lip_gloss);
        Assert.Equal(0.5f, Face.m_dicEditValue[3]);
        Assert.True(ShareManager._instance.transform.Find("import").gameObject.activeSelf);
    }

    [Fact]
    public void NewFromTheMainPageResetsTheLookOrOpensTheSaveDialog()
    {
        StartWithLook();
        Click(TrainMainPage._instance, "new", "folderEvent");
        Click(select_dialog_box._instance, "button1");
        Assert.Equal(new[] { 150002, 160002, 170001, 180001 }, Makeup);
        Assert.Equal(new[] { "lip02", "brow02", "shadow01" }, new[] { Girl.m_lip_gloss, Girl.m_eye_brow, Girl.m_eye_shadow });
        Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { 15, 16, 17, 18 }.Select(ShopManager._instance.getUsedItemIndex));
        Assert.All(Face.m_dicEditValue.Values, v => Assert.Equal(0f, v));
        // The default of 1 means this passes only if 0 was really stored under editRoles3, not if
        // the key is missing.
        Assert.Equal(0f, PlayerPrefs.GetFloat("editRoles3", 1f));

        Click(TrainMainPage._instance, "new", "folderEvent");
        Click(select_dialog_box._instance, "button0");
        Assert.True(save_file._instance.transform.Find("dialog").gameObject.activeSelf);
        Assert.False(TrainMainPage._instance.m_gui.activeSelf);
    }

    [Fact]
    public void ASavedLookIsListedAndComesBack()
    {
        StartWithLook();
        // Guid format "N" gives 32 hex digits, so each run saves under a name no earlier run used.
        string name = "look" + Guid.NewGuid().ToString("N");
        Click(MakeupPage._instance, "save", "folderEvent");
        save_file._instance.transform.Find("dialog/name").GetComponent<UILabel>().text = name;
        Click(save_file._instance, "bt_ok");
        Assert.True(MakeupPage._instance.m_gui.activeSelf);
        MakeupPage._instance.initMakeup();

        Click(MakeupPage._instance, "list", "folderEvent");
        file_folder folder = FileManager._instance.m_folder;
        GameObject cell = folder.transform.Find("root").Cast<Transform>().Single(t => t.name == name).gameObject;
        Host.Send(folder.gameObject, "click", cell);
        // Deleted before the asserts, so a failing assert does not leave the saved file in the
        // makeup folder.
        File.Delete(Path.Combine(FileManager._instance.getFolder(eFileType.MAKEUP), name));
        Assert.Equal(new[] { 150003, 160003, 170002, 180003 }, Makeup);
        Assert.Equal(0.5f, Face.m_dicEditValue[3]);
        Assert.False(folder.gameObject.activeSelf);
        Assert.True(MakeupPage._instance.m_gui.activeSelf);
    }

    [Theory]
    [InlineData("", "不能留空和有空格")]
    [InlineData("Enter a name", "没有写名字")]
    [InlineData("Anna Lee", "不合规")]
    public void ABadNameIsRefused(string text, string prompt)
    {
        Start();
        main_gui._instance.OpenStartGameVive();
        MakeupPage._instance.m_key_name.GetComponent<UILabel>().text = text;
        Click(MakeupPage._instance, "bt_name", "input_key");
        Assert.Equal(prompt, Prompt);
        Assert.False(PlayerPrefs.HasKey("player_name"));
        Assert.True(MakeupPage._instance.name_gui.activeSelf);
    }

    [Fact]
    public void AGoodNameStartsTheNewGame()
    {
        Start();
        main_gui._instance.OpenStartGameVive();
        Assert.Equal("Enter a name", MakeupPage._instance.m_key_name.GetComponent<UILabel>().text);
        MakeupPage._instance.m_key_name.GetComponent<UILabel>().text = "Anna";
        Click(MakeupPage._instance, "bt_name", "input_key");
        Wait(1.5f);
        Assert.Equal("Anna", PlayerPrefs.GetString("player_name"));
        Assert.Equal(1, PlayerPrefs.GetInt("NewTrainGameInitValue"));
        Assert.False(MakeupPage._instance.name_gui.activeSelf);
        Assert.True(ManagerCtrl.IsGameNormalRuntime);
        Assert.True(TrainMainPage._instance.m_gui.activeSelf);
    }
}
