using System;
using System.Globalization;

/// <summary>
/// Weekday and Chinese lunar-calendar texts for the practice calendar; the lunar date comes from
/// ChineseLunisolarCalendar, so dates from 1901 to 2100 are covered.
/// </summary>
public class CalendarUtil
{
    private static ChineseLunisolarCalendar lunar = new ChineseLunisolarCalendar();
    private static string[] weekNames = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    private static string[] monthNames = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
    private static string[] numbers = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };

    /// <summary>
    /// The weekday counted from 1 with Sunday first, as the calendar grid's columns run.
    /// </summary>
    public static int GetWeekInt(DayOfWeek day)
    {
        return (int)day + 1;
    }

    public static string GetWeekString(DayOfWeek day)
    {
        return weekNames[(int)day];
    }

    /// <summary>
    /// Month name without "月", e.g. "正", "冬" or "闰四".
    /// </summary>
    public static string GetLunarMonth(DateTime time)
    {
        int month = lunar.GetMonth(time);
        // In a year with a leap month, months from the leap one on are numbered one higher.
        int leapMonth = lunar.GetLeapMonth(lunar.GetYear(time));
        if (leapMonth > 0 && month >= leapMonth)
        {
            if (month == leapMonth)
            {
                return "闰" + monthNames[month - 2];
            }
            month--;
        }
        return monthNames[month - 1];
    }

    /// <summary>
    /// Day name, e.g. "初一", "十五", "廿三" or "三十".
    /// </summary>
    public static string GetLunarDayOfMonth(DateTime time)
    {
        int day = lunar.GetDayOfMonth(time);
        if (day <= 10)
        {
            return "初" + numbers[day];
        }
        if (day < 20)
        {
            return "十" + numbers[day - 10];
        }
        if (day == 20)
        {
            return "二十";
        }
        if (day < 30)
        {
            return "廿" + numbers[day - 20];
        }
        return "三十";
    }
}
