/*
 * Builds a 42-cell month grid of TDayItem cells, six rows of seven, starting from the week that
 * contains the first of the month. It also formats a selected date with its weekday and lunar
 * month and day. Every created cell is kept in itemCache so ClearSelected can deselect all of
 * them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TCalendar : MonoBehaviour
{
    private const int _totalDateNum = 42;
    private DateTime _dateTime;
    public UILabel YearAndMonth;
    public UILabel FormatDate;
    public GameObject Days;
    public GameObject DayItemPrefab;

    private Vector3 startPos = new Vector3(-306,0,0);
    private List<GameObject> _itemCache = new List<GameObject>();

    public List<GameObject> itemCache
    {
        get { return _itemCache;}
        set { _itemCache = value; }
    }

    public void CreateCalendar(DateTime time)
    {
        _dateTime = time;
        DateTime firstdayofMonth = _dateTime.AddDays(-(_dateTime.Day - 1));
        int firstweekofMonth = CalendarUtil.GetWeekInt(firstdayofMonth.DayOfWeek);
        DateTime DayofMonth = new DateTime();
        for (int i = 0; i < _totalDateNum; i++)
        {
            // Cell i shows the first of the month plus (i - w + 1) days, where w is CalendarUtil's
            // number for that weekday, so the first of the month lands in cell w - 1.
            DayofMonth = firstdayofMonth.AddDays(i - firstweekofMonth+1);

            // Column i%7 steps 102 units from x -306 and row i/7 moves 101 units down, so cell 8
            // sits at (-204, -101).
            GameObject go = NGUITools.AddChild(Days, DayItemPrefab);

            //position
            go.transform.localPosition = new Vector3(i % 7 * 102 + startPos.x, startPos.y - i/7 *101, startPos.z);


            //logic
            TDayItem tDayItem = go.GetComponent<TDayItem>();
            tDayItem.SetDate(DayofMonth, this);

            // Drag components are added only when the prefab lacks them, so the cells scroll with
            // the body.
            UIDragScrollView view = go.GetComponent<UIDragScrollView>();
            if (view == null)
            {
                view = go.AddComponent<UIDragScrollView>();
            }
            ////添加上自己的拖动视图的脚本
            YXBodyScrollViewDrag viewDrag = go.GetComponent<YXBodyScrollViewDrag>();
            if (viewDrag == null)
            {
                viewDrag = go.AddComponent<YXBodyScrollViewDrag>();
            }

            itemCache.Add(go);
        }
        
        YearAndMonth.text =string.Format("{0}-{1}", _dateTime.Year,_dateTime.Month);
    }

    public void ShowSelctedTime(DateTime time)
    {
        FormatDate.text = string.Format("{0} {1} 农历{2}月{3}", time.ToString("yyyy年MM月dd日"),
            CalendarUtil.GetWeekString(time.DayOfWeek),CalendarUtil.GetLunarMonth(time),CalendarUtil.GetLunarDayOfMonth(time));
    }

    public DateTime GetCalendarTime()
    {
        return _dateTime;
    }

    public void ClearSelected()
    {
        foreach (GameObject go in itemCache)
        {
            TDayItem tDayItem = go.GetComponent<TDayItem>();
            tDayItem.noSelected();
        }
    }
}
