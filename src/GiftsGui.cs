/*
 * Shows a horizontal strip of items of one type. open_shop waits, activates the panel and calls
 * show_type. show_type sizes the panel in init, places one slot every m_offsetX units from the
 * left edge, and creates a tile for each item id that passes the filters. init also shifts the
 * strip by a number of columns derived from ShopManager's used item index. select moves the
 * highlight to another category button and rebuilds the strip for the type named by that button,
 * and initBoothType creates those buttons with one of them highlighted from the start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Stores;

public class GiftsGui : MonoBehaviour {

    public GameObject m_boothRes;
    public GameObject m_boothRoot;
    public GameObject m_pack_res;
    public GameObject m_root;
    public GameObject m_drag_view;
    public UISprite m_frame;
    public GameObject m_selectedType;
    //位置结点
    private List<Vector3> m_pos = new List<Vector3>();

    //当前拍品的种类
    private int m_type = -1;

    /// <summary>
    /// Bottom gradient colour that normal gives to the labels of unselected buttons.
    /// </summary>
    private Color m_gray = new Color(168f/255f, 169f/255f, 171f/255f, 1);
    public float m_offsetX = 143f;

    //主面板滑动拉动后弹回
    private void updatePanelPosition(int type)
    {
        int usedIndex = ShopManager._instance.getUsedItemIndex(type);
        int itemLen = game_data._instance.get_itemList(type).Count;

        // The number of columns that fit in the frame, plus one.
        int oneline = (int)(m_frame.width / m_offsetX) + 1;
        int num = itemLen - usedIndex;

        // When the items from usedIndex onward fill fewer columns than the frame holds, the shift
        // is reduced so that the view ends full. With width 700, step 143 and 10 items, a used
        // index of 7 gives oneline 5, num 3, offsetIndex 2 and a shift of 5 columns; a used index
        // of 2 shifts by only 2.
        int offsetIndex = oneline - num;
        int outOfRangeNum = 0;
        if (offsetIndex > 0)
        {
            outOfRangeNum = usedIndex - offsetIndex;
            if (outOfRangeNum < 0)
            {
                outOfRangeNum = 0;
            }
        }
        else
        {
            outOfRangeNum = usedIndex;
        }

        // The clip offset and the root move by equal and opposite amounts, so the clipped view
        // slides along the strip. A 5-column shift moves both by 715.
        m_root.GetComponent<UIPanel>().clipOffset = new Vector2(m_offsetX * outOfRangeNum, -250);
        m_root.transform.localPosition = new Vector3(-m_offsetX * outOfRangeNum, 125f, 0);
    }
    void init(int type)
    {
        float viewWid = UIManager._instance.Device_Width;
        //根据手机的窗口调节panel的属性
        m_root.GetComponent<UIPanel>().SetRect(0f, 250f, viewWid, 250);
        updatePanelPosition(type);


        //拖动面板
        m_drag_view.GetComponent<UISprite>().width = (int)viewWid;
        // The drag collider matches the view width and is 250 high, with its centre placed 125 up.
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2((int)viewWid, 250);
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(0f, 125f);
    }
    void show_type(int type)
    {
        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }
        //刷新列表
        sys._instance.remove_child(m_root);

        init(type);

        int iNum = 0;
        List<int> itemIds = game_data._instance.get_itemList(type);

        m_pos.Clear();
        // Slots start 5 units inside the left edge of the device. A width of 720 gives x = -355,
        // then -212 and -69 with the default step.
        float startPos = (UIManager._instance.Device_Width * -0.5f) + 5f;
        int oneLinePos = 0;
        //位置信息计算
        for (int iIt = 0; iIt < itemIds.Count; iIt++)
        {
            m_pos.Add(new Vector3(startPos + (m_offsetX * (oneLinePos)), 95, 0));
            oneLinePos++;
        }

        // Skipped items take no slot, because iNum advances only when a tile is created, so the
        // shown tiles pack to the left.
        for (int iIt = 0; iIt < itemIds.Count; iIt++)
        {
            int itemId = itemIds[iIt];
			s_t_item item = game_data._instance.get_t_item(itemId);
            // For type 8, only items with type_ex 1 are shown. Items with isSexy above 0 are
            // hidden whenever m_review is 1.
            if (type == 8) {
                if(item.type_ex != 1)
                {
                    continue;
                }
            }
			if(game_data._instance.m_review == 1 && item.isSexy > 0)
			{
				continue;
			}
            int itemNum = game_player._instance.get_item_num(itemId.ToString());
            //实例化一个包裹资源
			GameObject tem = UnityEngine.Object.Instantiate(m_pack_res) as GameObject;
			tem.name = item.id.ToString();
            tem.transform.parent = m_root.transform;
			tem.transform.localPosition = m_pos[iNum];
            tem.transform.localScale = new Vector3(1, 1, 1);
            tem.transform.localEulerAngles = new Vector3(0, 0, 0);
            tem.SetActive(true);
			// Each tile receives its item id and its index in the strip.
			tem.GetComponent<pack_res>().init(item.id,iNum);
            iNum++;
        }

        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, ()=>{
            sys._instance.play_sound( "sound/Others/Page Jump-1");
        }));

		Resources.UnloadUnusedAssets();
    }

    //点击事件
    void click(GameObject obj)
    {
        if (obj.transform.name == "close")
        {
            GiftManagerPage._instance.CloseGiftGUI();
        }
    }
    //设置物体为一般状态
    void normal(GameObject obj)
    {
        obj.GetComponent<UIButton>().enabled = true;
        obj.GetComponent<UISprite>().enabled = true;
        obj.GetComponent<UIButton>().normalSprite = "ctg_ui_036";
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_036";
        obj.GetComponent<BoxCollider>().enabled = true;

        obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = true;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
        obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = m_gray;
        obj.transform.Find("Label").GetComponent<UILabel>().color = new Color(0f, 1f, 1f, 1f);
    }
    //设置物体选中状态
    void select(GameObject obj)
    {
        // The previously selected button, if there is one, is restored to its normal look before
        // the new one is marked.
        if (m_selectedType)
        {
            normal(m_selectedType);
        }
        obj.GetComponent<UIButton>().enabled = false;
        obj.GetComponent<UISprite>().spriteName = "ctg_ui_001";
        obj.GetComponent<BoxCollider>().enabled = false;

        obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = false;
        obj.transform.Find("Label").GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);

        m_selectedType = obj;
        // The button's name is its category type, as set in initBoothType. A name that is not an
        // integer makes int.Parse throw.
        m_type = int.Parse(obj.name);
        // The root's y is set to 0 here, but init sets the root's position again through
        // updatePanelPosition during show_type.
        m_root.transform.localPosition = new Vector3(m_root.transform.localPosition.x, 0f);
        show_type(m_type);
    }

    //初始化子分类
    void initBoothType(List<sBoothTypes> boothType, int type)
    {
        int iNum = 0;
        int viewWid = UIManager._instance.Device_Width;
        m_boothRoot.GetComponent<UIPanel>().SetRect(viewWid / 2 , 0f,viewWid, 400f);

        //创建几个分类按钮
        foreach (sBoothTypes itType in boothType)
        {
            GameObject boothType_res = UnityEngine.Object.Instantiate(m_boothRes) as GameObject;
            boothType_res.transform.parent = m_boothRoot.transform;
            // Buttons are spaced a quarter of the view width apart. The button whose position in
            // the list equals type starts selected, matched by position rather than by its iType.
            boothType_res.transform.localPosition = new Vector3((viewWid/4*iNum), -590, 0);
            boothType_res.transform.localEulerAngles = Vector3.zero;
            boothType_res.transform.localScale = Vector3.one;
            boothType_res.name = itType.iType.ToString();
            boothType_res.SetActive(true);
            boothType_res.transform.Find("Label").GetComponent<UILabel>().text = itType.sName;

            //添加默认选中项
            if (iNum == type)
            {
                m_selectedType = boothType_res;
                boothType_res.transform.GetComponent<UISprite>().spriteName = "ctg_ui_001";
                boothType_res.transform.GetComponent<BoxCollider>().enabled = false;
                boothType_res.transform.Find("Label").GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
            }
            iNum++;
        }
    }
    public IEnumerator open_shop(int startType , int time)
    {
        // Waits time seconds before storing startType, showing the panel and building the strip,
        // so it has to run through StartCoroutine.
        yield return new WaitForSeconds(time);

        m_type = startType;

        gameObject.SetActive(true);

        show_type(startType);

    }
}
