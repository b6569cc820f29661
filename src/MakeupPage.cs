/*
 * Drives the makeup screen of the character "girl01". Its buttons open the face editor, the makeup
 * shop, and the save, share and import panels. Its makeup code turns the worn lip gloss, eyebrow,
 * eye shadow and "meitong" item ids, plus every face slider, into a checked string and back.
 * getMakeupData reads the ids from game_player keys sz_15 to sz_18, adds the sliders as FaceNN
 * entries, appends an MD5 of the JSON after '#' and passes the result through sys.Gzip_data;
 * loadMakeupData decodes with sys.Dec_date, checks the hash and the items, then applies them.
 * initMakeup resets the same state to fixed defaults.
 */
using LitJson;
using UnityEngine;

public class MakeupPage : MonoBehaviour, IMessage
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static MakeupPage _instance = null;

    public GameObject m_gui;
    public editRoles_gui m_editRoles;
    public GameObject name_gui;
    public GameObject m_key_name;


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Registration lets IMessage.message receive the "End_Makeup" message that the close
        // dialog's yes choice posts.
        cmessage_center._instance.add_handle(this);
    }

    /// <summary>
    /// A destroy clears _instance only when this object is the registered one.
    /// </summary>
    void OnDestroy()
    {
        if (_instance == this)
        {
            Destroy(gameObject);
            _instance = null;
        }

        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// Picks an action by the clicked object's name. Whatever the name, even one that matches no
    /// branch, a "Click_Any_Button" message is posted at the end.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.name == "bt_name")
        {
        }
        else if (obj.name == "bt_close")
        {
            // The close button asks for confirmation through a "show_select_dialog" message.
            // m_string holds the localized texts in the order the dialog reads them, and m_object
            // holds the yes and no messages. Only the yes message has a type, "End_Makeup", which
            // IMessage.message turns into hiding m_gui.
            var mess = new s_message();
            mess.m_type = "show_select_dialog";
            string tStr = game_data._instance.get_t_language("label_random_tips43"); //提示
            mess.m_string.Add(tStr);
            tStr = game_data._instance.get_t_language("remind_06"); //确认要退出
            mess.m_string.Add(tStr);
            tStr = game_data._instance.get_t_language("label_random_tips43"); //提示
            mess.m_string.Add(tStr);

            var yesMessage = new s_message();
            yesMessage.m_type = "End_Makeup";
            mess.m_object.Add(yesMessage);

            var noMessage = new s_message();
            mess.m_object.Add(noMessage);

            tStr = game_data._instance.get_t_language("button_cancel05"); //否
            mess.m_string.Add(tStr);

            cmessage_center._instance.add_message(mess);
        }
        else if (obj.name == "bt_cosmetic")
        {
            // Both editing panels receive m_gui, and the camera moves to its makeup position.
            m_editRoles.openEditRoles(m_gui);
            CharacterCameraCtrl._instance.MoveCamForMakeup();
        }
        else if (obj.name == "bt_makeup")
        {
            ShopManager._instance.openMakeupGUI(m_gui);
            CharacterCameraCtrl._instance.MoveCamForMakeup();
        }
        else if (obj.name == "bt_save")
        {
            FileManager._instance.m_save.openMakeupDialog(m_gui);
        }
        else if (obj.name == "bt_share")
        {
            ShareManager._instance.openSharePanel(eFileType.MAKEUP, m_gui);
        }
        else if (obj.name == "bt_FBAD")
        {
            ShopManager._instance.Primaryclothing(gameObject);
        }
        else if (obj.name == "bt_Attention")
        {
            Application.OpenURL(game_data._instance.m_AttentionURL);
        }

        var mes = new s_message();
        mes.m_type = "Click_Any_Button";
        cmessage_center._instance.add_message(mes);
    }

    /// <summary>
    /// Resets girl01 to fixed makeup. Lip gloss 150002, eyebrow 160002, eye shadow 170001 and
    /// meitong 180001 are applied, stored under sz_15 to sz_18, and marked as used in ShopManager
    /// for types 15 to 18 with indices 1, 1, 0 and 0. Every face slider is then zeroed both in
    /// edit_face and in PlayerPrefs "editRoles"+i before update_face redraws. folderEvent passes
    /// this method as a delegate to the "new" dialog.
    /// </summary>
    public void initMakeup()
    {
        var pLocalPlayer = director._instance.get_unit("girl01");

        s_t_item tShopItem = game_data._instance.get_t_item(150002);
        pLocalPlayer.GetComponent<unit>().setLipGloss(tShopItem.res);
        game_player._instance.set_value_int("sz_15", 150002);
        ShopManager._instance.setUsedItemIndex(15, 1);

        tShopItem = game_data._instance.get_t_item(160002);
        pLocalPlayer.GetComponent<unit>().setEyeBrow(tShopItem.res);
        game_player._instance.set_value_int("sz_16", 160002);
        ShopManager._instance.setUsedItemIndex(16, 1);

        tShopItem = game_data._instance.get_t_item(170001);
        pLocalPlayer.GetComponent<unit>().setEyeShadow(tShopItem.res);
        game_player._instance.set_value_int("sz_17", 170001);
        ShopManager._instance.setUsedItemIndex(17, 0);

        tShopItem = game_data._instance.get_t_item(180001);
        // The meitong item is worn through sys.use_item rather than a unit setter.
        sys._instance.use_item(tShopItem, false);
        game_player._instance.set_value_int("sz_18", 180001);
        ShopManager._instance.setUsedItemIndex(18, 0);

        var dicEditValue = pLocalPlayer.GetComponent<edit_face>().m_dicEditValue;
        for (int i = 0; i < dicEditValue.Count; ++i)
        {
            dicEditValue[i] = 0f;
            PlayerPrefs.SetFloat("editRoles" + i, 0f);
        }

        pLocalPlayer.GetComponent<edit_face>().update_face();
    }

    /// <summary>
    /// Applies a makeup code. At the first failed check it shows the "button_confirm1012" prompt
    /// and returns false: fewer than 20 characters, no '#' after decoding, a hash that does not
    /// match, or an item entry that fails hasImportItem. All checks run before anything changes, so
    /// a rejected code leaves the character as it was. When girl01 is not found it returns true
    /// without applying anything or prompting.
    /// </summary>
    public bool loadMakeupData(string data)
    {
        if (data.Length < 20)
        {
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
            return false;
        }

        // After decoding, the text is expected in the json#md5 shape that getMakeupData builds
        // before compressing.
        data = sys.Dec_date(data);
        var arr = data.Split('#');
        if (arr.Length < 2)
        {
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
            return false;
        }

        // The MD5 of the JSON part must equal the stored hash, so a code whose JSON changed
        // without its hash is refused.
        if (lr_tool.MD5Encrypt(arr[0]) != arr[1])
        {
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
            return false;
        }

        var jo = LitJson.JsonMapper.ToObject(arr[0]);
        if (!hasImportItem(jo, "LipGloss") || !hasImportItem(jo, "EyeBrow") ||
            !hasImportItem(jo, "EyeShadow") || !hasImportItem(jo, "meitong"))
        {
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
            return false;
        }

        var pLocalPlayer = director._instance.get_unit("girl01");
        if (pLocalPlayer != null)
        {
            int key = 0;
            s_t_item tShopItem = null;
            // Each item sets the look and stores its id under its sz_ key. It is marked used by
            // the item's own type and index from the item table, not by the fixed numbers
            // initMakeup uses.
            if (jo["LipGloss"] != null)
            {
                key = int.Parse(jo["LipGloss"].ToString());

                tShopItem = game_data._instance.get_t_item(key);
                pLocalPlayer.GetComponent<unit>().setLipGloss(tShopItem.res);
                game_player._instance.set_value_int("sz_15", key);
                ShopManager._instance.setUsedItemIndex(tShopItem.type, tShopItem.index);
            }

            if (jo["EyeBrow"] != null)
            {
                key = int.Parse(jo["EyeBrow"].ToString());

                tShopItem = game_data._instance.get_t_item(key);
                pLocalPlayer.GetComponent<unit>().setEyeBrow(tShopItem.res);
                game_player._instance.set_value_int("sz_16", key);
                ShopManager._instance.setUsedItemIndex(tShopItem.type, tShopItem.index);
            }

            if (jo["EyeShadow"] != null)
            {
                key = int.Parse(jo["EyeShadow"].ToString());

                tShopItem = game_data._instance.get_t_item(key);
                pLocalPlayer.GetComponent<unit>().setEyeShadow(tShopItem.res);
                game_player._instance.set_value_int("sz_17", key);
                ShopManager._instance.setUsedItemIndex(tShopItem.type, tShopItem.index);
            }

            if (jo["meitong"] != null)
            {
                key = int.Parse(jo["meitong"].ToString());

                tShopItem = game_data._instance.get_t_item(key);
                sys._instance.use_item(tShopItem, false);
                game_player._instance.set_value_int("sz_18", key);
                ShopManager._instance.setUsedItemIndex(tShopItem.type, tShopItem.index);
            }

            // A slider with no matching "FaceNN" key, as in a code made with fewer sliders, keeps
            // its value.
            var dicEditValue = pLocalPlayer.GetComponent<edit_face>().m_dicEditValue;
            // Keys are the slider index padded to two digits: index 3 reads "Face03", index 12
            // "Face12", and index 100 "Face100", since PadLeft never shortens.
            for (int i = 0; i < dicEditValue.Count; ++i)
            {
                string tKey = i.ToString();
                tKey = tKey.PadLeft(2, '0');
                if (jo.ContainsKey("Face" + tKey))
                {
                    dicEditValue[i] = float.Parse(jo["Face" + tKey].ToString());
                }
            }

            pLocalPlayer.GetComponent<edit_face>().update_face();

            // The "button_confirm1013" prompt reports that the code was applied.
            sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1013"));
        }

        return true;
    }

    /// <summary>
    /// Accepts a null entry, which loadMakeupData then skips. Otherwise the entry's text must parse
    /// as an int that names an existing item; for example "150002" passes only if game_data has
    /// item 150002.
    /// </summary>
    private bool hasImportItem(JsonData jo, string name)
    {
        if (jo[name] == null)
        {
            return true;
        }

        int key;
        if (!int.TryParse(jo[name].ToString(), out key))
        {
            return false;
        }

        return game_data._instance.get_t_item(key) != null;
    }

    /// <summary>
    /// Each of the four items falls back to 150001, 160001, 170001 or 180001 when game_player has
    /// no value for its key. Slider floats are cast to double because JsonData has no float
    /// constructor.
    /// </summary>
    public string getMakeupData()
    {
        var jo = new JsonData();

        if (game_player._instance.has_value("sz_15"))
        {
            jo["LipGloss"] = game_player._instance.get_value_int("sz_15");
        }
        else
        {
            jo["LipGloss"] = 150001;
        }

        if (game_player._instance.has_value("sz_16"))
        {
            jo["EyeBrow"] = game_player._instance.get_value_int("sz_16");
        }
        else
        {
            jo["EyeBrow"] = 160001;
        }

        if (game_player._instance.has_value("sz_17"))
        {
            jo["EyeShadow"] = game_player._instance.get_value_int("sz_17");
        }
        else
        {
            jo["EyeShadow"] = 170001;
        }

        if (game_player._instance.has_value("sz_18"))
        {
            jo["meitong"] = game_player._instance.get_value_int("sz_18");
        }
        else
        {
            jo["meitong"] = 180001;
        }

        var dicEditValue = director._instance.get_unit("girl01").GetComponent<edit_face>().m_dicEditValue;
        for (int i = 0; i < dicEditValue.Count; ++i)
        {
            string tKey = i.ToString();
            tKey = tKey.PadLeft(2, '0');
            jo["Face" + tKey] = (double)dicEditValue[i];
        }

        string json = jo.ToJson();
        Debug.Log(json);

        // The MD5 covers exactly this JSON text, and loadMakeupData recomputes it over the part
        // before '#'.
        string md5Value = lr_tool.MD5Encrypt(json);
        string data = sys.Gzip_data(json + "#" + md5Value);
        Debug.Log(data);
        return data;
    }

    /// <summary>
    /// Shows the "button_confirm1014" prompt; the text argument is not read.
    /// </summary>
    public void getClipboardText(string text)
    {
        Debug.Log("getClipboardText");
        sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1014"));
    }

    public void openEditRoles()
    {
        m_editRoles.openEditRoles(null);
    }

    /// <summary>
    /// Routes the folder menu by button name. "new" asks first: the dialog gets one delegate that
    /// opens the save dialog with m_gui and one that calls initMakeup, so the character is reset
    /// only through that choice. "save", "list", "import" and "share" open their panels for
    /// eFileType.MAKEUP.
    /// </summary>
    public void folderEvent(GameObject go)
    {
        if (go.name == "new")
        {
            var eventNO = new EventDelegate();
            eventNO.target = save_file._instance;
            eventNO.methodName = "openMakeupDialog";
            // parameters[0] can be filled only after methodName is set, because EventDelegate
            // builds its parameter list from the method it looks up.
            eventNO.parameters[0].value = m_gui;

            var eventYES = new EventDelegate();
            eventYES.target = this;
            eventYES.methodName = "initMakeup";

            string tWords1 = game_data._instance.get_t_language("button_know04");
            string tWords2 = game_data._instance.get_t_language("prompt_list2");
            string btnWords1 = game_data._instance.get_t_language("button_know02");
            string btnWords2 = game_data._instance.get_t_language("button_know03");

            select_dialog_box._instance.openSelectDialogBox(tWords1, tWords2, btnWords1, btnWords2, eventNO, eventYES);
        }
        else if (go.name == "save")
        {
            FileManager._instance.m_save.openMakeupDialog(m_gui);
        }
        else if (go.name == "list")
        {
            FileManager._instance.m_folder.openFileFolder(eFileType.MAKEUP, m_gui);
        }
        else if (go.name == "import")
        {
            ShareManager._instance.openImportPanel(eFileType.MAKEUP, m_gui);
        }
        else if (go.name == "share")
        {
            ShareManager._instance.openSharePanel(eFileType.MAKEUP, m_gui);
        }
    }

    void input_key()
    {
        // Text equal to the localized "button1_code03" placeholder counts as no name entered.
        string userStr = m_key_name.GetComponent<UILabel>().text;
        if (userStr == game_data._instance.get_t_language("button1_code03"))
        {
            sys._instance.prompt_dialog_box("没有写名字");
            Debug.Log("没有写名字");
            return;
        }

        // ^\w+$ needs at least one word character (letters, digits, underscore) and nothing else,
        // so "Ann_2" is accepted and "Ann 2" refused. An accepted name seeds game_player, hides
        // name_gui and starts the game.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^\w+$");
        if (userStr != string.Empty)
        {
            if (regex.IsMatch(userStr))
            {
                Debug.Log("Ok");
                game_player._instance.NewGameInitValue(userStr);
                name_gui.SetActive(false);
                ManagerCtrl._instance.StartGame();
                Debug.Log("正式开始游戏");
            }
            else
            {
                Debug.Log("no");
                sys._instance.prompt_dialog_box("不合规");
            }
        }
        else
        {
            sys._instance.prompt_dialog_box("不能留空和有空格");
        }
    }

    void IMessage.message(s_message message)
    {
        if (message.m_type == "Show_ui_MakeupGui")
        {
            main_gui._instance.OpenStartGameVive();
        }
        else if (message.m_type == "End_Makeup")
        {
            m_gui.SetActive(false);
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }
}
