// Messages, news and videos, web pages, sharing, the side bar, settings and the static pages.
using System.Text.RegularExpressions;
using Server;
using Xunit;

public class InfoTests
{
	// Pushes are stored across a restart, marked on the message button, listed by type in the message
	// centre and cleared; tapping a push opens 我的 with the message centre.
	[Fact]
	public void PushMessagesAreStoredListedClearedAndOpenTheMessageCentre()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("send PushMessage ReceivePushMessage 1全国少儿才艺大赛开始报名啦！");
		app.Do("send PushMessage ReceivePushMessage 0欢迎使用");
		app.Restart();
		app.LogIn();
		Assert.Contains("Dot \"新消息\"", app.Do("show"));
		app.Do("tap 消息");
		Assert.Matches(new Regex("Type0[\\s\\S]*\\.欢迎使用[\\s\\S]*Type1[\\s\\S]*\\.全国少儿才艺大赛开始报名啦！"), app.Do("show"));
		Assert.Contains("device: cancelAllPushMessage", app.Do("tap 清空"));
		Assert.DoesNotContain("MsgLabel", app.Do("show"));
		app.Do("tap 关闭");
		app.Do("tap MenuHome");
		app.Do("send PushMessage ReceivePushMessage 1美术作品展评进入投票阶段");
		app.Do("send PushMessage PushmessageClickedPageJump 1");
		var screen = app.Do("show");
		Assert.Contains("TopTitle(Clone) \"我的\"", screen);
		Assert.Matches(new Regex("MsgCenter\\(Clone\\)[\\s\\S]*Type1[\\s\\S]*MsgLabel\\(Clone\\) \".美术作品展评进入投票阶段\""), screen);
		Assert.DoesNotContain("欢迎使用", screen);
	}

	// The iOS path (GetMess, sent by the native side): the user's unread messages are fetched, filed by type (5532 =
	// push → 活动通知, others → 系统消息) and reported read.
	[Fact]
	public void FetchedMessagesAreFiledByTypeAndMarkedRead()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("tap 消息");
		app.Do("send MsgCenter(Clone) GetMess x");
		Assert.Matches(new Regex("Type0[\\s\\S]*\\.欢迎使用，[\\s\\S]*Type1[\\s\\S]*\\.全国少儿才艺大赛开始报名啦！"), app.Do("show"));
		Assert.All(app.Server.Store.Rows("messages").FindAll(m => m.Long("personId") == 1), m => Assert.Equal(1, m.Long("read")));
	}

	// The news list by category (from a home ad tile), an article and a banner item in the web view,
	// the growth record opened as "Webpage"; back closes the web page.
	[Fact]
	public void NewsByCategoryOpenInTheWebView()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("tap Ad1");
		var list = app.Do("show");
		Assert.Contains("Tab0 [tap] \"行业资讯\"", list);
		Assert.Contains("\"【原创】少儿艺术教育市场持续升温\"", list);
		app.Do("tap Tab1");
		list = app.Do("show");
		Assert.Contains("\"【转载】赵雪：芭蕾基本功怎么练\"", list);
		Assert.DoesNotContain("少儿艺术教育市场", list);
		app.Do("tap 【原创】王静：钢琴启蒙的三个关键");
		Assert.Contains("WebPage(Clone) \"" + app.Server.BaseUrl + "app/page/information/4.html 王静：钢琴启蒙的三个关键\"", app.Do("show"));
		app.Do("back");
		app.Do("tap " + app.Server.BaseUrl + "upload/information/b3.jpg");
		Assert.Contains("WebPage(Clone) \"" + app.Server.BaseUrl + "app/page/information/7.html 2027年钢琴考级时间公布\"", app.Do("show"));
		app.Do("back");
		Assert.Contains("YixunZixunList(Clone)", app.Do("show"));
		// A category with no news shows an empty list, and the tabs still switch.
		app.Server.Store.Rows("information").RemoveAll(i => i.Long("category") == 203);
		Assert.DoesNotContain("【转载】赵雪", app.Do("tap Tab2", "show"));
		Assert.Contains("\"【原创】少儿艺术教育市场持续升温\"", app.Do("tap Tab0", "show"));
		app.Do("back");
		app.LogIn();
		app.Do("tap 成长记录");
		Assert.Contains("WebPage(Clone) \"" + app.Server.BaseUrl + "app/growUp.do?personId=1 李小明的成长记录\"", app.Do("show"));
	}

	// The video list (first video on top, the others listed) and a video in the web view, closed by the web
	// view itself.
	[Fact]
	public void VideosOpenInTheWebView()
	{
		using var app = new AppRun();
		// A video kept at a secure address opens at that address.
		string secure = "https" + app.Server.BaseUrl.Substring(4) + "page/videos/1.html";
		app.Server.Store.Find("videos", 1)["path"] = secure;
		app.ToHome();
		app.Do("tap Ad0");
		var list = app.Do("show");
		Assert.Contains("TopTitle(Clone) \"国画入门：画竹子\"", list);
		Assert.Matches(new Regex("title \"芭蕾基础训练示范\"\\s+detail \"[^\"]+\"\\s+period \"第2期\""), list);
		app.Do("tap 芭蕾基础训练示范");
		Assert.Contains("WebPage(Clone) \"" + app.Server.BaseUrl + "app/page/videos/2.html 芭蕾基础训练示范\"", app.Do("show"));
		app.Do("send WebPage(Clone) WebViewDone x");
		Assert.Contains("VideoList(Clone)", app.Do("show"));
		Assert.Contains("WebPage(Clone) \"" + secure, app.Do("tap 少儿钢琴演奏会精选", "show"));
	}

	// Sharing an activity uploads the screenshot with the QR mark, counts the share on the server and
	// prints the share; the app says 分享成功.
	[Fact]
	public void SharingAnActivityIsPrintedAndCounted()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("send \"UI Root\" PushMyCityNameFromAndroid 北京");
		app.Do("tap MenuActivity");
		app.Do("tap 1");
		app.Do("tap 全国少儿才艺大赛");
		var shares = app.Server.Store.Find("activities", 1).Long("share");
		Assert.Contains("device: share WeChat garrivio 艺讯推荐活动：全国少儿才艺大赛 " + app.Server.BaseUrl + "upload/share/1.jpg", app.Do("tap Share"));
		Assert.Contains("\"分享成功\"", app.Do("show"));
		Assert.Equal(shares + 1, app.Server.Store.Find("activities", 1).Long("share"));
		Assert.True(app.Server.Store.Files.ContainsKey("upload/share/1.jpg"));
	}

	// The compare page's share shares as 趣学's does: the screenshot with the QR mark.
	[Fact]
	public void ComparePageShares()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("tap MenuHelper", "tap Compare");
		Assert.Contains("device: share WeChat garrivio 使用艺讯手机端，有惊喜！ " + app.Server.BaseUrl + "upload/share/1.jpg", app.Do("tap ShareBtn(Clone)"));
	}

	// The other share paths: 趣学's share (PhotoAndProcess) shares the screenshot with the QR mark and saves it
	// again without (saveShaPho.do); a contestant's share sends the link of the player's page.
	[Fact]
	public void StudyHelperAndContestantShares()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("tap MenuHelper");
		Assert.Contains("device: share WeChat garrivio 使用艺讯手机端，有惊喜！ " + app.Server.BaseUrl + "upload/share/1.jpg", app.Do("tap Share"));
		Assert.True(app.Server.Store.Files.ContainsKey("upload/share/2.jpg"));
		app.Do("send \"UI Root\" PushMyCityNameFromAndroid 北京");
		app.Do("tap MenuActivity");
		app.Do("tap 4");
		app.Do("tap 少儿美术作品展评");
		app.Do("tap joinUser");
		app.Do("tap 陈悦");
		Assert.Contains("device: share WeChat garrivio 使用艺讯手机端，有惊喜！ " + app.Server.BaseUrl + "app/wechat.do?page=activity/userdetail&playerId=3&activityId=3", app.Do("tap 分享"));
		Assert.Contains("\"分享成功\"", app.Do("show"));
	}

	// The side bar (home's menu button) opens the settings with the version; 退出 goes back to scene 0,
	// which starts the home page again, and drops the stored messages.
	[Fact]
	public void SideBarSettingsAndLeaving()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("send PushMessage ReceivePushMessage 0欢迎使用");
		app.Do("tap TopBtnMenu(Clone)");
		Assert.Contains("Set [tap] \"设置\"", app.Do("show"));
		app.Do("tap 设置");
		var settings = app.Do("show");
		Assert.Contains("TopTitle(Clone) \"设置\"", settings);
		Assert.Contains("Value \"1.0124.0110\"", settings);
		Assert.DoesNotContain("LeftSideBar", settings);
		var log = app.Log.Length;
		app.Do("tap 退出");
		Assert.Contains("Read", app.Log.Substring(log));
		var home = app.Do("show");
		Assert.Contains("Home(Clone)", home);
		Assert.DoesNotContain("设置", home);
		app.Do("send PushMessage PushmessageClickedPageJump 0");
		Assert.DoesNotContain("欢迎使用", app.Do("show"));
	}

	// The static pages open from the side bar and the settings with their titles.
	[Fact]
	public void StaticPagesShowTheirTitles()
	{
		using var app = new AppRun();
		app.ToHome();
		foreach (var entry in new[] { "使用条款和隐私政策", "关于我们", "课前作业", "课后作业", "对话-陈老师" })
		{
			app.Do("tap TopBtnMenu(Clone)");
			app.Do("tap " + entry);
			Assert.Contains("TopTitle(Clone) \"" + entry + "\"", app.Do("show"));
			app.Do("back");
		}
		app.Do("tap TopBtnMenu(Clone)");
		app.Do("tap 设置");
		foreach (var entry in new[] { "关于艺讯", "免责条款", "温馨提示" })
		{
			app.Do("tap " + entry);
			Assert.Contains("TopTitle(Clone) \"" + entry + "\"", app.Do("show"));
			app.Do("back");
		}
	}
}
