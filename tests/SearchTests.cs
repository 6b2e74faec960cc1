using System.Text.Json.Nodes;
using Xunit;

// Choosing a city and searching organisations, courses and discounted courses, and the
// search pages with local content only.
public class SearchTests
{
	// The home page's city button, the A-Z index and a city (one that the old list named with 市): the home page
	// then lists that city's organisations. The server's list may name a city that the app adds itself (北京市).
	[Fact]
	public void ChosenCityChangesTheHomePagesOrganisations()
	{
		using var app = new AppRun();
		app.Server.Store.Add("dic.CITY", new JsonObject { ["id"] = 5, ["data_dic_id"] = 1, ["code"] = "CITY", ["name"] = "北京市", ["parentid"] = 0 });
		Assert.Contains("星光钢琴艺术中心", app.ToHome());
		string home = app.Do("tap Icon", "wait 1", "tap Z", "tap 枣阳", "show");
		Assert.Contains("CityName \"枣阳\"", home);
		Assert.Contains("枣阳少儿美术学校", home);
		Assert.DoesNotContain("星光钢琴艺术中心", home);
		home = app.Do("tap Icon", "wait 1", "tap S", "tap 上海", "show");
		Assert.Contains("申城小提琴学校", home);
	}

	// The type-ahead keeps typed cities in its history (kept over a restart, until cleared); picking one
	// sets the city.
	[Fact]
	public void TypedCityIsKeptInTheHistoryAndChosen()
	{
		using var app = new AppRun();
		app.ToHome();
		string history = app.Do("tap Icon", "wait 2", "tap TopInputSearchCity(Clone)", "type TopInputSearchCity(Clone)/Input 广州", "wait 1", "show");
		Assert.Contains("CityListItem(Clone) [tap] \"广州\"", history);
		// Picked there, as on the A-Z list, the city page opened from the home page's city button leads home.
		string home = app.Do("tap CityGrid(Clone)/CityListItem(Clone)", "show");
		Assert.Contains("CityName \"广州\"", home);
		Assert.Contains("羊城钢琴艺术中心", home);
		app.Restart();
		history = app.Do("tap Icon", "wait 2", "tap TopInputSearchCity(Clone)", "wait 1", "show");
		Assert.Contains("CityListItem(Clone) [tap] \"广州\"", history);
		history = app.Do("tap ClearHistory(Clone)", "wait 2", "tap TopInputSearchCity(Clone)", "wait 1", "show");
		Assert.Contains("暂无记录", history);
		Assert.DoesNotContain("\"广州\"", history);
	}

	// A city picked on the city page that 试听 opened without a city: back on the home page the list is that
	// city's from page 1, with 浏览更多 again.
	[Fact]
	public void CityPickedAfterThePromptRefreshesTheHomeList()
	{
		using var app = new AppRun();
		app.ToHome();
		string home = app.Do("tap MoreOrgs", "tap TrialClass", "wait 1", "tap G", "tap 广州", "show");
		Assert.Contains("羊城钢琴艺术中心", home);
		Assert.DoesNotContain("星光钢琴艺术中心", home);
		Assert.Contains("MoreOrgs [tap]", home);
	}

	// Without a city the search entries send the user to the city page; the phone's own city
	// (native callback) then limits the search.
	[Fact]
	public void SearchNeedsACityAndTakesThePhonesCity()
	{
		using var app = new AppRun();
		app.ToHome();
		string cities = app.Do("tap FindOrg", "show");
		Assert.Contains("请选择城市", cities);
		Assert.Contains("RightCityLine(Clone)", cities);
		string found = app.Do("back", "send \"UI Root\" PushMyCityNameFromAndroid 上海", "tap FindOrg", "show");
		Assert.Contains("申城小提琴学校", found);
		Assert.DoesNotContain("星光钢琴艺术中心", found);
		// A phone city that the city list lacks: a keyword search says so and leaves no loading box.
		app.Restart();
		app.Do("send \"UI Root\" PushMyCityNameFromAndroid 纽约", "tap FindOrg", "wait 13");
		string lacking = app.Do("type TopInputSearch(Clone)/Input 钢琴", "call TopInputSearch.Srarch", "show");
		Assert.Contains("城市参数错误", lacking);
		Assert.DoesNotContain("Loading(Clone)", lacking);
	}

	// Organisations of the city, the next page on scrolling down, a subject filter, a keyword, and a result
	// opening its detail page.
	[Fact]
	public void SearchOrganisationsPagedFilteredAndOpened()
	{
		using var app = new AppRun();
		app.ToHome();
		string first = app.Do("tap Icon", "wait 1", "tap H", "tap 杭州", "tap FindOrg", "show");
		Assert.Contains("杭州芭蕾艺术学校01", first);
		Assert.DoesNotContain("杭州钢琴艺术学校52", first);
		string last = app.Do("call UIScrollView.Scroll -200", "call UIScrollView.Scroll -200", "show");
		Assert.Contains("杭州钢琴艺术学校52", last);
		Assert.Contains("加载完毕", last);
		string piano = app.Do("tap Subject", "tap 音乐", "tap SubjectIcon(Clone)", "show");
		Assert.Contains("Name \"钢琴\"", piano);
		Assert.Contains("杭州钢琴艺术学校04", piano);
		Assert.DoesNotContain("杭州芭蕾艺术学校01", piano);
		string one = app.Do("type TopInputSearch(Clone)/Input 学校48", "call TopInputSearch.Srarch", "show");
		Assert.Contains("杭州钢琴艺术学校48", one);
		Assert.DoesNotContain("杭州钢琴艺术学校04", one);
		// The detail page fills in (its picture comes after the contact it reads).
		Assert.Matches("Photo \".*upload-org-548.jpg\"", app.Do("tap 杭州钢琴艺术学校48", "show"));
	}

	// Courses (type 0) with a price band, then discounted courses (type 1), one opening its page.
	[Fact]
	public void SearchCoursesAndDiscountedCourses()
	{
		using var app = new AppRun();
		// While the specialities cannot be had, the speciality tab opens nothing (and does not throw).
		app.Server.FailNext("profession/appQuery.do", 3);
		app.ToHome();
		string courses = app.Do("tap Icon", "tap 北京", "tap ChooseCourse", "tap Subject", "show");
		Assert.DoesNotContain("NullReferenceException", app.Log);
		Assert.Contains("芭蕾基础班", courses);
		Assert.DoesNotContain("钢琴体验特惠课", courses);
		string band = app.Do("tap Filter", "tap P1", "tap FilterPanel/Confirm", "show");
		Assert.Contains("少儿钢琴启蒙班", band);
		Assert.DoesNotContain("芭蕾基础班", band);
		string discounted = app.Do("tap Kind", "tap Kind2", "show");
		Assert.Contains("LabelYouhuiDescription \"减价200元（在线报名特惠）\"", discounted);
		Assert.DoesNotContain("少儿钢琴启蒙班", discounted);
		Assert.Contains("TehuiKechenXiangqin_Page(Clone)", app.Do("tap 钢琴体验特惠课", "show"));
	}

	// The home page's keyword box searches organisations of any age; a keyword without results shows the
	// empty picture.
	[Fact]
	public void KeywordSearchAndItsEmptyResult()
	{
		using var app = new AppRun();
		app.ToHome();
		string found = app.Do("send \"UI Root\" PushMyCityNameFromAndroid 北京", "type Input 舞蹈", "call TopInputSearchMenu.JumpToSrarch", "show");
		Assert.Contains("七彩童年舞蹈学校", found);
		Assert.DoesNotContain("星光钢琴艺术中心", found);
		string none = app.Do("type TopInputSearch(Clone)/Input 没有这家", "call TopInputSearch.Srarch", "show");
		Assert.Contains("Empty(Clone) \"搜索无结果\"", none);
		Assert.DoesNotContain("七彩童年舞蹈学校", none);
	}

	// The pages with local content only: keywords, categories, opportunity search, its conditions and content.
	[Fact]
	public void LocalContentPagesOpen()
	{
		using var app = new AppRun();
		app.ToHome();
		Assert.Contains("家长课堂家长课堂", app.Do("call YXFrame.ToPage Home/SearchByKey", "show"));
		Assert.Contains("Img \"4\"", app.Do("type TopSearchInput(Clone) 钢琴", "call UIInput.Submit", "show"));
		string conditions = app.Do("call YXFrame.ToPage Chance/OppSearch", "tap TopBtnSearch(Clone)", "show");
		Assert.Contains("才艺分类", conditions);
		Assert.Contains("photo \"数据-01\"", conditions);
		Assert.Contains("晨曦艺苑活动", conditions);
		Assert.Contains("Photo \"详情\"", app.Do("tap BG", "show"));
	}
}
