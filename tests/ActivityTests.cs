using System.Text.Json.Nodes;
using Server;
using Xunit;

// The activity hub and lists, details, news, comments, players and works, votes, collecting.
public class ActivityTests
{
	// From the start: (logged in,) a city from the phone, 活动 in the bottom menu, a category tile (4 = 美术).
	static AppRun Open(string city = "北京", bool logIn = false, string tile = "4")
	{
		var app = new AppRun();
		app.ToHome();
		if (logIn) app.LogIn();
		app.Do("send \"UI Root\" PushMyCityNameFromAndroid " + city);
		app.Do("tap MenuActivity");
		app.Do("tap " + tile);
		return app;
	}

	// A tile lists its category in the city; the bar's type and subject filters search again; scrolling
	// down loads the next page (52 activities in 北京, 50 a page), again after the server failed to give it.
	[Fact]
	public void HubTileListsItsCategoryAndTheBarFiltersAndPages()
	{
		using var app = Open();
		string list = app.Do("show");
		Assert.Contains("少儿美术作品展评", list);
		Assert.DoesNotContain("小小钢琴家选拔赛", list);
		app.Do("tap Type");
		app.Do("tap 全部");
		list = app.Do("show");
		Assert.Contains("小小钢琴家选拔赛", list);
		Assert.Contains("全国少儿才艺大赛", list);
		Assert.DoesNotContain("书法小明星评选", list);
		Assert.DoesNotContain("第48期", list);
		app.Server.FailNext("search/q.do");
		Assert.DoesNotContain("正在搜索", app.Do("call UIScrollView.Scroll -300", "show"));
		app.Do("call UIScrollView.Scroll -300");
		app.Do("call UIScrollView.Scroll -300");
		Assert.Contains("周末模特小舞台第48期", app.Do("show"));
		app.Do("tap Subject");
		// A subject without subjects of its own (曲艺) shows none; the one before shows its own again.
		app.Do("tap 音乐");
		app.Do("tap 曲艺");
		app.Do("tap 音乐");
		// 钢琴, the first tile (its picture now comes from the phone's cache).
		app.Do("tap FilterPicture(Clone)");
		list = app.Do("show");
		Assert.Contains("小小钢琴家选拔赛", list);
		Assert.DoesNotContain("全国少儿才艺大赛", list);
		Assert.DoesNotContain("小舞台", list);
	}

	// The 年龄 panel's wheel and filters: a tapped age (not the wheel's first, 18) and 免费 search again.
	[Fact]
	public void AgeAndFeeFiltersSearchAgain()
	{
		using var app = Open();
		app.Do("tap Type", "tap 全部", "tap Age", "tap Years/12", "wait 1", "tap Fee/免费");
		string list = app.Do("tap AgePanel/Confirm", "show");
		Assert.Contains("少儿美术作品展评", list);
		Assert.Contains("小小钢琴家选拔赛", list);
		Assert.DoesNotContain("全国少儿才艺大赛", list);
	}

	// The older hub's banners open the dream fund (one picture at a time, opening the older
	// detail page) and the picture list of type 1 (opening ActivityDetail2); a page the server failed to
	// give is asked for again by both.
	[Fact]
	public void OlderHubOpensTheDreamFundAndThePictureLists()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("call YXFrame.ToPage Activity/MainActivity");
		app.Do("tap TextureA");
		Assert.Matches("activity.1.jpg", app.Do("show"));
		app.Do("tap Right");
		Assert.Matches("activity.5.jpg", app.Do("show"));
		app.Do("tap Picture");
		string old = app.Do("show");
		Assert.Contains("书法小明星评选", old);
		Assert.Contains("冠军", old);
		Assert.Contains("1条评论", old);
		Assert.Contains("\"报名\"", old);
		app.Do("back");
		app.Do("back");
		app.Do("tap TextureB");
		string pictures = app.Do("show");
		Assert.Contains("我要当童星", pictures);
		Assert.Matches("activity.2.jpg", pictures);
		Assert.Matches("activity.4.jpg", pictures);
		app.Do("tap TextureMain");
		Assert.Contains("小小钢琴家选拔赛", app.Do("show"));
		for (int i = 0; i < 70; i++)
			app.Server.Store.Add("activities", new JsonObject { ["title"] = "梦想" + i, ["type"] = 0, ["phase"] = 2, ["img"] = "upload/activity/d" + i + ".jpg" });
		for (int i = 0; i < 55; i++)
			app.Server.Store.Add("activities", new JsonObject { ["title"] = "童星" + i, ["type"] = 1, ["phase"] = 2, ["img"] = "upload/activity/s" + i + ".jpg" });
		app.Do("back", "back", "tap TextureA");
		app.Server.FailNext("activity/listApp.do");
		for (int i = 0; i < 31; i++)
			app.Do("tap Right");
		Assert.DoesNotContain("KeyNotFoundException", app.Log);
		app.Do("back", "tap TextureB");
		app.Server.FailNext("activity/listApp.do");
		for (int i = 0; i < 4; i++)
			app.Do("call UIScrollView.Scroll -300");
		Assert.Matches("activity.s54.jpg", app.Do("show"));
	}

	// The detail page, what a guest may do (the contest is running: no sign-up, no collect star), the
	// sponsor with its activities, a similar activity.
	[Fact]
	public void DetailShowsTheActivityItsSponsorAndSimilarOnes()
	{
		using var app = Open();
		app.Do("tap 少儿美术作品展评");
		string detail = app.Do("show");
		Assert.Contains("丹青美术培训学校", detail);
		Assert.Contains("\"进行中\"", detail);
		Assert.Contains("\"4-12岁\"", detail);
		Assert.Contains("比赛时间 :", detail);
		Assert.Contains("\"活动进行中\"", detail);
		Assert.DoesNotContain("CollectionTopBar", detail);
		app.Do("tap orgName");
		string sponsor = app.Do("show");
		Assert.Contains("北京市东城区王府井大街19号", sponsor);
		Assert.Contains("少儿美术作品展评", sponsor);
		app.Do("back");
		app.Do("tap 全国少儿才艺大赛");
		Assert.Contains("\"我要报名\"", app.Do("show"));
	}

	// An ended activity offers nothing at its bottom button.
	[Fact]
	public void EndedActivityShowsEnded()
	{
		using var app = Open("广州", tile: "3");
		app.Do("tap 春季舞蹈大赛");
		Assert.Contains("\"已结束\"", app.Do("show"));
	}

	// The news time line; an item opens its page in WebPage.
	[Fact]
	public void NewsOpenInTheWebPage()
	{
		using var app = Open();
		app.Do("tap 少儿美术作品展评");
		app.Do("tap news");
		string news = app.Do("show");
		Assert.Contains("美术作品展评进入投票阶段", news);
		app.Do("tap 投票规则说明");
		Assert.Contains("WebPage(Clone)", app.Do("show"));
		Assert.Contains(app.Server.BaseUrl.Substring(4) + "app/page/activityNews/4.html", app.Log);
	}

	// An empty comment gets the app's message; a comment is listed on top and the bar refuses a second.
	// Scrolling loads older comments, a page again after the server failed to give it.
	[Fact]
	public void CommentIsListedAndASecondOneIsRefused()
	{
		using var app = Open(logIn: true);
		app.Do("tap 少儿美术作品展评");
		app.Do("tap comment");
		app.Do("tap Send");
		Assert.Contains("评论信息为空", app.Do("show"));
		app.Do("type Input 这些作品真好看");
		app.Do("tap Send");
		string list = app.Do("show");
		Assert.Contains("评论成功", list);
		Assert.Contains("\"这些作品真好看\"", list);
		Assert.Contains("第3楼", list);
		Assert.Contains("\"您已评论\"", list);
		Assert.DoesNotContain("Send [tap]", list);
		app.Do("back");
		app.Do("tap comment");
		Assert.Contains("\"您已评论\"", app.Do("show"));
		for (int i = 0; i < 53; i++)
			app.Server.Store.Add("comments", new JsonObject { ["t"] = 3, ["relationId"] = 3, ["personId"] = 3, ["content"] = "旧评论" + i, ["commentTime"] = 1700000000000L + i, ["status"] = 0 });
		app.Do("back", "tap comment");
		app.Server.FailNext("comment/activity.do");
		for (int i = 0; i < 3; i++)
			app.Do("call UIScrollView.Scroll -300");
		Assert.Contains("\"旧评论0\"", app.Do("show"));
	}

	// Players searched by name, a player's page, all works by order, a picture in the viewer (counted each
	// time); the next page of works keeps those shown and a search's next page keeps to the search.
	[Fact]
	public void PlayersTheirPageAndTheWorks()
	{
		using var app = Open();
		app.Do("tap 少儿美术作品展评");
		app.Do("tap joinUser");
		Assert.Contains("张乐乐", app.Do("show"));
		app.Do("type Input 陈");
		app.Do("tap Search");
		string players = app.Do("show");
		Assert.DoesNotContain("张乐乐", players);
		// Born ten years ago tomorrow (China's day, as the phone counts): still 9.
		var born = System.DateTime.UtcNow.AddHours(8).Date.AddYears(-10).AddDays(1);
		app.Server.Store.Find("players", 3)["birth"] = (long)(born - System.DateTime.UnixEpoch).TotalMilliseconds - 8 * 3600000;
		app.Do("tap 陈悦");
		string player = app.Do("show");
		Assert.Contains("\"得票数：1\"", player);
		Assert.Contains("\"性别：女\"", player);
		Assert.Contains("\"年龄：9岁\"", player);
		Assert.Contains("海底世界", player);
		app.Do("back");
		app.Do("back");
		app.Do("tap works");
		string works = app.Do("show");
		Assert.True(works.IndexOf("海底世界") < works.IndexOf("我的家乡"));
		app.Do("tap Order");
		app.Do("tap 票数最多");
		works = app.Do("show");
		Assert.True(works.IndexOf("海底世界") > works.IndexOf("我的家乡"));
		app.Do("tap 海底世界");
		Assert.Matches("ShowBigPicturePrefab.*\\n.*work.4.jpg", app.Do("show"));
		Assert.Equal(41, app.Server.Store.Find("works", 4).Long("click"));
		app.Do("tap Close", "tap 海底世界", "tap Close");
		Assert.Equal(42, app.Server.Store.Find("works", 4).Long("click"));
		for (int i = 0; i < 110; i++)
			app.Server.Store.Add("works", new JsonObject { ["activityId"] = 3, ["playerId"] = 2, ["type"] = 3, ["title"] = (i % 2 == 0 ? "花" : "树") + i, ["content"] = "诗" + i, ["createTime"] = 1700000000000L - i });
		app.Do("back", "tap works", "tap Text");
		Assert.Contains("\"树41\"", app.Do("call UIScrollView.Scroll -300", "show"));
		app.Do("type Input 花", "tap Search", "call UIScrollView.Scroll -300", "call UIScrollView.Scroll -300");
		works = app.Do("show");
		Assert.Contains("\"花108\"", works);
		Assert.DoesNotContain("树", works);
	}

	// A vote on the vote list counts once and disables the button; a player page opened before the vote
	// still offers it, and the server refuses the second vote. A search's next page; a search that finds no one.
	[Fact]
	public void VoteCountsOnceAndTheServerRefusesASecond()
	{
		using var app = Open(logIn: true);
		app.Do("tap 少儿美术作品展评");
		app.Do("tap Vote");
		app.Do("tap 王小红");
		Assert.Contains("Vote [tap]", app.Do("show"));
		app.Do("tap Activity");
		app.Do("tap Vote");
		app.Do("tap VoteBtn");
		string list = app.Do("show");
		Assert.Contains("投票成功", list);
		Assert.Contains("票数：3", list);
		app.Do("back");
		app.Do("back");
		app.Do("tap Vote");
		Assert.Contains("您已为该选手投过票", app.Do("show"));
		Assert.Equal(3, app.Server.Store.Rows("votes").FindAll(v => v.Long("playerId") == 1).Count);
		for (int i = 0; i < 45; i++)
			app.Server.Store.Add("players", new JsonObject { ["activityId"] = 3, ["personId"] = 100 + i, ["name"] = "同学" + i });
		app.Do("back", "type Input 同学", "tap Search", "call UIScrollView.Scroll -300", "call UIScrollView.Scroll -300");
		Assert.Contains("\"同学44\"", app.Do("show"));
		Assert.DoesNotContain("同学", app.Do("type Input 无此人", "tap Search", "show"));
	}

	// Collecting an activity; the star shows it again when the page reopens; a second tap uncollects.
	[Fact]
	public void CollectingShowsAgainWhenThePageReopens()
	{
		using var app = Open(logIn: true, tile: "1");
		app.Do("tap 全国少儿才艺大赛");
		Assert.Contains("图标-试听-未收藏", app.Do("show"));
		app.Do("tap Collect");
		Assert.Contains("收藏成功", app.Do("show"));
		app.Do("back");
		app.Do("tap 全国少儿才艺大赛");
		Assert.Contains("\"图标-试听-收藏\"", app.Do("show"));
		app.Do("tap Collect");
		string again = app.Do("show");
		Assert.Contains("取消收藏", again);
		Assert.Contains("图标-试听-未收藏", again);
	}
}
