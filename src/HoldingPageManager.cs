/*
 * Acts as the single switchboard for the holding screens and keeps a static reference to the first
 * instance. OpenHoldingPupup hides every panel and then shows one, remembering it in now_Open_gui.
 * click handles the close buttons and item tiles: it looks a tile's id up as an item, or else as a
 * compose entry, and passes it to openDialog. openDialog reuses buy_gui as a detail box and hides
 * the current panel until "closeBuyBox" brings it back. select maps menu button names to panels
 * and stores the result in TrainMainPage.
 */
using UnityEngine;
using Data;

public class HoldingPageManager : MonoBehaviour
{

    public GameObject select_gui;
    public GameObject memories_gui;
    public GameObject album_gui;
    public GameObject showroom_gui;
    public GameObject gift_gui;
    /// <summary>
    /// Detail dialog reused for both items and compose entries. CloseAllGui does not hide it.
    /// </summary>
    public GameObject buy_gui;

    public AlbumShaer m_albumShaer;

    private GameObject current_gui;  //呼叫者
    /// <summary>
    /// Panel that is hidden while buy_gui is open and shown again when "closeBuyBox" is clicked.
    /// </summary>
    private GameObject now_Open_gui;   //目前界面

    public static HoldingPageManager _instance;

    /// <summary>
    /// A later instance destroys only this component, not its GameObject, and leaves _instance
    /// unchanged.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;
    }

    /// <summary>
    /// 打开HoldingBaby界面
    /// </summary>
    public GameObject OpenHoldingPupup(HoldingPopup PopupType, GameObject currentGui = null)
    {
        // The caller is remembered and deactivated before the target panel is shown.
        if (currentGui != null)
        {
            current_gui = currentGui;
            current_gui.SetActive(false);
        }

        switch (PopupType)
        {
            case HoldingPopup.select:
                CloseAllGui();
                select_gui.SetActive(true);
                now_Open_gui = select_gui;

                break;

            case HoldingPopup.memories:
                CloseAllGui();
                memories_gui.SetActive(true);
                now_Open_gui = memories_gui;
                break;

            case HoldingPopup.album:
                CloseAllGui();
                album_gui.SetActive(true);
                now_Open_gui = album_gui;
                break;

            case HoldingPopup.showroom:
                CloseAllGui();
                showroom_gui.SetActive(true);
                now_Open_gui = showroom_gui;
                break;

            case HoldingPopup.gift:
                CloseAllGui();
                gift_gui.SetActive(true);
                now_Open_gui = gift_gui;
                break;

            // An unlisted popup type leaves every panel as it is and keeps now_Open_gui unchanged.
            default:
                break;
        }

        // Always returns select_gui, whatever panel was opened; select stores this in
        // TrainMainPage.m_OpenGui.
        return select_gui.gameObject;
    }

    public void CloseAllGui()
    {
        select_gui.SetActive(false);
        memories_gui.SetActive(false);
        album_gui.SetActive(false);
        showroom_gui.SetActive(false);
        gift_gui.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Any name other than the three close buttons is
    /// treated as a tile button whose parent is named with a numeric id, as Gift_gui and
    /// Showroom_gui name their tiles. int.Parse needs that name to be an integer.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            OpenHoldingPupup(HoldingPopup.select);
        }else if (obj.transform.name == "closeBuyBox") //关闭购买玩道具的BOX
        {
            buy_gui.SetActive(false);
            if (now_Open_gui != null)
            {
                now_Open_gui.SetActive(true);
            }
        }else if (obj.transform.name == "closeHolding")
        {
            CloseAllGui();
            TrainMainPage._instance.m_gui.SetActive(true);//关闭
        }
        else
        {
            s_t_item _item = new s_t_item();
            _item = game_data._instance.get_t_item(int.Parse(obj.transform.parent.name));

            if (_item == null)
            {
                // An id missing from the item table is looked up as a compose entry. If it is in
                // neither table, no dialog opens.
                s_t_compose compose = game_data._instance.get_t_compose(int.Parse(obj.transform.parent.name));
                if (compose != null)
                {
                    // Builds a temporary item from the compose entry. Its key goes into text, so
                    // openDialog looks up the explanation by that key, and the localized luckType
                    // goes into value_2 for the lock label.
                    _item = new s_t_item();
                    _item.id = compose.id;
                    _item.icon = compose.id.ToString();
                    _item.text = compose.key;

                    _item.name = game_data._instance.get_t_language(compose.key);
                    _item.value_2 = game_data._instance.get_t_language(compose.luckType);
                    openDialog(_item, obj.transform.parent.GetComponent<pack_res>().m_isLock);
                }
            }
            else
            {
                openDialog(_item, obj.transform.parent.GetComponent<pack_res>().m_isLock);
            }
        }
    }

    /// <summary>
    /// The names match the iIndex values that HoldingSelect_gui gives its booth buttons. The
    /// clicked object is passed as the caller, so it is deactivated too.
    /// </summary>
    void select(GameObject obj)
    {
        

        if (obj.name == "select")
        {
            TrainMainPage._instance.m_OpenGui =  OpenHoldingPupup(HoldingPopup.select, obj);
        }
        else if (obj.name == "memories_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPupup(HoldingPopup.memories, obj);
        }
        else if (obj.name == "album_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPupup(HoldingPopup.album, obj);
        }
        else if (obj.name == "gift_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPupup(HoldingPopup.gift, obj);
        }
        else if (obj.name == "showroom_gui")
        {
            TrainMainPage._instance.m_OpenGui = OpenHoldingPupup(HoldingPopup.showroom, obj);
        }
    }

    /// <summary>
    /// Hides buy_gui, fills its children found by path, then shows it again and hides the current
    /// panel.
    /// </summary>
    public void openDialog(s_t_item item, bool islock = false)
    {

        buy_gui.SetActive(false);
        var currentList = game_data._instance.get_explain_language(item.text).Split('/');

        buy_gui.transform.Find("des").GetComponent<UILabel>().text = item.name;

        // Locked: "des" and "des_2" both get the unlock prompt, the lock label shows value_2, and
        // a generic Lock icon replaces the item icon. Unlocked: "des_2" gets the explanation and
        // the icon is loaded from ui/icon/ plus the item's icon name.
        if (islock)
        {
            buy_gui.transform.Find("lock/Bg").GetComponent<UISprite>().spriteName = "ctg_ui_047";
            buy_gui.transform.Find("lock/lockl").gameObject.SetActive(true);
            buy_gui.transform.Find("des").GetComponent<UILabel>().text = game_data._instance.get_t_language("label_confirmToUnlock02"); //鎖住的情況使用，復用介面去發吃取道具的解釋
            buy_gui.transform.Find("lock").gameObject.SetActive(true);
            buy_gui.transform.Find("lock/Label").GetComponent<UILabel>().text = item.value_2;

            buy_gui.transform.Find("des_2").GetComponent<UILabel>().text = game_data._instance.get_t_language("label_confirmToUnlock02");

            buy_gui.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/Lock") as Texture;
        }
        else
        {
            buy_gui.transform.Find("lock/Bg").GetComponent<UISprite>().spriteName = "ctg_ui_001";
            buy_gui.transform.Find("lock/lockl").gameObject.SetActive(false);

            buy_gui.transform.Find("des_2").GetComponent<UILabel>().text = game_data._instance.get_explain_language(item.text);
            buy_gui.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;

        }

        buy_gui.SetActive(true);
        if (now_Open_gui != null)
        {
            now_Open_gui.SetActive(false);
        }

    }

}
