/*
 * Builds the showroom grid of compose entries the player has done at least once, each time the
 * panel is enabled. Layout works as in Gift_gui: init sizes the area and sets the column count and
 * spacing, and show_type fills the slots in order. Entries with tag 200 are never shown and are
 * not counted in the total. No locked tiles are made, so an empty result shows m_nullObj instead.
 * The progress bar and label show the shown entries as a share of that total.
 */
using UnityEngine;


using System.Collections.Generic;

using Data;





public class Showroom_gui : MonoBehaviour 

{

    public GameObject m_pack_res;



    public GameObject m_lock_res;



    public GameObject m_root;

    public GameObject m_drag_view;



    public string m_callName;



    private int m_HmaxCount;



    public float m_offsetX = 143f;



    private List<Vector3> m_pos = new List<Vector3>();



    public GameObject m_schedule;

    public GameObject m_scheduleNum;

    /// <summary>
    /// Placeholder shown only when no tile is placed.
    /// </summary>
    public GameObject m_nullObj;//NULL obj



    void Start() 

    {

        float width = sys._instance.m_phoneViewWid;



        float height = 834.24f;

        m_root.GetComponent<UIPanel>().SetRect(0, height * -0.5f - 30, width - 20, height);







    }



    void OnEnable() 

    {

        // Hidden first so it stays visible only if this rebuild places nothing.
        m_nullObj.SetActive(false);



        show_type(30);

    }



    /// <summary>
    /// Same layout as Gift_gui. At width 400 the root x is -190, the drag width is 380, there are 2
    /// columns, and m_offsetX = 145 + (380 - 286) / 2 = 192.
    /// </summary>
    void init() 

    {

        float width = sys._instance.m_phoneViewWid;





        if (width / 960f <= 0.5f)

        {

            m_root.transform.localPosition = new Vector3(-((width - 20) / 2), 0, 0);

            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((width - 20) * 0.5f, 0);

        }

        else

        {

            m_root.transform.localPosition = new Vector3(-(width / 2) + 22.0f, 0, 0);

            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((width - 20) * 0.5f, 0);

        }

        m_drag_view.transform.localPosition = new Vector3(-((width - 20) / 2), m_root.transform.localPosition.y, 0);



        int dragWidth = (int)(width - 20);

        int dragHeight = 50 + 150 * 5+35;



        

        m_drag_view.GetComponent<UISprite>().width = dragWidth;

        m_drag_view.GetComponent<UISprite>().height = dragHeight;

        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(dragWidth, dragHeight);

        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(dragWidth / 2, dragHeight / -2);



        m_HmaxCount = dragWidth / 145;



        m_offsetX = 145 + (dragWidth - m_HmaxCount * 143) / m_HmaxCount;



    }





    /// <summary>

    /// 拿資料生成道具箱

    /// </summary>

    void show_type(int type)

    {



        // Passes the list type to ShopManager before the grid is rebuilt.
        ShopManager._instance.setStartType(type);



        if (m_root.GetComponent<SpringPanel>() != null)

        {

            m_root.GetComponent<SpringPanel>().enabled = false;

        }

        sys._instance.remove_child(m_root);

        init();

        int cnt = 0;



        List<int> ComposeList = game_data._instance.get_composeList();





        m_pos.Clear();





        // The total excludes tag 200. With 8 countable entries, 4 of them held, and a parent width
        // of 600, the bar becomes 300 wide and the label reads 50%.
        float ls_cnt = ComposeList.FindAll(id => game_data._instance.get_t_compose(id).tag != 200).Count;



        int yStart = 0;



        // Slots are made for every compose entry, including tag 200 and unheld ones, so there are
        // always enough.
        for (int i = 0; i * m_HmaxCount < ComposeList.Count; i++) 

        {

            for (int j = 0; j < m_HmaxCount; j++) 

            {

                m_pos.Add(new Vector3(m_offsetX * j, -(214 * yStart) - 30, 0));

            }

            yStart += 1;

        }



        for (int i = 0; i < ComposeList.Count; i++) 

        {

            int m_id = ComposeList[i];

            s_t_compose item = game_data._instance.get_t_compose(m_id);



            // The held count comes from the behaviour counter keyed by the id string, not from the
            // item counter used in Gift_gui.
            int value = game_player._instance.get_Behavior_num(m_id.ToString());



            if (value <= 0)

                continue;

            // Tag 200 entries are never shown and are left out of ls_cnt, so they do not lower
            // the percentage.
            if (item.tag == 200) //不生成寶寶專屬

            {

                continue;

            }



            GameObject obj = (GameObject)GameObject.Instantiate(m_pack_res);

            obj.transform.name = item.id.ToString();



            obj.transform.parent = m_root.transform;





              obj.transform.localPosition = m_pos[cnt];

            obj.transform.localScale = new Vector3(1, 1, 1);

            obj.transform.localEulerAngles = new Vector3(0, 0, 0);

            obj.SetActive(true);





            // Passes false because only held entries reach this point.
            obj.GetComponent<pack_res>().InitCompose(item, cnt, false);



            cnt++;



            int stage = (cnt - 1) / m_HmaxCount;



            if (stage < 5)

            {



                obj.GetComponent<UISprite>().alpha = 0;

                sys._instance.add_pos_anim(obj, 0.6f, new Vector3(0, 100, 0), cnt * 0.1f);

                sys._instance.add_alpha_anim(obj, 0.6f, 0, 1.0f, cnt * 0.1f);



            }

        }



        if (cnt <= 0)
        {
            m_nullObj.SetActive(true);
        }

        m_schedule.GetComponent<UISprite>().width = (int)(m_schedule.transform.parent.GetComponent<UISprite>().width * (cnt / ls_cnt));
        m_scheduleNum.GetComponent<UILabel>().text = Mathf.RoundToInt(((cnt / ls_cnt)) * 100) + "%";



        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () =>

        {



            sys._instance.play_sound("sound/Others/Page Jump-1");



        }));



        Resources.UnloadUnusedAssets();

       



    }

}
