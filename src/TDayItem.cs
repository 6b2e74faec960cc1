/*
 * Shows one calendar day cell with its Gregorian and lunar dates and handles its selection.
 * SetDate must run before any click, since every check compares against the owning TCalendar's
 * current month. Days outside that month are dimmed to half alpha and can't be selected. Selecting
 * a day first has the calendar clear other selections, then highlights this cell.
 */
using UnityEngine;
using System;

public class TDayItem : MonoBehaviour {

	public UISprite BG;
	public UILabel Gregorian;
	public UILabel Lunar;
	public GameObject ExistSign;
	public UILabel Num;

	private DateTime _dateTime;
	private TCalendar tCalendar;
	
	private string NormalBGSpriteName = "课程首页-01";
	private string SelectedBGSpriteName = "课程首页-03";
	private Color NormalGregorianColor = new Color32(93,93,93,255);
	private Color NormalLunarColor = new Color32(168,168,168,255);
	private Color TodayGregorianColor = new Color32(253,90,51,255);

	private float alpha = 1;

	public bool isSelected;

	public void SetDate(DateTime time,TCalendar script)
	{
		_dateTime = time;
		tCalendar = script;
		SetTime ();
	}
	public void SetTime()
	{
		Gregorian.text = _dateTime.Day.ToString();
		Lunar.text = CalendarUtil.GetLunarDayOfMonth(_dateTime);
		
		// Out-of-month days are dimmed; today's in-month cell gets the highlight color.
		if(_dateTime.Month !=tCalendar.GetCalendarTime().Month)
		{
			alpha = 0.5f;
			SetAlpha();
		}else if(_dateTime == System.DateTime.Today)
		{
			Gregorian.color = TodayGregorianColor;
			Lunar.color = NormalLunarColor;
		}
	}
	void OnClick()
	{
		Selected();
	}
	public void Selected()
	{
		if(_dateTime.Month !=tCalendar.GetCalendarTime().Month)return;
		tCalendar.ClearSelected();
		tCalendar.ShowSelctedTime(_dateTime);
		BG.spriteName = SelectedBGSpriteName;
		Gregorian.color = Color.white;
		Lunar.color = Color.white;
		isSelected = true;

	}
	public void noSelected()
	{
		BG.spriteName = NormalBGSpriteName;
		if(_dateTime.Month ==tCalendar.GetCalendarTime().Month)
		{
			// Equality with DateTime.Today holds only when _dateTime has a midnight time
			// component.
			if(_dateTime == System.DateTime.Today)
			{
				Gregorian.color = TodayGregorianColor;
			}else
			{
				Gregorian.color = NormalGregorianColor;
			}
		}else
		{
			Gregorian.color = NormalGregorianColor;
		}
		Lunar.color = NormalLunarColor;
		isSelected = false;
		// Reapplies the stored alpha, so out-of-month days stay dimmed after deselection.
		SetAlpha();
	}
	public void SetAlpha()
	{
		Gregorian.alpha = alpha;
		Lunar.alpha = alpha;
	}
}
