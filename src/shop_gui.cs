/*
 * Runs a shop window: a column of category tabs under m_boothRoot and a scrolling grid of item
 * cards under m_root. open_shop or open_shopApparel builds the tabs, sets m_IsApparel and shows
 * the start category; select then rebuilds the grid for the clicked tab through show_typeApparel
 * or show_type, depending on that flag. Each grid build stops any spring scroll, empties m_root,
 * runs init, initB or initC to size the panel and compute the column count and pitch, fills m_pos
 * with cell positions, then instantiates one card per shown item with a staggered fade-in. The
 * component stays registered with cmessage_center while it exists, and its labels show the values
 * of get_gold and get_dia.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class shop_gui : MonoBehaviour, IMessage
{
    public GameObject m_boothRes;
    public GameObject m_boothRoot;
    public GameObject m_pack_res;
    public GameObject m_packSlogan_res;
    public GameObject m_packApparel_res;
    public GameObject m_root;
    public GameObject m_drag_view;
    public string m_callName;
    private bool m_bIsDressPart = false;
    /// <summary>
    /// Number of columns in the grid, set by whichever of init, initB or initC ran last; the layout
    /// loops and the animation row test both divide or loop by it.
    /// </summary>
    private int m_HmaxCount = 0;

    public UILabel m_gold;
    public UILabel m_dia;

    private bool m_bIsInit = false;

    /// <summary>
    /// Cell positions for the current grid, rebuilt on every show call; card number index is placed
    /// at m_pos[index], so the list must hold at least as many cells as cards placed.
    /// </summary>
    private List<Vector3> m_pos = new List<Vector3>();
    private int m_sz_select = 1;
    private int m_tp_select = 1;
    /// <summary>
    /// Used as the bottom label gradient colour when normal puts a tab back in its unselected look.
    /// </summary>
    private Color m_gray = new Color(168f / 255f, 169f / 255, 171f / 255f);

    private List<sBoothTypes> BoothTypesList = new List<sBoothTypes>();

    private bool m_IsApparel = false;  //판매제품이 치마나 바지인지 론차로써 가늠한다.
    /// <summary>
    /// Last category shown through select in apparel mode; UpdateShowType and the "Open_show_type"
    /// message rebuild the apparel grid from it.
    /// </summary>
    private int m_type = 1;
    /// <summary>
    /// Horizontal distance between columns; the value here is only a starting value, since each
    /// init variant overwrites it before positions are computed.
    /// </summary>
    public float m_offsetX = 143f;

    // Use this for initialization
    void Start()
    {
        // Paired with remove_handle in OnDestroy, so message and net_message calls can only reach
        // this component while it exists.
        cmessage_center._instance.add_handle(this);
    }

    public void OnEnable()
    {
        // Unity calls this each time the object becomes active, so open_shop and open_shopApparel
        // refresh the labels when they activate the window.
        UpdateDia();
    }

    public void UpdateShowType()
    {
        // Rebuilds the apparel grid for the stored m_type, then refreshes the labels.
        show_typeApparel(m_type);
        UpdateDia();
    }


    public void UpdateDia()
    {
        m_gold.text = game_player._instance.get_gold().ToString();
        m_dia.text = game_player._instance.get_dia().ToString();
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// Layout for the normal grid used by show_type(int). Positions and clips m_root, sizes the
    /// drag area, then derives the column count from the drag width. Example with WID 1280:
    /// view_wid = 1100, m_HmaxCount = 1100 / 143 = 7, and m_offsetX = 138 + (1100 - 980) / 7 = 138
    /// + 17 = 155 in integer arithmetic.
    /// </summary>
    void init()
    {
        float WID = sys._instance.m_phoneViewWid;
        float HEI = 834.24f;

        // When ScreenRatio() returns 189, a different x offset and panel rect are used than for
        // all other ratios.
        if (UIManager._instance.ScreenRatio() == 189)
        {
            m_root.transform.localPosition = new Vector3(175 - WID / 2, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2(WID * 0.5f, 0);
            m_root.GetComponent<UIPanel>().SetRect(0, HEI * -0.5f + 30, WID, HEI - 30);
        }
        else
        {
            m_root.transform.localPosition = new Vector3(192 - WID / 2, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2(WID * 0.5f, 0);
            m_root.GetComponent<UIPanel>().SetRect(-50.0f, HEI * -0.5f + 35, WID, HEI - 30);
        }

        m_drag_view.transform.localPosition = new Vector3(110 - WID / 2, m_root.transform.localPosition.y, 0);
        int view_wid = (int)(WID - 180);
        int view_hei = 835;
        m_drag_view.GetComponent<UISprite>().width = view_wid;
        m_drag_view.GetComponent<UISprite>().height = view_hei;
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(view_wid, view_hei);
        // Centring the box at (w/2, -h/2) puts its top-left corner at the drag view's origin; with
        // view_hei 835 the int division gives 835 / -2 = -417.
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(view_wid / 2, view_hei / -2);

        int hei = (int)HEI - 105 - 20;
        m_HmaxCount = view_wid / 143;
        int m_vMaxCount = hei / 214;

        // The leftover width after 140 units per column is shared out equally between columns;
        // integer division drops any remainder.
        m_offsetX = 138 + (view_wid - m_HmaxCount * 140) / m_HmaxCount;
    }

    /// <summary>
    /// Layout for the multi-type grid built by show_type(int[]). Unlike init, the collider here
    /// spans the full WID while the sprite uses view_wid. Example with WID 1280 on the non-189
    /// branch: view_wid = 1230, m_HmaxCount = 1230 / 145 = 8, m_offsetX = 145 + (1230 - 1144) / 8 =
    /// 145 + 10 = 155.
    /// </summary>
    void initB()
    {
        float WID = sys._instance.m_phoneViewWid;
        float HEI = 834.24f;
        m_root.GetComponent<UIPanel>().SetRect(0, HEI * -0.5f + 30, WID, HEI - 30);

        int view_wid;
        int view_hei = 835;

        if (UIManager._instance.ScreenRatio() == 189)
        {
            m_root.transform.localPosition = new Vector3(-(WID - 28) / 2, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((WID - 28) * 0.5f, 0);
            m_drag_view.transform.localPosition = new Vector3(-(WID - 20) / 2, m_root.transform.localPosition.y, 0);
            view_wid = (int)(WID - 20);
        }
        else
        {
            m_root.transform.localPosition = new Vector3(-WID / 2 + 34, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((WID - 34) * 0.5f, 0);
            m_drag_view.transform.localPosition = new Vector3(-(WID - 20) / 2, m_root.transform.localPosition.y, 0);
            view_wid = (int)(WID - 50);
        }

        m_drag_view.GetComponent<UISprite>().width = view_wid;
        m_drag_view.GetComponent<UISprite>().height = view_hei;
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(WID, view_hei);
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(WID / 2, view_hei / -2);

        m_HmaxCount = view_wid / 145;

        m_offsetX = 145 + (view_wid - m_HmaxCount * 143) / m_HmaxCount;
        return;
    }

    /// <summary>
    /// Layout for the apparel grid built by show_typeApparel, with wider 300-unit columns and a
    /// shorter 765-unit drag area. Example with WID 1280 on the non-189 branch: view_wid = 1120,
    /// m_HmaxCount = 1120 / 300 = 3, m_offsetX = 300 + (1120 - 900) / 3 = 300 + 73 = 373.
    /// </summary>
    void initC()
    {
        float WID = sys._instance.m_phoneViewWid;
        float HEI = 834.24f;

        if (UIManager._instance.ScreenRatio() == 189)
        {
            m_root.transform.localPosition = new Vector3(175 - WID / 2, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2(WID * 0.45f, 0);
            m_root.GetComponent<UIPanel>().SetRect(0, HEI * -0.5f + 35, WID, HEI - 30);
        }
        else
        {
            m_root.transform.localPosition = new Vector3(205 - WID / 2, 0, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2(WID * 0.5f, 0);
            m_root.GetComponent<UIPanel>().SetRect(-50.0f, HEI * -0.5f + 35, WID + 20, HEI - 30);
        }

        m_drag_view.transform.localPosition = new Vector3(110 - WID / 2, m_root.transform.localPosition.y, 0);
        int view_wid = (int)(WID - 160);
        int view_hei = 765;
        m_drag_view.GetComponent<UISprite>().width = view_wid;
        m_drag_view.GetComponent<UISprite>().height = view_hei;
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(view_wid, view_hei);
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(view_wid / 2, view_hei / -2);

        m_HmaxCount = view_wid / 300;

        m_offsetX = 300 + (view_wid - m_HmaxCount * 300) / m_HmaxCount;
    }

    /// <summary>
    /// Rebuilds the grid for a single category. Each card is placed at the next free cell, so
    /// skipped items leave no gaps.
    /// </summary>
    public void show_type(int type)
    {
        ShopManager._instance.setStartType(type);

        // SpringPanel is the NGUI component that animates a panel's scroll position; it is
        // switched off so an unfinished spring does not keep moving m_root after the grid is
        // rebuilt.
        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }

        //show
        sys._instance.remove_child(m_root);

        // Must run before positions are computed, because the loop below reads m_HmaxCount and
        // m_offsetX set here.
        init();
        int index = 0;
        List<int> list = game_data._instance.get_itemList(type);
        m_pos.Clear();
        int c = 0;
        // Whole rows are added without stopping at list.Count, so m_pos is rounded up to full
        // rows; 10 items with 7 columns give 14 cells in rows 0 and 1, each row 214 units below
        // the last.
        for (int i = 0; i < list.Count;)
        {
            for (int j = 0; j < m_HmaxCount; ++j)
            {
                m_pos.Add(new Vector3(m_offsetX * j, -214 * c, 0));
                ++i;
            }
            c++;
        }

        // Category 30 shows every item in its list with no filtering, ordered by showLevel
        // ascending; List.Sort is not stable, so items with equal showLevel may come out in any
        // order.
        if (type == 30)
        {
            List<s_t_item> showLevelSortList = new List<s_t_item>(); //컬렉션들에 보여지는 level배렬

            //컬렉션에 얻어진 리스트의 level기억
            for (int i = 0; i < list.Count; i++)
            {
                int temp = list[i]; //현재 옷의 원조값에 대한 기억
                s_t_item t_item_temp = game_data._instance.get_t_item(temp);

                showLevelSortList.Add(t_item_temp);
            }
            
            //level의 순서에 따라 쏘트
            showLevelSortList.Sort((x, y) => { 
                return x.showLevel.CompareTo(y.showLevel); 
            });
            

            for (int i = 0; i < showLevelSortList.Count; i++)
            {
                s_t_item t_item = showLevelSortList[i];

                GameObject pack_res = (GameObject)Instantiate(m_pack_res);
                pack_res.transform.name = (t_item.id).ToString();
                pack_res.transform.parent = m_root.transform;               
                pack_res.transform.localPosition = m_pos[index];
                pack_res.transform.localScale = new Vector3(1, 1, 1);
                pack_res.transform.localEulerAngles = new Vector3(0, 0, 0);
                pack_res.SetActive(true);
                pack_res.GetComponent<pack_res>().init(t_item.id, index);

                // Only cards in the first five rows fade in, each rising from a 100-unit offset
                // and starting 0.1 s after the one before; with 7 columns that is cards 0 to 34,
                // the last starting after 3.4 s.
                int l = index / m_HmaxCount;
                if (l < 5)
                {
                    pack_res.GetComponent<UISprite>().alpha = 0.0f;
                    sys._instance.add_pos_anim(pack_res, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
                    sys._instance.add_alpha_anim(pack_res, 0.6f, 0, 1, index * 0.1f);
                }

                index++;
            }

            //배렬닫기
            showLevelSortList.Clear();
        }
        else
        {
            for (int i = 0; i < list.Count; ++i)
            {
                int id = list[i];
                s_t_item t_item = game_data._instance.get_t_item(id);

                // For category 8 only items whose type_ex is 1 are shown, and the source check
                // below does not apply to it.
                if (type == 8 && t_item.type_ex != 1)
                {
                    continue;
                }

                // In every other category, items with source 0 are left out.
                if (t_item.source == 0 && type != 8)
                {
                    continue;
                }
                // While m_review is 1, items with isSexy above 0 are hidden.
                if (game_data._instance.m_review == 1 && t_item.isSexy > 0)
                {
                    continue;
                }

                int num = game_player._instance.get_item_num(id.ToString());

                GameObject pack_res = (GameObject)Instantiate(m_pack_res);
                pack_res.transform.name = (t_item.id).ToString();
                pack_res.transform.parent = m_root.transform;
                pack_res.transform.localPosition = m_pos[index];
                pack_res.transform.localScale = new Vector3(1, 1, 1);
                pack_res.transform.localEulerAngles = new Vector3(0, 0, 0);
                pack_res.SetActive(true);
                pack_res.GetComponent<pack_res>().init(t_item.id, index);

                int l = index / m_HmaxCount;
                if (l < 5)
                {
                    pack_res.GetComponent<UISprite>().alpha = 0.0f;
                    sys._instance.add_pos_anim(pack_res, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
                    sys._instance.add_alpha_anim(pack_res, 0.6f, 0, 1, index * 0.1f);
                }
                index++;
            }
        }

        // The page sound is played 0.2 s later by a coroutine on this object, which Unity stops if
        // the object is deactivated first.
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate
        {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));

        // Lets Unity free assets that no longer have references once the old cards are gone.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Builds one grid from several categories in turn, hiding the tab column; showRecharge uses it
    /// for category 8. Cards from all lists share one running index, and each list adds exactly its
    /// count of cells, so index never runs past m_pos.
    /// </summary>
    public void show_type(int[] type)
    {
        gameObject.SetActive(true);
        m_boothRoot.SetActive(false);

        m_pos.Clear();

        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }

        //show
        sys._instance.remove_child(m_root);

        initB();
        int index = 0;
        int c = 0;

        for (int a = 0; a < type.Length; ++a)
        {
            List<int> list = game_data._instance.get_itemList(type[a]);

            // This loop stops once the current list is used up, so the last row may be partial,
            // and c still advances, so the next category starts on a new row; 10 items with 8
            // columns fill row 0 and two cells of row 1, and the next list starts at row 2.
            for (int i = 0; i < list.Count;)
            {
                for (int j = 0; j < m_HmaxCount; ++j)
                {
                    m_pos.Add(new Vector3(m_offsetX * j, -214 * c, 0));
                    ++i;

                    if (list.Count <= i) break;
                }
                c++;
            }

            // As soon as a category 30 list is reached, it is shown sorted by showLevel, unused
            // assets are unloaded and the method returns, so later entries in the array are not
            // shown and no page sound is scheduled.
            if (type[a] == 30)
            {
                List<s_t_item> showLevelSortList = new List<s_t_item>(); //컬렉션들에 보여지는 level배렬

                //컬렉션에 얻어진 리스트의 level기억
                for (int i = 0; i < list.Count; i++)
                {
                    int temp = list[i]; //현재 옷의 원조값에 대한 기억
                    s_t_item t_item_temp = game_data._instance.get_t_item(temp);

                    showLevelSortList.Add(t_item_temp);
                }

                //level의 순서에 따라 쏘트
                showLevelSortList.Sort((x, y) =>
                {
                    return x.showLevel.CompareTo(y.showLevel);
                });


                for (int i = 0; i < showLevelSortList.Count; i++)
                {
                    s_t_item t_item = showLevelSortList[i];

                    GameObject pack_res = (GameObject)Instantiate(m_pack_res);
                    pack_res.transform.name = (t_item.id).ToString();
                    pack_res.transform.parent = m_root.transform;
                    pack_res.transform.localPosition = m_pos[index];
                    pack_res.transform.localScale = new Vector3(1, 1, 1);
                    pack_res.transform.localEulerAngles = new Vector3(0, 0, 0);
                    pack_res.SetActive(true);
                    pack_res.GetComponent<pack_res>().init(t_item.id, index);

                    int l = index / m_HmaxCount;
                    if (l < 5)
                    {
                        pack_res.GetComponent<UISprite>().alpha = 0.0f;
                        sys._instance.add_pos_anim(pack_res, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
                        sys._instance.add_alpha_anim(pack_res, 0.6f, 0, 1, index * 0.1f);
                    }
                    index++;
                }

                Resources.UnloadUnusedAssets();

                //배렬닫기
                showLevelSortList.Clear();
                return;
            }

            for (int i = 0; i < list.Count; ++i)
            {
                int id = list[i];
                s_t_item t_item = game_data._instance.get_t_item(id);

                // Here only the category 8 type_ex rule applies; the source and m_review checks
                // used in show_type(int) are not made.
                if (type[a] == 8 && t_item.type_ex != 1)
                {
                    continue;
                }

                int num = game_player._instance.get_item_num(id.ToString());

                GameObject pack_res = (GameObject)Instantiate(m_pack_res);
                pack_res.transform.name = (t_item.id).ToString();
                pack_res.transform.parent = m_root.transform;
                pack_res.transform.localPosition = m_pos[index];
                pack_res.transform.localScale = new Vector3(1, 1, 1);
                pack_res.transform.localEulerAngles = new Vector3(0, 0, 0);
                pack_res.SetActive(true);
                pack_res.GetComponent<pack_res>().init(t_item.id, index);

                int l = index / m_HmaxCount;
                if (l < 5)
                {
                    pack_res.GetComponent<UISprite>().alpha = 0.0f;
                    sys._instance.add_pos_anim(pack_res, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
                    sys._instance.add_alpha_anim(pack_res, 0.6f, 0, 1, index * 0.1f);
                }
                index++;
            }
        }

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate
        {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));

        Resources.UnloadUnusedAssets();
    }

    //치마, 바지들을 보충적으로 처리할 함수
    public void show_typeApparel(int type)
    {
        ShopManager._instance.setStartType(type);

        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }

        //show
        sys._instance.remove_child(m_root);

        initC();
        int index = 0;
        List<int> list = game_data._instance.get_itemList(type);
        m_pos.Clear();
        int c = 0;
        for (int i = 0; i < list.Count;)
        {
            for (int j = 0; j < m_HmaxCount; ++j)
            {
                // As in show_type(int), whole rows are added, so m_pos may hold a few more cells
                // than there are items.
                m_pos.Add(new Vector3(m_offsetX * j, -180 * c, 0));
                ++i;
            }
            c++;
        }

        for (int i = 0; i < list.Count; ++i)
        {
            int id = list[i];
            s_t_item t_item = game_data._instance.get_t_item(id);

            if (type == 8 && t_item.type_ex != 1)
            {
                continue;
            }

            if (t_item.source == 0 && type != 8)
            {
                continue;
            }
            if (game_data._instance.m_review == 1 && t_item.isSexy > 0)
            {
                continue;
            }

            int num = game_player._instance.get_item_num(id.ToString());

            GameObject pack_res = (GameObject)Instantiate(m_packApparel_res);
            pack_res.transform.name = (t_item.id).ToString();
            pack_res.transform.parent = m_root.transform;
            pack_res.transform.localPosition = m_pos[index];
            pack_res.transform.localScale = new Vector3(1, 1, 1);
            pack_res.transform.localEulerAngles = new Vector3(0, 0, 0);
            pack_res.SetActive(true);
            pack_res.GetComponent<pack_res>().init(t_item.id, index);

            // Here the fade-in test is on the card index, not the row, so only the first five
            // cards animate.
            if (index < 5)
            {
                pack_res.GetComponent<UISprite>().alpha = 0.0f;
                sys._instance.add_pos_anim(pack_res, 0.6f, new Vector3(0, 100, 0), index * 0.1f);
                sys._instance.add_alpha_anim(pack_res, 0.6f, 0, 1, index * 0.1f);
            }
            index++;
        }

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, delegate
        {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Handles button clicks by object name.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            // While the tabs are visible, "close" closes the whole shop through ShopManager; when
            // showRecharge has hidden them, it brings the tabs back and empties m_root.
            if (m_boothRoot.gameObject.activeSelf == true)
            {
                ShopManager._instance.closeShopGUI();
            }
            else
            {
                m_boothRoot.SetActive(true);
                sys._instance.remove_child(m_root);
            }
        }
        else if (obj.transform.name == "showRecharge")
        {
            showRecharge();
        }
    }

    /// <summary>
    /// Puts a tab back to its clickable, unselected look, undoing what select changed.
    /// </summary>
    void normal(GameObject obj)
    {
        obj.GetComponent<UIButton>().enabled = true;
        obj.GetComponent<UISprite>().enabled = true;
        obj.GetComponent<UIButton>().normalSprite = "ctg_ui_027";
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_027";
        obj.GetComponent<BoxCollider>().enabled = true;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = m_gray;
    }

    /// <summary>
    /// Packs a label, type and optional extra type (0 by default) into a new sBoothTypes entry.
    /// </summary>
    private sBoothTypes getBoothTarget(string name, int type, int exType = 0)
    {
        sBoothTypes st = new sBoothTypes();
        st.sName = name;
        st.iType = type;
        st.iExType = exType;
        return st;
    }

    /// <summary>
    /// Hides the tab column and shows category 8 through the array overload, so "close" later
    /// returns to the tabs instead of closing the shop.
    /// </summary>
    public void showRecharge()
    {
        m_boothRoot.SetActive(false);
        m_root.SetActive(true);
        show_type(new int[] { 8 });
    }

    public GameObject m_selectedType;
    /// <summary>
    /// Called when a category tab is clicked. The tab's name is its type number, as set in
    /// initBoothType, and is parsed to choose the category.
    /// </summary>
    void select(GameObject obj)
    {
        //선택한 버턴색 합성
        if (m_selectedType)
            normal(m_selectedType);

        // Turning off the button and collider stops the selected tab from being clicked again
        // until normal restores it.
        obj.GetComponent<UIButton>().enabled = false;
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_026";
        obj.GetComponent<BoxCollider>().enabled = false;
        m_selectedType = obj;

        // Resets m_root's y to 0 so the new grid starts at its top; x is kept.
        m_root.transform.localPosition = new Vector3(m_root.transform.localPosition.x, 0);

        // m_IsApparel was set by the open call, so every tab of one shop goes through the same
        // build path; m_type is stored only in apparel mode.
        if (m_IsApparel == true)
        {
            show_typeApparel(int.Parse(obj.name));  //치마,바지 쪽의 init제외
            m_type = int.Parse(obj.name);
        }
        else
        {
            show_type(int.Parse(obj.name));
        }
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    /// <summary>
    /// Rebuilds the tab column from boothType, placing tabs 80 units apart from y = 10 down (10,
    /// -70, -150, ...). While m_review is 1, entries with iType 2 are skipped, and skipped entries
    /// do not take a slot.
    /// </summary>
    public void initBoothType(System.Collections.Generic.List<sBoothTypes> boothType, int type, bool isCollider = true)
    {
        m_boothRoot.SetActive(true);

        //기존 버턴들 지우기
        sys._instance.remove_child(m_boothRoot);

        int index = 0;

        foreach (sBoothTypes d in boothType)
        {
            if (d.iType == 2 && game_data._instance.m_review == 1)
            {
                continue;
            }

            GameObject tab = (GameObject)Instantiate(m_boothRes);
            tab.transform.parent = m_boothRoot.transform;
            tab.transform.localPosition = new Vector3(0, 10 - 80 * index, 0);
            tab.transform.localEulerAngles = Vector3.zero;
            tab.transform.localScale = Vector3.one;
            // The type is stored as the tab's name; select reads it back with int.Parse.
            tab.transform.name = d.iType.ToString();
            tab.SetActive(true);
            tab.transform.Find("Label").GetComponent<UILabel>().text = d.sName;

            // With isCollider false the tabs only display their labels and cannot be clicked.
            if (isCollider == false)
            {
                tab.GetComponent<BoxCollider>().enabled = false;
            }

            // The first tab shown gets the selected sprite and becomes m_selectedType, so the next
            // select call restores it through normal.
            if (index == 0)
            {
                m_selectedType = tab;
                tab.transform.GetComponent<UISprite>().spriteName = "ctg_ui_026";
            }
            index++;
        }
    }

    /// <summary>
    /// Opens the normal shop: the flag is cleared before the tabs are built so later tab clicks go
    /// to show_type; activating the object runs OnEnable, which refreshes the labels, before the
    /// start category is shown.
    /// </summary>
    public void open_shop(System.Collections.Generic.List<sBoothTypes> boothType, int startType)
    {
        m_IsApparel = false;    //디폴트 값
        initBoothType(boothType, startType);

        gameObject.SetActive(true);

        show_type(startType);
    }

    /// <summary>
    /// Apparel version of open_shop: sets m_IsApparel so tab clicks go to show_typeApparel, and
    /// shows the start category with the apparel layout.
    /// </summary>
    public void open_shopApparel(System.Collections.Generic.List<sBoothTypes> boothType, int startType)
    {
        m_IsApparel = true;
        initBoothType(boothType, startType);

        gameObject.SetActive(true);

        show_typeApparel(startType);
    }

    /// <summary>
    /// Hides the window and empties both the grid and the tab column, so the next open call builds
    /// them again from scratch.
    /// </summary>
    public void close_shop()
    {
        gameObject.SetActive(false);

        //기존 버턴들 지우기
        sys._instance.remove_child(m_root);
        sys._instance.remove_child(m_boothRoot);
    }

    /// <summary>
    /// On "Open_show_type" the apparel grid is rebuilt from m_type, whatever mode the shop was
    /// opened in.
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "Open_show_type")
        {
            show_typeApparel(m_type);
        }
    }
}
