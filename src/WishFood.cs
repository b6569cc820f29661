/*
 * Chooses the wished-for food and drink for the current time slot, saves them in PlayerPrefs, and
 * fills a wish page and a five-line daily tip panel. ShowWishFood must run before
 * OpenWishFoodPage. CurrentTime maps a time in seconds of the day onto slots, rolls new items once
 * per slot (tracked by m_foodTyge and the "WishFoodTyge" key) and returns the window text.
 * OpenWishFoodPage then picks the one-item or two-item layout from the keys that exist, and
 * closing restores whatever opened the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class WishFood : MonoBehaviour
{
    public string m_foodName;   //食物名字
    public string m_foodTime;   //愿望时间
    public int m_foodID;        //食物Di
    public int m_waterID;        //水ID
    public int m_foodTyge;      //食物类型
    /// <summary>
    /// Object hidden while the page is open and shown again on close.
    /// </summary>
    private GameObject m_callTarget;

    public static WishFood _instance;
    public GameObject m_WishFoodPage;

    public Transform m_Date;  //今日提示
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
        // Restoring the saved ids and slot type lets CurrentTime skip re-rolling a slot that was
        // already handled before a restart.
        if (PlayerPrefs.HasKey("WishFoodID"))
        {
            m_foodID = PlayerPrefs.GetInt("WishFoodID");
        }
        if (PlayerPrefs.HasKey("WishFoodTyge"))
        {
            m_foodTyge = PlayerPrefs.GetInt("WishFoodTyge");
        }

        if (PlayerPrefs.HasKey("WishWaterID"))
        {
            m_waterID = PlayerPrefs.GetInt("WishWaterID");
        }

    }

    public void ShowWishFood(int gameTime)
    {


        m_foodTime = CurrentTime(gameTime);

    }



    /// <summary>
    /// 打开当前愿望面板
    /// </summary>
    public GameObject OpenWishFoodPage(GameObject CallTarget)
    {
        m_callTarget = CallTarget;
        if (CallTarget != null)
        {
            m_callTarget.SetActive(false);
        }



        // Both keys are written together only by the slots that return two ranges joined by '/'.
        // The page expects m_foodTime from one of those slots, since a single range would leave
        // wishtime[1] out of range.
        if (PlayerPrefs.HasKey("WishFoodID") && PlayerPrefs.HasKey("WishWaterID"))
        {
            m_WishFoodPage.transform.Find("one").gameObject.SetActive(false);
            m_WishFoodPage.transform.Find("two").gameObject.SetActive(true);

            string[] wishtime = m_foodTime.Split('/');

            s_t_item item = game_data._instance.get_t_item(m_foodID);
            m_WishFoodPage.transform.Find("two/des1").GetComponent<UILabel>().text = item.name;
            m_WishFoodPage.transform.Find("two/time1").GetComponent<UILabel>().text = wishtime[0];
            m_WishFoodPage.transform.Find("two/icon1").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;

            item = game_data._instance.get_t_item(m_waterID);
            m_WishFoodPage.transform.Find("two/des2").GetComponent<UILabel>().text = item.name;
            m_WishFoodPage.transform.Find("two/time2").GetComponent<UILabel>().text = wishtime[1];
            m_WishFoodPage.transform.Find("two/icon2").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
            m_WishFoodPage.SetActive(true);
        }
        else if (PlayerPrefs.HasKey("WishWaterID") == false)
        {
            // Reached when there is no drink key, whether or not a food key exists, so the food is
            // shown alone from whatever m_foodID holds.
            s_t_item item = game_data._instance.get_t_item(m_foodID);
            m_WishFoodPage.transform.Find("one").gameObject.SetActive(true);
            m_WishFoodPage.transform.Find("two").gameObject.SetActive(false);
            m_WishFoodPage.transform.Find("one/des").GetComponent<UILabel>().text = item.name;
            m_WishFoodPage.transform.Find("one/time").GetComponent<UILabel>().text = m_foodTime;
            m_WishFoodPage.transform.Find("one/icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
            m_WishFoodPage.SetActive(true);
        }
        else if (PlayerPrefs.HasKey("WishFoodID") == false)
        {
            // Reached only when the drink key exists without a food key, so one of the three
            // layouts always runs.
            s_t_item item = game_data._instance.get_t_item(m_waterID);
            m_WishFoodPage.transform.Find("one").gameObject.SetActive(true);
            m_WishFoodPage.transform.Find("two").gameObject.SetActive(false);
            m_WishFoodPage.transform.Find("one/des").GetComponent<UILabel>().text = item.name;
            m_WishFoodPage.transform.Find("one/time").GetComponent<UILabel>().text = m_foodTime;
            m_WishFoodPage.transform.Find("one/icon").GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + item.icon) as Texture;
            m_WishFoodPage.SetActive(true);
        }

        // The tip panel is refreshed on every open, whichever layout was shown.
        OnUpdateDate();
        return m_WishFoodPage;
    }



    /// <summary>
    /// 跟新今日提示
    /// </summary>
    void OnUpdateDate()
    {

        // Five tip indices centred on the current task id; see TipIndices.
        int[] EveryDayTips = TipIndices(ManagerCtrl._instance.m_now_task.m_id);

        // After quotes are stripped, each entry splits on commas; part 0 fills the tip label and
        // part 1 its time label.
        string[] eventTip = game_data._instance.get_t_language("data_notice" + EveryDayTips[0].ToString()).Replace("\"", string.Empty).Split(',');
        m_Date.Find("Tips1").GetComponent<UILabel>().text = eventTip[0];
        m_Date.Find("time1").GetComponent<UILabel>().text = eventTip[1];

        eventTip = game_data._instance.get_t_language("data_notice" + EveryDayTips[1].ToString()).Replace("\"", string.Empty).Split(',');
        m_Date.Find("Tips2").GetComponent<UILabel>().text = eventTip[0];
        m_Date.Find("time2").GetComponent<UILabel>().text = eventTip[1];

        eventTip = game_data._instance.get_t_language("data_notice" + EveryDayTips[2].ToString()).Replace("\"", string.Empty).Split(',');
        m_Date.Find("Tips3").GetComponent<UILabel>().text = eventTip[0];
        m_Date.Find("time3").GetComponent<UILabel>().text = eventTip[1];

        eventTip = game_data._instance.get_t_language("data_notice" + EveryDayTips[3].ToString()).Replace("\"", string.Empty).Split(',');
        m_Date.Find("Tips4").GetComponent<UILabel>().text = eventTip[0];
        m_Date.Find("time4").GetComponent<UILabel>().text = eventTip[1];

        eventTip = game_data._instance.get_t_language("data_notice" + EveryDayTips[4].ToString()).Replace("\"", string.Empty).Split(',');
        m_Date.Find("Tips5").GetComponent<UILabel>().text = eventTip[0];
        m_Date.Find("time5").GetComponent<UILabel>().text = eventTip[1];


    }
    void OnClick(GameObject obj)
    {
        if (obj.name == "close")
        {
            // Falls back to the main training page when the page was opened without a caller.
            if (m_callTarget)
                m_callTarget.SetActive(true);
            else
            {
                m_callTarget = TrainMainPage._instance.m_gui;
                m_callTarget.SetActive(true);
            }
            m_WishFoodPage.SetActive(false);
        }
    }
    string CurrentTime(int time)
    {
        // time is seconds since midnight, so 34200 = 9.5 × 3600. Each branch re-rolls only when
        // m_foodTyge differs from its slot number, so repeated calls within one slot keep the same
        // wish.
        if (time <= 34200)//09：30分之前
        {
            if (m_foodTyge != 1)
            {
                // The drink comes from type-8 schedules active at 10:00 and the food from type-5
                // schedules active at 9:30, matching the two windows returned.
                time_actionmWishWater(36000, 8, ManagerCtrl._instance.m_schedule.m_schedules);
                time_action(34200, 5, ManagerCtrl._instance.m_schedule.m_schedules);
                Debug.Log(m_foodTime);
                Debug.Log(m_foodName);
                Debug.Log(m_foodID);
                PlayerPrefs.SetInt("WishWaterID", m_waterID);
                PlayerPrefs.SetInt("WishFoodID", m_foodID);
                m_foodTyge = 1;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "09:30~10:00/10:00~10:30";
        }
        else if (time <= 36000 && time > 34200)//10：00分之前
        {
            if (m_foodTyge != 2)
            {
                // Only the food key is dropped; the stored slot type is not written here, and
                // m_foodTyge is read back from it.
                PlayerPrefs.DeleteKey("WishFoodID");
                m_foodTyge = 2;
                m_foodTyge = PlayerPrefs.GetInt("WishFoodTyge");
            }
            return "10:00~10:30";
        }
        else if (time <= 45000 && time > 36000)//12：30分之前
        {
            if (m_foodTyge != 3)
            {
                // Food comes from type-5 schedules active at 12:30; the drink is a random type-21
                // item.
                time_action(45000, 5, ManagerCtrl._instance.m_schedule.m_schedules);
                RandomWishWater();
                PlayerPrefs.SetInt("WishWaterID", m_waterID);
                PlayerPrefs.SetInt("WishFoodID", m_foodID);
                m_foodTyge = 3;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "12:30~13:00/13:00~13:30";
        }
        else if (time <= 46800 && time > 45000)//13：00分之前
        {
            if (m_foodTyge != 4)
            {
                PlayerPrefs.DeleteKey("WishFoodID");
                m_foodTyge = 4;
                m_foodTyge = PlayerPrefs.GetInt("WishFoodTyge");
            }
            return "13:00~13:30";
        }
        else if (time <= 52200 && time > 46800)//14：30分之前
        {
            if (m_foodTyge != 5)
            {
                // Food comes from item type 22 with no drink, so the drink key is removed to get
                // the one-item layout.
                RandomWishFood(22);
                PlayerPrefs.DeleteKey("WishWaterID");
                PlayerPrefs.SetInt("WishFoodID", m_foodID);
                m_foodTyge = 5;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "14:30~15:00";
        }
        else if (time <= 64800 && time > 52200)//18：00分之前
        {
            if (m_foodTyge != 6)
            {
                // Food comes from item type 20, plus a random drink.
                RandomWishFood(20);
                RandomWishWater();
                PlayerPrefs.SetInt("WishWaterID", m_waterID);
                PlayerPrefs.SetInt("WishFoodID", m_foodID);
                m_foodTyge = 6;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "18:00~18:30/18:30~19:00";
        }
        else if (time <= 66600 && time > 64800)//18：30分之前
        {
            if (m_foodTyge != 7)
            {
                // The drink wished since 18:00 is kept; one is rolled only when that slot was missed.
                if (m_foodTyge != 6)
                {
                    RandomWishWater();
                    PlayerPrefs.SetInt("WishWaterID", m_waterID);
                }
                PlayerPrefs.DeleteKey("WishFoodID");
                m_foodTyge = 7;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "18:30~19:00";
        }
        else
        {
            // After 18:30 the next wish is the morning one, so this repeats the first slot and
            // returns its windows.
            if (m_foodTyge != 1)
            {
                time_actionmWishWater(36000, 8, ManagerCtrl._instance.m_schedule.m_schedules);
                time_action(34200, 5, ManagerCtrl._instance.m_schedule.m_schedules);
                Debug.Log(m_foodTime);
                Debug.Log(m_foodName);
                Debug.Log(m_foodID);
                PlayerPrefs.SetInt("WishWaterID", m_waterID);
                PlayerPrefs.SetInt("WishFoodID", m_foodID);
                m_foodTyge = 1;
                PlayerPrefs.SetInt("WishFoodTyge", m_foodTyge);
            }
            return "09:30~10:00/10:00~10:30";
        }
    }

    s_t_item RandomWishFood(int type)
    {//随机食物
        List<int> m_itemList = game_data._instance.get_itemList(type);   //有食物类的物品
        // Random.Range with int bounds excludes the maximum, so any index it gives is valid; the
        // list must hold at least one id.
        int rad = UnityEngine.Random.Range(0, m_itemList.Count);
        s_t_item t_item = game_data._instance.get_t_item(m_itemList[rad]);
        m_foodName = t_item.name;
        m_foodID = t_item.id;

        return t_item;
    }
    s_t_item RandomWishWater()
    {//随机水
        List<int> m_itemList = game_data._instance.get_itemList(21);   //有水类的物品
        int rad = UnityEngine.Random.Range(0, m_itemList.Count);
        s_t_item t_item = game_data._instance.get_t_item(m_itemList[rad]);
        m_waterID = t_item.id;
        return t_item;
    }
    /// <summary>
    /// 时间决定日程
    /// </summary>
    /// <param name="time">游戏时间</param>
    /// <param name="type">日程类型</param>
    /// <param name="m_schedules"></param>
    /// <returns></returns>
    bool time_action(int time, int type, List<s_t_schedule> m_schedules)//(开始时间，类型，m_schedules)
    {
        // Schedule hours are scaled by 3600 to compare with time. A schedule of the wanted type is
        // kept when start equals end, when start > end and start*3600 ≤ time, or when time lies
        // within start*3600 to end*3600. At 34200, for example, a 9-to-11 window is kept and a
        // 22-to-6 one is not. One kept schedule is drawn at random, and at least one must match.
        float m_timefloat = 3600;
        float m_time = time;
        List<s_t_schedule> m_schedule = new List<s_t_schedule>();
        for (int ii = 0; ii < m_schedules.Count; ii++)
        {
            if (m_schedules[ii].m_type == type)
            {
                if (m_schedules[ii].m_start_time != m_schedules[ii].m_end_time)
                {
                    if (m_schedules[ii].m_start_time > m_schedules[ii].m_end_time)
                    {
                        if (m_schedules[ii].m_start_time * m_timefloat > m_time) continue;
                    }
                    else
                    {
                        if (m_schedules[ii].m_start_time * m_timefloat > m_time || m_schedules[ii].m_end_time * m_timefloat < m_time) continue;
                    }
                }
                m_schedule.Add(m_schedules[ii]);
            }
        }
        s_t_schedule m_s_t_schedule = m_schedule[UnityEngine.Random.Range(0, m_schedule.Count)];
        m_foodID = m_s_t_schedule.m_cast_id_0;
        // Always false; the result is the food id set above.
        return false;
    }
    /// <summary>
    /// Same filter and random draw as time_action, but the chosen m_cast_id_0 becomes the drink id.
    /// </summary>
    bool time_actionmWishWater(int time, int type, List<s_t_schedule> m_schedules)//(开始时间，类型，m_schedules)
    {
        float m_timefloat = 3600;
        float m_time = time;
        List<s_t_schedule> m_schedule = new List<s_t_schedule>();
        for (int ii = 0; ii < m_schedules.Count; ii++)
        {
            if (m_schedules[ii].m_type == type)
            {
                if (m_schedules[ii].m_start_time != m_schedules[ii].m_end_time)
                {
                    if (m_schedules[ii].m_start_time > m_schedules[ii].m_end_time)
                    {
                        if (m_schedules[ii].m_start_time * m_timefloat > m_time) continue;
                    }
                    else
                    {
                        if (m_schedules[ii].m_start_time * m_timefloat > m_time || m_schedules[ii].m_end_time * m_timefloat < m_time) continue;
                    }
                }
                m_schedule.Add(m_schedules[ii]);
            }
        }
        s_t_schedule m_s_t_schedule = m_schedule[UnityEngine.Random.Range(0, m_schedule.Count)];
        m_waterID = m_s_t_schedule.m_cast_id_0;
        return false;
    }
    /// <summary>
    /// 查询该id的物品数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    int get_item_num(int id)
    {
        // Id 0 counts as one held item; other ids report the player's count, floored at 0.
        if (id == 0)
        {
            return 1;
        }
        int num = game_player._instance.get_item_num(id.ToString());
        return num > 0 ? num : 0;
    }
    /// <summary>
    /// Tips form a ring of 21 entries numbered 0 to 20, and the cases near either end wrap around:
    /// id 1 gives 20, 0, 1, 2, 3, while ids 2 to 18 take id-2 through id+2.
    /// </summary>
    int[] TipIndices(int id)
    {
        if (id == 0)
        {
            return new int[5] { 19, 20, 0, 1, 2 };
        }
        if (id == 1)
        {
            return new int[5] { 20, 0, 1, 2, 3 };
        }
        if (id == 19)
        {
            return new int[5] { 17, 18, 19, 20, 0 };
        }
        if (id == 20)
        {
            return new int[5] { 18, 19, 20, 0, 1 };
        }
        return new int[5] { id - 2, id - 1, id, id + 1, id + 2 };
    }
}
