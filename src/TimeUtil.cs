using System;
using UnityEngine;

public class TimeUtil
{
	/// <summary>
	/// Milliseconds from the Unix epoch taken in local time, so the result matches GetDateTime
	/// below when run in the same time zone.
	/// </summary>
	public static long GetTimeStamp(DateTime time)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		return (long)(time - startTime).TotalMilliseconds;
	}

    /// <summary>
    /// 获取一个月的开始时间戳
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long GetMonthStartTimeStamp(DateTime time)
    {
        // Steps back to midnight of day 1 of the same month; e.g. the 15th at 10:00 becomes the
        // 1st at 00:00.
        DateTime monthStart = time.Date.AddDays(1 - time.Day);
        P.LogGreen("monthStart" + monthStart);
        return GetTimeStamp(monthStart);
    }

    /// <summary>
    /// 获取一个月的结束时间戳
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long GetMonthEndTimeStamp(DateTime time)
    {
        DateTime monthStart = time.Date.AddDays(1 - time.Day);
        // AddMonths on day 1 always lands on day 1 of the next month, so the end is exclusive.
        DateTime monthEnd = monthStart.AddMonths(1);
        P.LogGreen("monthEnd:" + monthEnd);
        return GetTimeStamp(monthEnd);
    }
	
	/// <summary>
	/// 时间戳转换为时分
	/// </summary>
	/// <param name="time">时间戳</param>
	/// <returns>时间</returns>
	public static string TimeTranstrom(long time)
	{
		// Fractions of a second are dropped. Exactly 3600 seconds falls to the else branch and
		// prints "60分钟"; e.g. 5400000 ms gives "1小时30分钟".
		long second = time/1000;
		if (second>3600)
		{
			return second/3600 + "小时" + second%3600/60 + "分钟";
		}else
		return second/60+"分钟";
	}

	/// <summary>
	/// 时间戳转为int型
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public static int TimeTrastromtoInt(long time)
	{
		return (int)(time/1000);
	}

	/// <summary>
	/// 时间戳转为Date类型
	/// </summary>
	/// <param name="miliSecond"></param>
	/// <returns></returns>
	public static DateTime GetDateTime (long miliSecond)
	{
		// Inverse of GetTimeStamp: adds the milliseconds to the epoch expressed in local time.
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));
		return dtStart.AddMilliseconds (miliSecond);
	}

	/// <summary>
	/// 截取时间戳中的月
	/// </summary>
	/// <param name="miliSecond"></param>
	/// <returns></returns>
	public static int GetMonthNum(long miliSecond)
	{
		DateTime time = GetDateTime(miliSecond);
		return time.Month;
	}
	/// <summary>
	/// 截取时间戳中的日期
	/// </summary>
	/// <param name="miliSecond"></param>
	/// <returns></returns>
	public static int GetDayNum(long miliSecond)
	{
		DateTime time = GetDateTime(miliSecond);
		return time.Day;
	}

	/// <summary>
	/// 时间戳截取月份数
	/// </summary>
	/// <param name="miliSecond"></param>
	/// <returns></returns>
	public static int GetTimeMonth(long miliSecond)
	{
		// Counts how many whole calendar months from today fit in the duration; month lengths
		// vary, so the result depends on the current date.
		DateTime Sysdate = DateTime.Today;
		int i =1;
		// A zero or negative input returns 0; a very large input loops once per month.
		while ((long)(Sysdate.AddMonths(i)-Sysdate).TotalMilliseconds<=miliSecond)
		{
			i++;
		}
		return i-1;
	}

	/// <summary>
	/// 截取时间戳天数
	/// </summary>
	/// <param name="miliSecond"></param>
	/// <returns></returns>
	public static int GetTimeDay(long miliSecond)
	{
		// After removing the whole months, counts the remaining whole days starting from that
		// later date.
		DateTime Sysdate = DateTime.Today.AddMonths(GetTimeMonth(miliSecond));
		long s = (long)(Sysdate-DateTime.Today).TotalMilliseconds;
		int i = 1;
		while ((long)(Sysdate.AddDays(i)-Sysdate).TotalMilliseconds<=miliSecond-s)
		{
			i++;
		}
		return i-1;
	}

	public static long GetAllHours(long miliSecond)
	{
		long second = miliSecond/1000;
		// Exactly one hour returns 0 because the comparison is strict, matching TimeTranstrom.
		if (second>3600)
		{
			return second / 3600;
		}else return 0;
	}
}
