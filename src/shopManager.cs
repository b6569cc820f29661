/*
 * Coordinates the shop, makeup, mystery and recharge pages as a single registered instance that
 * also handles shop messages. Each open method hides and remembers the calling GUI, sets
 * m_openType and hands a list of tab entries to a page; closeShopGUI later shows that caller
 * again, or the main training page, and resets the open type to NULL. Tab lists for makeup,
 * recharge and dance are built in Start, the others lazily the first time they are opened.
 * Purchases spend diamonds, add and use the item, and either close the shop or refresh the page it
 * came from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 商店管理
/// </summary>
public class ShopManager : MonoBehaviour, IMessage
{
    /// <summary>
    /// 商店的实例
    /// </summary>
    public static ShopManager _instance;
    //购买确认页面，系统说明页面
    public buy_dialog_box m_buyDialog;
    /// <summary>
    /// Page that shows the apparel, shop and sundries tab lists and the recharge view.
    /// </summary>
    public shop_gui m_shop;
    public MysteryGhopPage m_ysteryGhopPage;
    public ButtonExhibit m_bottomExhibit;//底部摆件展示
    /// <summary>
    /// GUI hidden when a page opened; closeShopGUI reactivates it and then clears it.
    /// </summary>
    private GameObject m_callTarget = null;
    /// <summary>
    /// Selection menu built by open_shopSelect; the close button checks whether it is showing to
    /// decide between going back and closing.
    /// </summary>
    public GameObject m_selectPage;
    /// <summary>
    /// 商店类型
    /// </summary>
    private eShopType m_openType;
    #region//界面资源类型动态生成type集合
    /// <summary>
    /// 购物界面:资源type集合
    /// </summary>
    private List<sBoothTypes> m_shopTypes = new List<sBoothTypes>();
    /// <summary>
    /// 服装界面:资源type集合
    /// </summary>
    private List<sBoothTypes> m_ApparelTypes = new List<sBoothTypes>();
    /// <summary>
    /// 杂项界面:资源type集合
    /// </summary>
    private List<sBoothTypes> m_SundriesTypes = new List<sBoothTypes>();
    /// <summary>
    /// 充值界面页签:资源type集合
    /// </summary>
    private List<sBoothTypes> m_rechargeTypes = new List<sBoothTypes>();
    /// <summary>
    /// 打扮界面:资源type集合
    /// </summary>
    private List<sBoothTypes> m_makeupTypes = new List<sBoothTypes>();
    /// <summary>
    /// 互动界面:资源type集合
    /// </summary>
    private List<sBoothTypes> m_danceTypes = new List<sBoothTypes>();
    /// <summary>
    /// 选择界面:资源type集合
    /// </summary>
    private List<sBoothTypes> SelectTypesList = new List<sBoothTypes>();
    #endregion
    /// <summary>
    /// Starting tab type handed to shop pages; setStartType overwrites it while the shop is open.
    /// </summary>
    private int m_shopType = 1;        //商店初始值
    /// <summary>
    /// Starting tab type passed to the makeup and mystery pages; 16 is the first makeup tab added
    /// in Start.
    /// </summary>
    private int m_makeUpType = 16;   //打扮初始值
    public Dictionary<int, int> m_dicUsedItemIndex = new Dictionary<int, int>();
    /// <summary>
    /// Only the first instance to wake becomes _instance; later ones stay unregistered as the
    /// singleton.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    /// <summary>
    /// Only the registered instance destroys its object and clears the field, but every instance
    /// removes itself from the message center.
    /// </summary>
    void OnDestroy()
    {
        if (_instance == this)
        {
            Destroy(this.gameObject);
            _instance = null;
        }
        cmessage_center._instance.remove_handle(this);
    }
    public void setUsedItemIndex(int type, int index)
    {
        // One PlayerPrefs key per type, for example type 16 uses "ItemUsed_16".
        string tmp = "ItemUsed_" + type;
        PlayerPrefs.SetInt(tmp, index);
    }
    public int getUsedItemIndex(int type)
    {
        string tmp = "ItemUsed_" + type;
        if (PlayerPrefs.HasKey(tmp))
        {
            return PlayerPrefs.GetInt(tmp);
        }
        else
        {
            // A type never saved reads as index 0.
            return 0;
        }
    }
    //*type：格子类型
    private sBoothTypes getBoothTarget(string name, int type, int exType = 0)
    {
        // Tab entry for a booth list: label, item type shown and an extra type.
        sBoothTypes temp = new sBoothTypes();
        temp.sName = name;
        temp.iType = type;
        temp.iExType = exType;
        return temp;
    }
    private sBoothTypes getBoothTarget(string name, string slogan, string icon, int index, int[] itemType)
    {
        // Select-page entry: label, slogan, icon texture name, menu index and the item types it
        // covers.
        sBoothTypes temp = new sBoothTypes();
        temp.sName = name;
        temp.sSlogan = slogan;
        temp.index = index;
        temp.icon = icon;
        temp.itemType = itemType;
        return temp;
    }
    // Use this for initialization
    void Start()
    {
        //充值页
        m_rechargeTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button10"), 8, 0));
        //打扮页标签资源
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list37"), 16, 0));
        // List order fixes the positions getBoothIndex reports: with types 16, 17, 15, 18, 3, 9,
        // type 15 in makeup mode is position 2.
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list38"), 17, 0));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("face_list39"), 15, 0));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button07"), 18, 0));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button03"), 3, 0));
        m_makeupTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button08"), 9, 0));
        //互动页标签资源
        m_danceTypes.Add(getBoothTarget(game_data._instance.get_t_language("button1_dance"), 7, 0));

        // Registered only after the tab lists exist, so handled messages can rely on them;
        // OnDestroy removes the handle.
        cmessage_center._instance.add_handle(this);
    }
    /// <summary>
    /// 返回当前Type的格子位置
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int getBoothIndex(int type)
    {
        // Only MAKEUP and SHOP modes are searched; any other mode, or a type not in the list,
        // returns -1.
        if (m_openType == eShopType.MAKEUP)
        {
            for (int i = 0; i < m_makeupTypes.Count; i++)
            {
                if (m_makeupTypes[i].iType == type)
                {
                    return i;
                }
            }
        }
        else if (m_openType == eShopType.SHOP)
        {
            // m_shopTypes stays empty until menu entry 1 is selected, so a SHOP lookup before that
            // returns -1.
            for (int i = 0; i < m_shopTypes.Count; i++)
            {
                if (m_shopTypes[i].iType == type)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    public void setStartType(int type)
    {
        // Ignored when no page is open, and in Mystrcal mode neither branch applies, so the call
        // has no effect there either.
        if (m_openType == eShopType.NULL)
        {
            return;
        }
        if (m_openType == eShopType.MAKEUP)
        {
            m_makeUpType = type;
        }
        else if (m_openType == eShopType.SHOP)
        {
            m_shopType = type;
        }
    }
    public void openMakeupGUI(GameObject CallTarget)
    {
        // A null caller leaves any earlier m_callTarget in place, so the shop still returns to
        // that GUI on close.
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        // Mode is set before opening so getBoothIndex and setStartType calls made while the page
        // opens use the makeup list.
        m_openType = eShopType.MAKEUP;
        m_bottomExhibit.open_shop(m_makeupTypes, m_makeUpType);
    }
    public GameObject openMystrcalGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_openType = eShopType.Mystrcal;
        // The mystery page reuses the makeup tab list and makeup start type.
        m_ysteryGhopPage.open_shop(m_makeupTypes, m_makeUpType);
        return m_ysteryGhopPage.gameObject;
    }
    public GameObject openShopGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        m_openType = eShopType.SHOP;
        //--------商店选择界面----------------    
        if (SelectTypesList.Count == 0)
        {
            // Built once; each entry's index (0 to 3) later becomes the menu object's name, which
            // select parses back into a case.
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview01"), game_data._instance.get_t_language("shop_tips1"), "ctg_ui_sdtb01", 0, new int[] { 1, 40, 8 }));
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview02"), game_data._instance.get_t_language("shop_tips2"), "ctg_ui_sdtb02", 1, new int[] { 20, 21, 22, 8 }));
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview03"), game_data._instance.get_t_language("shop_tips3"), "ctg_ui_sdtb04", 2, new int[] { 30, 8 }));
            SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview04"), game_data._instance.get_t_language("shop_tips4"), "ctg_ui_sdtb05", 3, new int[] { 30, 8 }));
        }
        open_shopSelect(SelectTypesList);
        // Returns the shop page object even though open_shopSelect has just shown the selection
        // menu.
        return m_shop.gameObject;
    }
    /// <summary>
    /// 商店页签选择
    /// </summary>
    /// <param name="obj"></param>
    private void select(GameObject obj)
    {
        // The object name must be a number: menu entries are named 0 to 3, and Open_Shop_type
        // messages supply the name directly, so a non-numeric name makes int.Parse throw.
        switch (int.Parse(obj.name))
        {
            case 0://商店
                if (m_ApparelTypes.Count == 0)
                {
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui02"), 1, 0));
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui03"), 40, 0));
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("shop_button12"), 50, 0));
                    m_ApparelTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_box_ui07"), 6, 0));
                }
                m_selectPage.SetActive(false);
                // Apparel list opens on type 1, its first tab.
                m_shop.open_shopApparel(m_ApparelTypes, 1);
                break;
            case 1://商店
                if (m_shopTypes.Count == 0)
                {
                    m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui07"), 20, 0));
                    m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_box_ui03"), 21, 0));
                    m_shopTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui21"), 22, 0));
                }
                m_selectPage.SetActive(false);
                m_shop.open_shop(m_shopTypes, 20);
                break;
            case 2://杂项
                m_selectPage.SetActive(false);
                //商店类型列表构造
                if (m_SundriesTypes.Count == 0)
                {
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui09"), 30, 0));
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui22"), 31, 0));
                    m_SundriesTypes.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_ui10"), 24, 0));
                }
                m_shop.open_shop(m_SundriesTypes, 30);
                break;
            // Both the diamond entry and code 8 show only item type 8.
            case 3://钻石充值
            case 8://金币充值
                m_selectPage.SetActive(false);
                m_shop.show_type(new int[] { 8 });
                break;
            // Unknown codes do nothing and leave the selection menu visible.
            default:
                break;
        }
    }
    /// <summary>
    /// 系统说明页签点击
    /// </summary>
    /// <param name="obj"></param>
    private void click(GameObject obj)
    {
        // Close acts as back: from the menu it closes the shop, from a sub-page it rebuilds and
        // shows the menu and hides the shop page while keeping the remembered caller.
        if (obj.transform.name == "close")
        {
            if (m_selectPage.gameObject.activeSelf)
            {
                _instance.closeShopGUI();
            }
            else
            {
                openShopGUI(null);
                m_shop.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 打开商店页签选择菜单
    /// </summary>
    /// <param name="boothType"></param>
    public void open_shopSelect(List<sBoothTypes> boothType)
    {
        GameObject select_object = m_selectPage.transform.Find("select").gameObject;
        // Clears the entries of a previous opening before rebuilding them.
        sys._instance.remove_child(select_object);
        //* 特殊格子资源
        GameObject select_res = m_selectPage.transform.Find("booth_res").gameObject;
        int index = 0;
        foreach (sBoothTypes target in boothType)
        {
            GameObject select = UnityEngine.Object.Instantiate(select_res);
            select.transform.parent = select_object.transform;
            // Entries stack downward 190 units apart: index 0 at y 0, index 1 at y -190.
            select.transform.localPosition = new Vector3(0, -190 * index, 0);
            select.transform.localEulerAngles = Vector3.zero;
            select.transform.localScale = Vector3.one;
            // Name carries the menu index that select parses on click.
            select.name = target.index.ToString();
            select.transform.Find("Label").GetComponent<UILabel>().text = target.sName;
            select.transform.Find("sSlogan").GetComponent<UILabel>().text = target.sSlogan;
            select.transform.Find("icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/texture/" + target.icon) as Texture;
            select.SetActive(true);
            // Incremented before the animation delays, so the first entry starts after 0.1 s, the
            // second after 0.2 s.
            index++;
            UISprite sp = select.GetComponent<UISprite>();
            // Starts invisible so the alpha animation fades it in from 0 to 1.
            sp.alpha = 0;
            sys._instance.add_pos_anim(select, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
            sys._instance.add_alpha_anim(select, 0.6f, 0, 1, index * 0.1f);
        }
        //----------声音----------
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate ()
         {
             sys._instance.play_sound("sound/Others/Page Jump-1");
         }));
        // Run after the icon textures are loaded, so textures of the removed entries can be
        // released.
        Resources.UnloadUnusedAssets();
        m_selectPage.SetActive(true);
        // Shows the player's current diamond count in the menu header.
        m_selectPage.transform.Find("theme/dia/Label").GetComponent<UILabel>().text = game_player._instance.get_dia().ToString();
    }
    public void openRechargeGUI(GameObject CallTarget = null)
    {
        if (CallTarget != null)
        {
            m_callTarget = CallTarget;
            m_callTarget.SetActive(false);
        }
        else
        {
            // Unlike the other open methods, a null caller clears any remembered GUI, so closing
            // returns to the main training page.
            m_callTarget = null;
        }
        m_shop.showRecharge();
    }
    public void closeShopGUI()
    {
        m_shop.close_shop();
        m_ysteryGhopPage.close_shop();
        m_bottomExhibit.close_shop();
        m_selectPage.gameObject.SetActive(false);
        // Diamond display on the main page is refreshed before any GUI is shown again.
        TrainMainPage._instance.UpdateDia();
        // Unity's bool test on the object is false for null or a destroyed object, and then the
        // main training GUI is shown instead.
        if (m_callTarget)
        {
            m_callTarget.SetActive(true);
        }
        else
        {
            m_callTarget = TrainMainPage._instance.m_gui;
            m_callTarget.SetActive(true);
        }
        m_callTarget = null;
        m_openType = eShopType.NULL;
    }
    public void closeMakeupGUI()
    {
        m_shop.close_shop();
        m_ysteryGhopPage.close_shop();
        m_bottomExhibit.close_shop();
        // Always returns to the makeup page, whatever caller was remembered.
        MakeupPage._instance.m_gui.SetActive(true);
        m_callTarget = null;
        m_openType = eShopType.NULL;
    }
    public void OpenBuyDialog(s_t_item target, GameObject m_gui = null)
    {
        m_buyDialog.openDialog(target, m_gui, true);
    }
    public void Primaryclothing(GameObject m_gui)
    {
        m_buyDialog.Primaryclothing(m_gui);
    }
    public void buyItem(s_t_item item, bool isColseShopGUI = true)
    {
        // Nothing is spent or added when the check fails, and the shop stays open.
        if (game_player._instance.isDiaEnough(item.dia_cost, null, item, null))
        {
            game_player._instance.cost_dia(item.dia_cost);
            game_player._instance.add_item(item.id, 1);
            sys._instance.use_item(item, false, true);
            if (isColseShopGUI)
            {
                closeShopGUI();
            }
        }
    }
    public void buyItem(s_t_item item, bool isColseShopGUI = true, GameObject pageObj = null, UnityEngine.Events.UnityAction func = null)
    {
        // On failure, only the optional func callback runs; the diamond display is still refreshed
        // at the end.
        if (game_player._instance.isDiaEnough(item.dia_cost, pageObj, item, null))
        {
            sys._instance.play_sound("sound/Others/purchased2");
            game_player._instance.cost_dia(item.dia_cost);
            // Type 24 grants five copies per purchase, every other type one.
            if (item.type == 24)
            {
                game_player._instance.add_item(item.id, 5);
            }
            else
            {
                game_player._instance.add_item(item.id, 1);
            }
            sys._instance.use_item(item, false, true);
            sys._instance.prompt_dialog_box(item.name + game_data._instance.get_t_language("label_random_tips89"));
            if (isColseShopGUI)
            {
                closeShopGUI();
            }
            else if (item.type == 30)
            {
                // value_0 of a type 30 item holds comma-separated values; with two or more, the
                // first two go into a play_director message.
                string[] shop_list2 = item.value_0.Split(',');
                if (shop_list2.Length > 1)
                {
                    // pageObj must be set here and for types 1, 40, 5 and 6, since it is
                    // dereferenced without a null test.
                    pageObj.SetActive(false);
                    //禁用掉时间轴
                    ManagerCtrl._instance.StopTimeUpdate();
                    s_message mss = new s_message();
                    mss.m_type = "play_director";
                    mss.m_string.Add(shop_list2[0]);
                    mss.m_string.Add(shop_list2[1]);
                    cmessage_center._instance.add_message(mss);
                    TrainMainPage._instance.m_gui.SetActive(false);
                    // After 9 seconds the speak box is hidden, the timeline restarts and the page
                    // returns showing type 30; the main training GUI hidden above is not
                    // reactivated here.
                    StartCoroutine(ManagerCtrl._instance.DelayFunc(9f, delegate ()
                    {
                        s_message mss2 = new s_message();
                        mss2.m_type = "Hide_SpeakBox";
                        cmessage_center._instance.add_message(mss2);
                        //启用时间轴
                        ManagerCtrl._instance.StartTimeUpdate();
                        //打开主页
                        pageObj.SetActive(true);
                        if (pageObj.GetComponent<shop_gui>())
                        {
                            pageObj.GetComponent<shop_gui>().show_type(30);
                        }
                    }));
                }
                else
                {
                    if (pageObj.GetComponent<shop_gui>())
                    {
                        pageObj.GetComponent<shop_gui>().show_type(30);
                    }
                }
            }
            // Runs whether or not the shop was closed above, refreshing the page for these
            // clothing-like types.
            if (item.type == 1 || item.type == 40 || item.type == 5 || item.type == 6)
            {
                if (pageObj.GetComponent<shop_gui>())
                {
                    pageObj.GetComponent<shop_gui>().UpdateShowType();
                }
            }
        }
        else
        {
            if (func != null)
                func();
        }
        m_shop.UpdateDia();
    }
    void IMessage.message(s_message message)
    {
        if (message.m_type == "recharge2")
        {
            // m_ints[0] is an item id whose value_0 is parsed as the diamond amount; item 80000
            // skips the prompt below.
            s_t_item temp_item = game_data._instance.get_t_item((int)message.m_ints[0]);
            game_player._instance.add_dia(int.Parse(temp_item.value_0));
            if ((int)message.m_ints[0] != 80000)
            {
                sys._instance.prompt_dialog_box(game_data._instance.get_t_language("remind_10"));
            }
            TrainMainPage._instance.UpdateDia();
            Loading._instance.hideGui();
            m_shop.UpdateDia();
        }
        else if (message.m_type == "buy_item")
        {
            // Purchases are handled only while this manager's object is active.
            if (!base.gameObject.activeSelf)
            {
                return;
            }
            s_t_item item = (s_t_item)message.m_object[0];
            // Only goods 0 items are bought here, paid in gold via get_cost, and the shop closes
            // afterwards.
            if (item.goods == 0)//非主线物品
            {
                if (base.gameObject.activeSelf)//打扮界面主购物界面打开
                {
                    game_player._instance.add_item(item.id, 1);
                    sys._instance.prompt_dialog_box(item.name + game_data._instance.get_t_language("label_random_tips89"));
                    sys._instance.use_item(item, false, true);
                    game_player._instance.cost_gold(item.get_cost());
                    _instance.closeShopGUI();
                }
            }
        }
        else if (message.m_type == "OpenMystrcalGUI")
        {
            _instance.openMystrcalGUI();
        }
        else if (message.m_type == "UpdateMystrcalGUI")
        {
            m_ysteryGhopPage.UpdateMystrcalGUI();
        }
        else if (message.m_type == "show_recharge_gui")
        {
            _instance.openRechargeGUI();
        }

        else if (message.m_type == "Init_Select_type")
        {
            if (!base.gameObject.activeSelf)
            {
                return;
            }
            // Rebuilds and shows the selection menu like openShopGUI, but without touching the
            // remembered caller.
            m_openType = eShopType.SHOP;
            //--------商店选择界面----------------    
            if (SelectTypesList.Count == 0)
            {
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview01"), game_data._instance.get_t_language("shop_tips1"), "ctg_ui_sdtb01", 0, new int[] { 1, 40, 8 }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview02"), game_data._instance.get_t_language("shop_tips2"), "ctg_ui_sdtb02", 1, new int[] { 20, 21, 22, 8 }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview03"), game_data._instance.get_t_language("shop_tips3"), "ctg_ui_sdtb04", 2, new int[] { 30, 8 }));
                SelectTypesList.Add(getBoothTarget(game_data._instance.get_t_language("icon_shop_Overview04"), game_data._instance.get_t_language("shop_tips4"), "ctg_ui_sdtb05", 3, new int[] { 30, 8 }));
            }
            open_shopSelect(SelectTypesList);
        }

        else if (message.m_type == "Open_Shop_type")
        {
            if (!base.gameObject.activeSelf)
            {
                return;
            }
            // A temporary object carries the requested code as its name, since select reads the
            // code from an object name; it is destroyed right after.
            UnityEngine.GameObject obj = new UnityEngine.GameObject();
            obj.name = message.m_string[0].ToString();
            select(obj);
            Destroy(obj);
        }

        else if (message.m_type == "Close_Shop")
        {
            if (!base.gameObject.activeSelf)
            {
                return;
            }
            // Hides the pages and menu but, unlike closeShopGUI, neither restores the caller nor
            // resets m_openType.
            m_shop.close_shop();
            m_ysteryGhopPage.close_shop();
            m_bottomExhibit.close_shop();
            m_selectPage.gameObject.SetActive(false);
        }

    }
    void IMessage.net_message(s_net_message message)
    {
    }
}
