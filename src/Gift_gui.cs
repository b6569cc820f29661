/*
 * Builds the scrollable grid of gift item tiles each time this panel is enabled. show_type first
 * clears the old tiles and calls init, which sizes the drag area from the phone view width and
 * sets m_HmaxCount and m_offsetX. It then fills m_pos with slot positions that depend on those two
 * values, so init must run before that step. Items the player holds are placed first from
 * m_pack_res, and the rest follow from m_lock_res, so held items take the top slots. The progress
 * bar and percentage label show the share of held items, then a page sound is played after a short
 * delay.
 */
using UnityEngine;


using System.Collections.Generic;

using Data;





public class Gift_gui : MonoBehaviour 

{

    /// <summary>
    /// Template cloned for each item whose held count is above zero; m_lock_res below is cloned for
    /// each item with a count of zero or less.
    /// </summary>
    public GameObject m_pack_res;



    public GameObject m_lock_res;



    /// <summary>
    /// Parent of every tile. Start sets its panel rect, init sets its position and clip offset, and
    /// show_type removes its children before each rebuild.
    /// </summary>
    public GameObject m_root;

    public GameObject m_drag_view;



    public string m_callName;



    /// <summary>
    /// Columns per row, set by init. show_type uses it both to lay out the slots and to find each
    /// tile's row.
    /// </summary>
    private int m_HmaxCount; 



    /// <summary>
    /// The inspector value is overwritten by init before any tile is placed.
    /// </summary>
    public float m_offsetX = 143f;



    /// <summary>
    /// Slot positions indexed by placement order (cnt), rebuilt on every show_type.
    /// </summary>
    private List<Vector3> m_pos = new List<Vector3>();



    /// <summary>
    /// Bar whose width becomes the held fraction of its parent sprite's width.
    /// </summary>
    public GameObject m_schedule;

    public GameObject m_scheduleNum;



    /// <summary>
    /// Unity calls OnEnable before Start, so the first grid is built before this rect is set. The
    /// rect is 834.24 high, centred 30 below the origin, and 20 narrower than the view.
    /// </summary>
    void Start() 

    {

        float width = sys._instance.m_phoneViewWid;



        float height = 834.24f;

        m_root.GetComponent<UIPanel>().SetRect(0, height * -0.5f-30, width -20, height);



    }









    /// <summary>
    /// Rebuilds on every activation, always with item list type 30.
    /// </summary>
    void OnEnable() 

    {

        show_type(30);

    }



    /// <summary>
    /// The two branches differ only in the root's x position. For a view 480 wide or less the root
    /// sits at -(width-20)/2; otherwise it sits at -(width/2)+22, so at width 960 it is at -458.
    /// </summary>
    void init() 

    {

        float width = sys._instance.m_phoneViewWid;



        if(width / 960f <= 0.5f)

        {

            m_root.transform.localPosition = new Vector3(-((width - 20) / 2), 0, 0);

            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((width - 20)*0.5f, 0);

        }

        else

        {

            m_root.transform.localPosition = new Vector3(-(width / 2) + 22.0f, 0, 0);

            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((width - 20) * 0.5f, 0);

        }

        m_drag_view.transform.localPosition = new Vector3(-((width - 20) / 2), m_root.transform.localPosition.y, 0);



        // Grid width leaves a 20 unit margin. At width 960 this gives dragWidth 940, 6 columns of
        // 145, and m_offsetX 145 + (940 - 858) / 6 = 158.
        int dragWidth = (int)(width -20);

        // 835 in total: 50, plus five rows of 150, plus 35.
        int dragHeight = 50 + 150 * 5+35;



        

        m_drag_view.GetComponent<UISprite>().width = dragWidth;

        m_drag_view.GetComponent<UISprite>().height = dragHeight;

        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(dragWidth, dragHeight);

        // Setting the centre to (w/2, -h/2) makes the box reach right and down from the drag
        // view's origin. The halves use integer division.
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(dragWidth / 2, dragHeight / -2);



        m_HmaxCount = dragWidth / 145;



        m_offsetX = 145 + (dragWidth - m_HmaxCount * 143) / m_HmaxCount;

    }



    /// <summary>
    /// Type -1 uses the two fixed ids 90001 and 90002; any other type asks game_data for that
    /// type's list.
    /// </summary>
    void show_type(int type) 

    {

        // Stops any spring motion left over from an earlier drag from moving the root while init
        // repositions it.
        if (m_root.GetComponent<SpringPanel>() != null) 

        {

            m_root.GetComponent<SpringPanel>().enabled = false;

        }

        sys._instance.remove_child(m_root);

        init();

        int cnt = 0;



        List<int> ItemList = new List<int>();



        if (type == -1) 

        {

            ItemList.Add(90001);

            ItemList.Add(90002);

        }

        else

        {

            ItemList = game_data._instance.get_itemList(type);

        }





        m_pos.Clear();



        // Stored as a float so cnt / ls_cnt below is a fractional division and not an integer one.
        float ls_cnt = ItemList.Count;



        int yStart = 0;



        // Adds whole rows until they cover every item. With 13 items and 6 columns, rows 0, 1 and
        // 2 are made, giving 18 slots. Each item takes at most one slot, so cnt stays inside
        // m_pos. Rows are 214 apart, starting at y -30.
        for (int i = 0; i * m_HmaxCount < ItemList.Count; i++) 

        {

            for (int j = 0; j < m_HmaxCount; j++) 

            {

                m_pos.Add(new Vector3(m_offsetX * j, -(214 * yStart) - 30, 0));

            }

            yStart += 1;

        }



        // First pass: held items only, so they take the lowest slot indices.
        for (int i = 0; i < ItemList.Count; i++) 

        {

            int m_id = ItemList[i];

            s_t_item item = game_data._instance.get_t_item(m_id);



            int value = game_player._instance.get_item_num(m_id.ToString());

            if (value <= 0)

                continue;





            GameObject obj = (GameObject)GameObject.Instantiate(m_pack_res);

            obj.transform.name = item.id.ToString();



            obj.transform.parent = m_root.transform;





              obj.transform.localPosition = m_pos[cnt];

            obj.transform.localScale = new Vector3(1, 1, 1);

            obj.transform.localEulerAngles = new Vector3(0, 0, 0);

            obj.SetActive(true);





            obj.GetComponent<pack_res>().initGift(item, cnt,false);



            cnt++;





            // Row of the tile just placed. Only the first five rows get the fade and slide. The
            // delay grows by 0.1 s per tile, so the 12th tile starts after 1.2 s.
            int stage = (cnt - 1) / m_HmaxCount;



            if (stage < 5)

            {



                obj.GetComponent<UISprite>().alpha = 0;

                sys._instance.add_pos_anim(obj, 0.6f, new Vector3(0, 100, 0), cnt * 0.1f);

                sys._instance.add_alpha_anim(obj, 0.6f, 0, 1.0f, cnt * 0.1f);



            }

        }



        // cnt counts only held items at this point. With 4 of 10 held and a parent width of 500,
        // the bar is 200 wide and the label reads 40%.
        m_schedule.GetComponent<UISprite>().width = (int)(m_schedule.transform.parent.GetComponent<UISprite>().width * (cnt / ls_cnt));

        m_scheduleNum.GetComponent<UILabel>().text = Mathf.RoundToInt(((cnt / ls_cnt)) * 100) + "%";



        // The sound fires 0.2 s later through a coroutine started on this component.
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () =>

        {

            sys._instance.play_sound("sound/Others/Page Jump-1");

        }));



        // Second pass: items held zero times or fewer. cnt carries on from the first pass, so
        // these fill the slots after the held items and their animation delays keep growing.
        for (int i = 0; i < ItemList.Count; i++)

        {

            int m_id = ItemList[i];

            s_t_item item = game_data._instance.get_t_item(m_id);



            int value = game_player._instance.get_item_num(m_id.ToString());

            if (value > 0)

                continue;



            GameObject obj = (GameObject)GameObject.Instantiate(m_lock_res);

            obj.transform.name = item.id.ToString();



            obj.transform.parent = m_root.transform;





            obj.transform.localPosition = m_pos[cnt];

            obj.transform.localScale = new Vector3(1, 1, 1);

            obj.transform.localEulerAngles = new Vector3(0, 0, 0);

            obj.SetActive(true);





            obj.GetComponent<pack_res>().initGift(item, cnt, true);



            cnt++;





            int stage = (cnt - 1) / m_HmaxCount;



            if (stage < 5)

            {



                obj.GetComponent<UISprite>().alpha = 0;

                sys._instance.add_pos_anim(obj, 0.6f, new Vector3(0, 100, 0), cnt * 0.1f);

                sys._instance.add_alpha_anim(obj, 0.6f, 0, 1.0f, cnt * 0.1f);



            }

        }







        Resources.UnloadUnusedAssets();



    }

}
