/*
 * Drives the calendar page. Each time it is enabled it reads the current game date, attaches a
 * CalendarDaysData to every child of the day grid once, and fills those cells with the 42-day list
 * from CalendarManager. It also fills the month-year header and three tip labels from localised
 * text, the days played and the GoodFeeling value. Days outside the game month are drawn in grey.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CalendarPart : MonoBehaviour
{
    /// <summary> 日期集合 </summary>
    public Transform m_dyasObj;
    /// <summary> 提示语 </summary>
    public UILabel m_DateHub;
    public Transform m_Tips;
    public Transform m_Date;
    public Transform m_Week;

    DateTime m_selectDT = DateTime.Today;
    DateTime m_GameDateTime;

    /// <summary>
    /// Filled once from the children of m_dyasObj; their order is the order in which dates are
    /// written into cells.
    /// </summary>
    readonly List<CalendarDaysData> _daysPool = new List<CalendarDaysData>(); // 编辑器中存储的日期格子

    private void OnEnable()
    {
        m_selectDT = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt("DaysOfGameOperation"));
        m_GameDateTime = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt("DaysOfGameOperation"));
        // The pool is built only on the first enable, so later enables reuse the same components
        // instead of adding more.
        if (_daysPool.Count <= 0)
        {
            DayGenerator();//创建预制体列表
        }
        Init();

        // Depends on CalendarManager._instance having been set by its Awake.
        RefreshDays(CalendarManager._instance.Days(m_GameDateTime));//切换按日期按钮或者下滑关闭刷新
        m_DateHub.text = string.Format("{0}  {1}", game_data._instance.get_t_language("data_Month" + m_GameDateTime.Month.ToString()), m_GameDateTime.Year.ToString());

        m_Tips.Find("Tips1").GetComponent<UILabel>().text = game_data._instance.get_t_language("data_schedule1");
        m_Tips.Find("Tips2").GetComponent<UILabel>().text = string.Format(game_data._instance.get_t_language("data_schedule2"), PlayerPrefs.GetInt("DaysOfGameOperation"));
        m_Tips.Find("Tips3").GetComponent<UILabel>().text = string.Format(game_data._instance.get_t_language("data_schedule3"), TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling));
    }

    private void Init()
    {
        float phoneViewWid = sys._instance.m_phoneViewWid;//手机画面一半的宽度。
        float phoneViewHeight = sys._instance.m_phoneViewHegith;//手机画面一半的长度。
    }

    /// <summary>
    /// Maps an index onto its neighbours in a ring of 20: 0 yields {19, 0, 1}, 19 yields {18, 19,
    /// 0}, and 5 yields {4, 5, 6}.
    /// </summary>
    private int[] NeighborIndices(int id)//返回循环序列中前后相邻的索引
    {
        if (id == 0)
        {
            return new int[] { 19, 0, 1 };
        }
        else if (id == 19)
        {
            return new int[] { 18, 19, 0 };
        }
        else
        {
            return new int[] { id - 1, id, id + 1 };
        }
    }

    private void DayGenerator()//手动创建天数预制体。
    {
        foreach (Transform item in m_dyasObj)
        {
            _daysPool.Add(item.gameObject.AddComponent<CalendarDaysData>());
        }
    }

    private void RefreshDays(List<DateTime> dateTimes)
    {
        // The loop walks the pool, not the list, so dateTimes must hold at least as many entries
        // as there are cells; Days returns 42.
        for (int i = 0; i < _daysPool.Count; i++)
        {
            Color fontColor = Color.black;
            // Only the month number is compared, so cells from the previous or next month get grey
            // text.
            if (dateTimes[i].Month != m_selectDT.Month)
            {
                fontColor = Color.gray;
            }
            _daysPool[i].SetDay(dateTimes[i], fontColor);//挨个切换日期顺序
        }
    }
}
