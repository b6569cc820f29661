/*
 * Keeps one reachable instance that opens and closes the calendar page and builds the date lists
 * it shows. OpenCalendarPage hides the caller's UI and remembers it. A click on "close" shows that
 * caller again, or the train main page's GUI when none was stored, then hides the calendar. Days
 * builds a fixed 42-entry grid for a month, Months the twelve month starts of a year, and Years a
 * twelve-year span.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CalendarManager : MonoBehaviour
{
    public static CalendarManager _instance;
    public GameObject m_calendarPage;
    public GameObject m_callTarget { get; private set; }

    private void Awake()
    {
        // Only the first instance registers, so later copies leave _instance pointing at the
        // first.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary> 打开  </summary>
    public GameObject OpenCalendarPage(GameObject CallTarget)
    {
        // The caller is stored even when it is null. OnClick treats null as a fall back to the
        // train main page's GUI.
        m_callTarget = CallTarget;
        if (CallTarget != null)
        {
            m_callTarget.SetActive(false);
        }

        m_calendarPage.SetActive(true);
        return m_calendarPage;
    }

    private void OnClick(GameObject obj)
    {
        if (obj.name == "close")
        {
            if (m_callTarget)
            {
                m_callTarget.SetActive(true);
            }
            else
            {
                m_callTarget = TrainMainPage._instance.m_gui;
                m_callTarget.SetActive(true);
            }
            m_calendarPage.SetActive(false);
        }
    }

    /// <summary> 获得当月集合  </summary>
    public List<DateTime> Days(DateTime month)
    {
        Debug.Log(month);
        List<DateTime> days = new List<DateTime>();
        // Example: when the 1st is a Wednesday, _fromDay is 3. Three days from the previous month
        // lead the list, followed by 39 days starting on the 1st, for 3 + 39 = 42.
        DateTime first = new DateTime(month.Year, month.Month, 1);//首天
        DayOfWeek _day = first.DayOfWeek;//首天周期
        int _fromDay = (int)_day;
        if(_fromDay.Equals(0))
        {
            // Sunday maps to 7 rather than 0, so a month starting on Sunday still opens with a
            // full week of the previous month and the count stays at 42.
            _fromDay = 7;//周日从0到7
        }

        //上个月的时间获取
        for (var i = _fromDay; i > 0; i--)//按周日的记录，首天是周几就往上顺几天
        {
            days.Add(first.AddDays(-i));
        }
        //这个月的时间获取
        for (var i = 0; i < 42 - _fromDay; i++)//42-首天的周期开始记录
        {
            days.Add(first.AddDays(i));
        }

        return days;
    }

    /// <summary> 获得月  </summary>
    public List<DateTime> Months(DateTime year)
    {
        List<DateTime> months = new List<DateTime>();
        DateTime first = new DateTime(year.Year, 1, 1);
        months.Add(first);
        for (var i = 1; i < 12; i++)
        {
            months.Add(first.AddMonths(i));
        }
        return months;
    }
    /// <summary> 获得年  </summary>
    public List<DateTime> Years(DateTime year)
    {
        List<DateTime> years = new List<DateTime>();
        // Produces the five years before the given one, then that year and the six after it:
        // twelve dates, each keeping the given month and day.
        for (var i = 5; i > 0; i--)
        {
            years.Add(year.AddYears(-i));
        }
        for (var i = 0; i < 7; i++)
        {
            years.Add(year.AddYears(i));
        }
        return years;
    }

    /// <summary> 负责处理某一天是周几  </summary>
    DayOfWeek WeekFromDay(int _year, int _month)//1号在周几
    {
        // Builds a "year/month/day" string and parses it with the current culture.
        return DateTime.Parse(_year + "/" + _month + "/" + 1).DayOfWeek;
    }

    DayOfWeek WeekTodayDay(int _year, int _month, int _day)//某天在周几
    {
        return DateTime.Parse(_year + "/" + _month + "/" + _day).DayOfWeek;
    }

    /// <summary> 返回这个月有几天  </summary>
    public int DaysFromMonth(int _year, int _month)
    {
        return DateTime.DaysInMonth(_year, _month);
    }

    /// <summary> 返回这个月前面月的天数  </summary>
    public int LastFromMonth(int _year, int _month)
    {
        // January wraps to December of the previous year: treating it as month 13 of the year
        // before makes the call below read month 12.
        if (_month == 1)
        {
            _year--;
            _month = 13;
        }
        return DateTime.DaysInMonth(_year, _month - 1);
    }
}
