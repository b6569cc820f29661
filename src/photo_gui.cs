/*
 * Shows a pose gallery as a grid of item cells beside a column of type tabs. Start fits the
 * clipping panel to the screen width and opens the gallery with one tab, Pose. open_shop builds
 * the tabs and calls show_type, which clears the grid, redoes the layout in init and places one
 * cell per item that passes the filters. select switches tabs by the number in a tab's name.
 * Closing, or a "use_item" message while shown, hides the gallery and shows photo_page's m_gui
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class photo_gui : MonoBehaviour, IMessage
{
    // 画廊
    public GameObject m_boothRes;

    public GameObject m_boothRoot;
    /// <summary>
    /// 包裹
    /// </summary>
    public GameObject m_pack_res; //包裹资源

    public GameObject m_root;
    public GameObject m_drag_view;
    public string m_callName;
    /// <summary>
    /// Cells per row, computed in init from the screen width.
    /// </summary>
    int m_HmaxCount;

    public UILabel m_gold; //金币

    public UILabel m_dia; //宝石

    public GameObject m_selectedType;

    /// <summary>
    /// Grid slot positions built by show_type, one full row at a time.
    /// </summary>
    List<Vector3> m_pos = new List<Vector3>();

    private Color m_gray = new Color(168f / 255f, 169f / 255f, 171f / 255f);
    /// <summary>
    /// Column spacing; init stretches 143 so that a row fills the width.
    /// </summary>
    public float m_offsetX = 143;

    // Use this for initialization
    void Start()
    {
        float width = sys._instance.m_phoneViewWid;
        float disY = 834.24f;

        // The panel is 834.24 high, centred vertically, and as wide as the phone view.
        m_root.GetComponent<UIPanel>().SetRect(0, disY * -0.5f, width, disY);

        List<sBoothTypes> boothType = new List<sBoothTypes>();
        sBoothTypes tBoothType;

        tBoothType = new sBoothTypes();
        tBoothType.sName = "Pose";
        tBoothType.iType = (int)eItemType.POSE;
        boothType.Add(tBoothType);

        open_shop(boothType, (int)eItemType.POSE);

        cmessage_center._instance.add_handle(this);
    }

    /// <summary>
    /// Refreshes the gold and diamond labels each time the gallery is shown.
    /// </summary>
    public void OnEnable()
    {
        m_gold.text = game_player._instance.get_gold().ToString();
        m_dia.text = game_player._instance.get_dia().ToString();
    }

    void OnDestroy()
    {
        cmessage_center._instance.remove_handle(this);
    }

    void init()
    {
        float width = sys._instance.m_phoneViewWid;

        // The grid starts 110 units right of the left screen edge; a clipOffset of half the width
        // lines the clip rect up with it.
        m_root.transform.localPosition = new Vector3(110 - width/2, 0f, 0f);
        m_root.GetComponent<UIPanel>().clipOffset = new Vector2(width*0.5f, 0);

        m_drag_view.transform.localPosition = new Vector3(110 - width/2, m_root.transform.localPosition.y, 0f);

        int width1 = (int)(width - 110f);
        int height1 = 834 + 1;
        m_drag_view.GetComponent<UISprite>().width = width1;
        m_drag_view.GetComponent<UISprite>().height = height1;
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(width1, height1);
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(width1/2, height1/-2);

        int height2 = (UnityEngine.Screen.height - 105 - 20);

        // Example with width 1080: width1 is 970, and 6 columns of 143 use 858. The 112 left over,
        // split by integer division, gives 18 each, so m_offsetX becomes 161.
        m_HmaxCount = width1/143;
        int vMaxCount = height2/214;
        m_offsetX = 143 + (width1 - m_HmaxCount*143)/m_HmaxCount;
    }

    void show_type(int type)
    {
        // 复位
        ShopManager._instance.setStartType(type);
        // A running SpringPanel is switched off so it cannot keep moving the panel while the cells
        // are rebuilt.
        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }
        sys._instance.remove_child(m_root);
        init();
        int i = 0;
        List<int> itemIds;
        // Type -1 shows the two fixed items 90001 and 90002 instead of the table list.
        if (type == -1)
        {
            itemIds = new List<int>();
            itemIds.Add(90001);
            itemIds.Add(90002);
        }
        else
        {
            itemIds = game_data._instance.get_itemList(type);
        }

        // 初始化坐标
        m_pos.Clear();
        int j = 0;
        int ii = 0;
        // Slots are added a full row at a time, so 7 items with 6 per row give 12 slots on rows at
        // y 0 and -214. Every placed cell therefore has a slot.
        while (ii< itemIds.Count)
        {
            for (int z = 0; z < m_HmaxCount; ++z)
            {
                m_pos.Add(new Vector3(m_offsetX * z, -214 * j, 0f));
            
                ++ii;
            }
            ++j;
        }

        // i counts only placed cells, so skipped items leave no gap in the grid.
        for (int k = 0; k < itemIds.Count; k++)
        {
            int tItemId = itemIds[k];
            s_t_item s = game_data._instance.get_t_item(tItemId);

            //大腿只显示丝袜类
            if (type == (int)eItemType.UNIONTHING && s.type_ex != (int)eOldItemType.Old2)
            {
                continue;
            }

            // While m_review is 1, items with isSexy above 0 are left out.
            if (game_data._instance.m_review == 1 && s.isSexy > 0)
            {
                continue;
            }

            int num = game_player._instance.get_item_num(tItemId.ToString());

            var tObj = Instantiate(m_pack_res);
            tObj.name = s.id.ToString();

            tObj.transform.parent = m_root.transform;
            tObj.transform.localPosition = m_pos[i];
            tObj.transform.localScale = new Vector3(1f, 1f, 1f);
            tObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            tObj.SetActive(true);
            tObj.GetComponent<pack_res>().init(s.id, i);
            // Only the first 5 rows animate. Each of those cells starts invisible, then slides and
            // fades in over 0.6 s, delayed 0.1 s per placed cell, so cell 12 starts at 1.2 s.
            // Later rows appear at once.
            int temp_hang = i/m_HmaxCount;
            if (temp_hang < 5)
            {
                tObj.GetComponent<UISprite>().alpha = 0;
                sys._instance.add_pos_anim(tObj, 0.6f, new Vector3(0, 100f, 0), i*0.1f);
                sys._instance.add_alpha_anim(tObj, 0.6f, 0, 1f, i*0.1f);
            }
            i++;
        }
    }

    void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            gameObject.SetActive(false);
            photo_page._instance.m_gui.SetActive(true);
        }
    }

    /// <summary>
    /// Restores a tab to its clickable look: button, sprite and collider on, and a label gradient
    /// from white to m_gray.
    /// </summary>
    void normal(GameObject obj)
    {
        obj.GetComponent<UIButton>().enabled = true;
        obj.GetComponent<UISprite>().enabled = true;
        obj.GetComponent<UIButton>().normalSprite = "lmjm_003";
        obj.GetComponent<UISprite>().spriteName = "lmjm_003";
        obj.GetComponent<BoxCollider>().enabled = true;
        obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = true;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = m_gray;
    }

    /// <summary>
    /// Selects the tab object named "8", which shows item type 8.
    /// </summary>
    void showRecharge()
    {
        select(transform.Find("select/8").gameObject);
    }

    /// <summary>
    /// Makes obj the active tab and restores the previous tab through normal. It turns off obj's
    /// button, sprite and collider so it cannot be pressed again, moves the grid back to y 0 and
    /// shows the item type named by obj.
    /// </summary>
    void select(GameObject obj)
    {
        if (m_selectedType)
        {
            normal(m_selectedType);
        }

        obj.GetComponent<UIButton>().enabled = false;
        obj.GetComponent<UISprite>().spriteName = string.Empty; //缩短界面时，这个背景是不需要的啦
        obj.GetComponent<BoxCollider>().enabled = false;
        obj.GetComponent<UISprite>().enabled = false;
        obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = false;
        m_selectedType = obj;

        m_root.transform.localPosition = new Vector3(m_root.transform.localPosition.x, 0);
        show_type(int.Parse(obj.name));
    }

    void IMessage.net_message(s_net_message message)
    {
    }

    /// <summary>
    /// Stacks one tab per entry, 70 units apart, from y 10 downward. Each tab is named with its
    /// item type number, which select parses. The first tab becomes m_selectedType with its
    /// background hidden.
    /// </summary>
    void initBoothType(List<sBoothTypes> boothType, int type)
    {
        sys._instance.remove_child(m_boothRoot);
        int i = 0;
        int index = 0;
        foreach (sBoothTypes d in boothType)
        {
            //最开始的项
            GameObject obj_mask_cell = Instantiate(m_boothRes);
            obj_mask_cell.transform.parent = m_boothRoot.transform;
            obj_mask_cell.transform.localPosition = new Vector3(0, 10 - 70*i, 0f);
            obj_mask_cell.transform.localEulerAngles = Vector3.zero;
            obj_mask_cell.transform.localScale = Vector3.one;
            obj_mask_cell.name = d.iType.ToString();
            obj_mask_cell.SetActive(true);
            obj_mask_cell.transform.Find("Label").GetComponent<UILabel>().text = d.sName;
            if (i == index)
            {
                m_selectedType = obj_mask_cell;
                obj_mask_cell.transform.GetComponent<UISprite>().enabled = false;
            }
            i++;
        }
    }

    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        initBoothType(boothType, startType);
        gameObject.SetActive(true);
        show_type(startType);
    }

    /// <summary>
    /// Hides the gallery and removes both the item cells and the tabs.
    /// </summary>
    public void close_shop()
    {
        gameObject.SetActive(false);
        sys._instance.remove_child(m_root);

        sys._instance.remove_child(m_boothRoot);
    }

    /// <summary>
    /// Reacts only while the gallery is visible: a used item closes it and returns to photo_page.
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (gameObject.activeSelf && message.m_type == "use_item")
        {
            gameObject.SetActive(false);
            photo_page._instance.m_gui.SetActive(true);
        }
    }
}
