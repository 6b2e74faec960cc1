using System;
using System.Linq;
using Server;
using Xunit;

public class PracticeTests
{
	// Opens 趣学 logged in as the phone's user; the server's clock stands at t (Java ms) until the test moves it.
	static string ToHelper(AppRun app, string phone = "13800138000", string password = "123456")
	{
		app.ToHome();
		app.LogIn(phone, password);
		return app.Do("tap MenuHelper");
	}

	// Today 07:00 in China (the phone's time), as Java ms: before 08:00, so the day's window must be China's day.
	static long Today7() => (long)(DateTime.UtcNow.AddHours(8).Date - new DateTime(1970, 1, 1)).TotalMilliseconds - 3600000;

	// 趣学 shows this week's hours, the level, the week's top four; a top user opens their space.
	[Fact]
	public void StudyHelperShowsWeekTotalsAndTopUsers()
	{
		using var app = new AppRun();
		ToHelper(app);
		string s = app.Do("show");
		Assert.Contains("Hour \"10\"", s);
		Assert.Contains("Label_LV \"LV4\"", s);
		Assert.True(s.IndexOf("王小红") < s.IndexOf("李小明") && s.IndexOf("张乐乐") < s.IndexOf("陈悦"));
		app.Do("tap RightButton");
		Assert.Contains("Rank \"2\"", app.Do("show"));
		app.Do("tap Rank1");
		s = app.Do("show");
		Assert.Contains("MySpace(Clone)", s);
		Assert.DoesNotContain("我的空间", s);
	}

	// A practice of 5 simulated minutes shows at its end, in the day's records (practice/dur.do) and in
	// the week's total (practice/my.do); an End right after Start is ignored.
	[Fact]
	public void PracticeShowsInTheDaysRecordsAndTotals()
	{
		using var app = new AppRun();
		long t = Today7();
		app.Server.Store.Clock = () => t;
		ToHelper(app);
		app.Do("tap Practice");
		app.Do("tap 开始");
		app.Do("tap 结束");
		t += 300000;
		app.Do("wait 300");
		app.Do("tap 结束");
		string s = app.Do("show");
		Assert.Contains("练习了5分钟，", s);
		Assert.Contains("Start \"07:00:00\"", s);
		Assert.Contains("End \"07:05:00\"", s);
		app.Do("back");
		Assert.Contains("Min \"5\"", app.Do("show"));
		app.Do("tap Practice");
		s = app.Do("show");
		Assert.Contains("Start \"07:00:00\"", s);
		Assert.Contains("End \"07:05:00\"", s);
		Assert.Equal(36300000, app.Server.Store.Find("persons", 1).Long("duration"));
	}

	// The clock counts time spent in the background (native Pause/Resume with ms times); a start the
	// server refuses brings the Start button back.
	[Fact]
	public void ResumeAddsTheTimeInTheBackground()
	{
		using var app = new AppRun();
		ToHelper(app);
		app.Do("tap Practice");
		Assert.Contains("Start [tap] \"开始\"", app.WithoutSessions("tap 开始", "show"));
		app.Do("tap 开始");
		app.Do("send PracticeColock(Clone) SendMessageRecordTime Pause,1000");
		app.Do("send PracticeColock(Clone) SendMessageRecordTime Resume,421000");
		app.Do("tap 结束");
		Assert.Contains("练习了7分钟，", app.Do("show"));
	}

	// Reaching the next level's hours (陈悦: 2 h, level 2 at 3 h) posts the level and shows the level-up.
	[Fact]
	public void LevelUpAfterTheNextLevelsHours()
	{
		using var app = new AppRun();
		ToHelper(app, "15800158000", "222222");
		app.Do("tap Practice");
		app.Do("tap 开始");
		app.Do("wait 3600");
		Assert.Contains("LevelUp(Clone)", app.Do("show"));
		Assert.Equal(2, app.Server.Store.Find("persons", 4).Long("level"));
	}

	// While the clock is open the session is kept alive every st (60) seconds.
	[Fact]
	public void KeepSessionRepeats()
	{
		using var app = new AppRun();
		long t = Today7();
		app.Server.Store.Clock = () => t;
		ToHelper(app);
		app.Do("tap Practice");
		Assert.Equal(t, app.Server.Store.Find("persons", 1).Long("seen"));
		t += 60000;
		app.Do("wait 60");
		Assert.Equal(t, app.Server.Store.Find("persons", 1).Long("seen"));
	}

	// The countdown runs the chosen 5 minutes, pauses, and tells the time practised; the calendar
	// shows lunar dates.
	[Fact]
	public void CountdownAndLunarCalendar()
	{
		using var app = new AppRun();
		ToHelper(app);
		app.Do("tap Practice");
		app.Do("tap 5分钟");
		app.Do("tap 开始计时");
		app.Do("wait 60");
		app.Do("tap 暂停");
		app.Do("wait 100");
		Assert.Contains("Time \"3:5", app.Do("show"));
		app.Do("tap 继续");
		app.Do("wait 300");
		Assert.Contains("Time \"5 分钟\"", app.Do("show"));
		app.Do("call TCalendar.CreateCalendar 2026-02-01");
		app.Do("tap DayItem(Clone)");
		string s = app.Do("show");
		Assert.Contains("FormatDate \"2026年02月01日 星期日 农历腊月十四\"", s);
		Assert.Contains("Gregorian \"17\"\n                      Lunar \"初一\"", s.Replace("\r", ""));
	}

	// Weekly rank achievements, newest week first; a user without any gets the app's message.
	[Fact]
	public void WeekAchievements()
	{
		using var app = new AppRun();
		ToHelper(app);
		app.Do("tap RightButton");
		app.Do("tap Achievements");
		string s = app.Do("show");
		Assert.Contains("Level \"第1名\"\n                    PracticeTime \"一周累计练习17小时\"\n                    Weeks \"第102周\"", s.Replace("\r", ""));
		Assert.True(s.IndexOf("第103周") < s.IndexOf("第101周"));
		using var other = new AppRun();
		ToHelper(other, "13700137000", "111111");
		other.Do("tap RightButton");
		other.Do("tap Achievements");
		Assert.Contains("抱歉，您还没有成就。", other.Do("show"));
	}

	// The ranking lists persons by this week's practice with level and rank; a photo opens the space.
	[Fact]
	public void RankingByThisWeeksPractice()
	{
		using var app = new AppRun();
		ToHelper(app);
		app.Do("tap RightButton");
		app.Do("tap Ranking");
		string s = app.Do("show");
		Assert.Contains("Name \"王小红\"\n                      YiAge \"2年\"\n                      Lv \"Lv5\"\n                      Rank \"趣学本周排名1\"", s.Replace("\r", ""));
		Assert.True(s.IndexOf("李小明") < s.IndexOf("张乐乐") && s.IndexOf("张乐乐") < s.IndexOf("陈悦"));
		app.Do("tap Photo");
		s = app.Do("show");
		Assert.Contains("MySpace(Clone)", s);
		Assert.DoesNotContain("我的空间", s);
	}
}
