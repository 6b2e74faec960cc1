using System.Linq;
using System.Text.Json.Nodes;
using Server;
using Xunit;

// The user's own area, from 我的 after logging in as 李小明 (person 1).
public class MineTests
{
	static AppRun Mine()
	{
		var app = new AppRun();
		app.ToHome();
		app.LogIn();
		return app;
	}

	// The dashboard's counters from my/myIndex.do; the message button slides the message centre in.
	[Fact]
	public void DashboardShowsCountersAndMessageCentre()
	{
		using var app = Mine();
		string mine = app.Do("show");
		Assert.Contains("Fans \"3\"", mine);
		Assert.Contains("Follow \"2\"", mine);
		Assert.Contains("Rank \"2\"", mine);
		// The album has nothing to show but its back button; the back key closes it.
		Assert.DoesNotContain("Album [tap]", app.Do("tap 我的相册", "show"));
		Assert.Contains("Album [tap]", app.Do("back", "show"));
		Assert.Contains("MsgCenter(Clone)", app.Do("tap TopBtnMsg(Clone)", "show"));
	}

	// The level counts all practice hours: 700 h is level 36 on the dashboard as in the space.
	[Fact]
	public void LevelAfterManyHours()
	{
		using var app = new AppRun();
		app.Server.Store.Find("persons", 1)["total"] = 700L * 3600 * 1000;
		app.ToHome();
		Assert.Contains("Level \"36\"", app.LogIn());
		Assert.Contains("Level \"36\"", app.Do("tap kongjianYulan", "show"));
	}

	// One's own space (profile, photos, newest joined items, growth record) and another user's.
	[Fact]
	public void OwnAndOtherSpace()
	{
		using var app = Mine();
		string own = app.Do("tap kongjianYulan", "show");
		Assert.Contains("TopTitle(Clone) \"我的空间\"", own);
		Assert.Contains("Speciality \"钢琴\"", own);
		Assert.Contains("upload/photo/1-1-s.jpg", own);
		Assert.Contains("MainTitle \"丹青美术培训学校\"", own);
		Assert.Contains("MainTitle \"书法小明星评选\"", own);
		Assert.DoesNotContain("AttBtn", own);
		// The joined trials keep the fraction of their position.
		Assert.Contains("device: getDistance 39.92,116.36", app.Do("tap moreFree"));
		app.Do("back");
		Assert.Contains("growUp.do?personId=1", app.Do("tap moreGroupUp", "show"));
		string other = app.Do("back", "tap Fans/bg", "tap 王小红", "show");
		Assert.Contains("TopTitle(Clone) \"王小红的空间\"", other);
		Assert.Contains("Speciality \"芭蕾\"", other);
		Assert.Contains("MainTitle \"芭蕾基础班\"", other);
		Assert.Contains("CalAttBtn [tap] \"取消关注\"", other);
		// Opened with data that names no one, the space is one's own.
		Assert.Contains("TopTitle(Clone) \"我的空间\"", app.Do("call YXFrame.ToPage Mine/MySpace from=1", "show"));
	}

	// An empty section of another user's space answers the app's own 没有更多了.
	[Fact]
	public void EmptySectionHasNoMore()
	{
		using var app = Mine();
		Assert.Contains("没有更多了", app.Do("tap kongjianYulan", "tap Fans/bg", "tap 张乐乐", "tap moreOrg", "show"));
	}

	// Following a fan raises her fans and, back home, the user's follows; the fans list shows the change.
	[Fact]
	public void FollowChangesBothCounters()
	{
		using var app = Mine();
		Assert.Contains("Count \"0\"", app.Do("tap Fans/Button", "tap 陈悦", "show"));
		string space = app.Do("tap AttBtn", "show");
		Assert.Contains("CalAttBtn [tap] \"取消关注\"", space);
		Assert.Contains("Count \"1\"", space);
		Assert.Contains(app.Server.Store.Rows("attentions"), a => a.Long("personId") == 1 && a.Long("attentionId") == 4);
		Assert.DoesNotContain(" AttBtn [tap]", app.Do("back", "show"));
		Assert.Contains("Follow \"3\"", app.Do("back", "show"));
		// A refused cancel in the fans list can be tapped again.
		app.Do("tap Fans/Button");
		Assert.Contains("\"请先登录\"", app.WithoutSessions("tap CalAttBtn", "show"));
		Assert.Contains("AttBtn [tap] \"关注\"", app.Do("tap CalAttBtn", "show"));
		Assert.DoesNotContain(app.Server.Store.Rows("attentions"), a => a.Long("personId") == 1 && a.Long("attentionId") == 4);
	}

	// An activity collected from its detail page is listed under 收藏 of 我的活动 (a failed list leaves no
	// loading box); a long list loads its next page when scrolled; joined organisations.
	[Fact]
	public void CollectedActivityIsListed()
	{
		using var app = Mine();
		Assert.Contains("星光钢琴艺术中心", app.Do("tap MyOrg", "show"));
		foreach (var o in app.Server.Store.Rows("organizations").ToList())
			app.Server.Store.Add("collects", new JsonObject { ["personId"] = 1, ["relationId"] = o.Long("id"), ["type"] = 0 });
		app.Do("tap Collect");
		app.Server.FailNext("my/colOrg.do");
		string oldest = app.Server.Store.Rows("organizations")[0].Str("name");
		Assert.DoesNotContain(oldest, app.Do("call UIScrollView.Scroll -3000", "call UIScrollView.Scroll -3000", "show"));
		Assert.Contains(oldest, app.Do("call UIScrollView.Scroll -3000", "call UIScrollView.Scroll -3000", "show"));
		app.Server.FailNext("my/v2/colAct.do");
		Assert.DoesNotContain("加载中", app.Do("back", "tap MyActivity", "show"));
		string before = app.Do("tap Icon", "tap 书法", "tap Collect", "show");
		Assert.DoesNotContain("书法小明星评选", before);
		Assert.Contains("ActivityName \"书法小明星评选\"", app.Do("tap Join", "tap 书法小明星评选", "tap Collect", "back", "tap Collect", "show"));
		foreach (var a in app.Server.Store.Rows("activities").ToList())
		{
			a["actType"] = 6;
			app.Server.Store.Add("collects", new JsonObject { ["personId"] = 1, ["relationId"] = a.Long("id"), ["type"] = 2 });
		}
		app.Do("tap Icon", "tap 戏剧表演", "call UIScrollView.Scroll -300", "call UIScrollView.Scroll -300");
		Assert.Contains("ActivityName \"周末戏剧小舞台第1期\"", app.Do("show"));
	}

	// Orders by state; deleting an unpaid one takes it off the unpaid list and marks it
	// deleted; paying one opens its order. In a longer unpaid list (two pages) each row keeps
	// its own picture after a deletion, the next page fills the emptied row, and rows taken off
	// after scrolling down go. A refused request leaves the tabs usable; a tab back from the cache
	// pages on after its last order.
	[Fact]
	public void OrdersListDeleteAndPay()
	{
		using var app = Mine();
		string all = app.Do("tap MyOrders", "show");
		Assert.Contains("钢琴体验特惠课", all);
		Assert.Contains("朗诵艺术夏令营", all);
		string unpaid = app.Do("tap Unpaid", "tap Delete", "show");
		Assert.Contains("删除成功", unpaid);
		Assert.DoesNotContain("朗诵艺术夏令营", unpaid);
		Assert.Equal(3, app.Server.Store.Find("orders", 4).Long("state"));
		Assert.Contains("朗诵艺术夏令营", app.Do("tap Deleted", "show"));
		Assert.Contains("No \"SN20261119000002\"", app.Do("tap Unpaid", "tap Pay", "show"));
		for (int id = 9; id <= 25; id++)
			app.Server.Store.Add("orders", new JsonObject { ["id"] = id, ["sn"] = "SN" + id, ["personId"] = 1, ["goodsType"] = 1, ["state"] = 1, ["relationId"] = 12, ["name"] = "订单" + id, ["amount"] = 10, ["aimg"] = id == 25 ? null : "upload/order/" + id + ".jpg" });
		string first = app.Do("back", "back", "tap MyOrders", "tap Unpaid", "tap Delete", "show");
		Assert.DoesNotContain("订单25", first);
		Assert.Matches("Picture \"[^\"]*order-23\\.jpg\"\n *Name \"订单23\"", first.Replace("\r", ""));
		string next = app.Do("call UIScrollView.Scroll -200", "call UIScrollView.Scroll -200", "show");
		Assert.Matches("Picture \"[^\"]*order[-/]10\\.jpg\"\n *Name \"订单10\"", next.Replace("\r", ""));
		Assert.Contains("声乐特惠小班课", next);
		Assert.DoesNotContain("订单22", app.Do("tap Delete", "tap Delete", "tap Delete", "show"));
		Assert.Equal(3, app.Server.Store.Find("orders", 22).Long("state"));
		for (int i = 0; i < 16; i++)
			app.Server.Store.Add("orders", new JsonObject { ["sn"] = "SN2026120100" + (10 + i), ["personId"] = 1, ["goodsType"] = 1, ["state"] = 2, ["orderTime"] = 1796140800000, ["activityId"] = 9, ["relationId"] = 9, ["name"] = "小提琴课" + i, ["orgName"] = "星光钢琴艺术中心", ["amount"] = 100 });
		Assert.Contains("\"请先登录\"", app.WithoutSessions("tap Paid", "show"));
		app.Do("tap All", "tap Paid", "tap All", "tap Paid");
		string paid = app.Do("call UIScrollView.Scroll -3000", "call UIScrollView.Scroll -3000", "show");
		Assert.Contains("钢琴体验特惠课", paid);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(paid, "\"小提琴课0\""));
	}

	// My comments on organisations and activities with their review state; deleting one removes it here
	// and on the server.
	[Fact]
	public void MyCommentsAndDelete()
	{
		using var app = Mine();
		Assert.Contains("芭蕾老师很专业", app.Do("tap MyComments", "show"));
		string activity = app.Do("tap Activity", "show");
		Assert.Contains("State \"评论成功\"\n                      Text [tap] \"书法评选很有意义", activity.Replace("\r", ""));
		Assert.Contains("State \"审核未通过\"", activity);
		string after = app.Do("tap Delete", "show");
		Assert.DoesNotContain("书法评选很有意义", after);
		Assert.Contains("去年参加了舞蹈大赛", after);
		Assert.DoesNotContain(app.Server.Store.Rows("comments"), c => c.Long("id") == 106);
		// A refused first request leaves the other tab usable; a tab back from the cache pages on after its
		// last comment.
		for (int i = 0; i < 16; i++)
			app.Server.Store.Add("comments", new JsonObject { ["t"] = 3, ["relationId"] = 2, ["personId"] = 1, ["content"] = "比赛感想" + i, ["orgEnv"] = 0, ["service"] = 0, ["quality"] = 0, ["cost"] = 0, ["commentTime"] = 1796140800000, ["status"] = 0 });
		Assert.Contains("\"请先登录\"", app.WithoutSessions("back", "tap MyComments", "show"));
		app.Do("tap Activity", "tap Org", "tap Activity");
		Assert.Contains("去年参加了舞蹈大赛", app.Do("call UIScrollView.Scroll -3000", "call UIScrollView.Scroll -3000", "show"));
	}
}
