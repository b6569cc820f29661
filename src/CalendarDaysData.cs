/*
 * Fills one calendar cell: it shows the day number in the given colour, remembers the date, and
 * marks the cell when it matches the current game date.
 */
using System;
using UnityEngine;

public class CalendarDaysData : MonoBehaviour
{
    public DateTime DateTime { set; get; }
    UILabel _text;

    private void Awake()
    {
        // Awake caches the label, so SetDay only works after this object has woken. It expects a
        // child named "date" with a UILabel.
        _text = transform.Find("date").GetComponent<UILabel>();
    }

    public void SetDay(DateTime dateTime, Color fontColor)
    {
        DateTime = dateTime;
        _text.text = dateTime.Day.ToString();
        _text.color = fontColor;

        DateTime today = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt("DaysOfGameOperation"));
        // Only year, month and day are compared, so any time-of-day part is ignored. The "taday"
        // child marker and the grey background appear only on the game's current day.
        if (dateTime.Year == today.Year && dateTime.Month == today.Month && dateTime.Day == today.Day)
        {
            transform.Find("taday").gameObject.SetActive(true);
            GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            transform.Find("taday").gameObject.SetActive(false);
            GetComponent<UISprite>().color = Color.white;
        }
    }
}
