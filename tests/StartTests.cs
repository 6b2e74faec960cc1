using Server;
using Xunit;

public class StartTests
{
	// The first start goes through the advertisement, the config check and the guide to the home
	// page, which lists the server's banners, ad tiles and hot organisations; 浏览更多 adds the next page;
	// the next start goes straight to the home page.
	[Fact]
	public void FirstStartReachesHomeWithTheServersOrganisations()
	{
		using var app = new AppRun();
		Assert.Contains("Advertisement", app.Do("show"));
		string home = app.ToHome();
		Assert.Contains("星光钢琴艺术中心", home);
		Assert.Contains("未来之星主持朗诵学校", home);
		Assert.Contains("upload/banner/1.jpg", home);
		Assert.Contains("upload/adv/shipin.png", home);
		Assert.DoesNotContain("岭南", home);
		app.Do("tap MoreOrgs");
		string more = app.Do("show");
		Assert.Contains("星光钢琴艺术中心", more);
		Assert.Contains("岭南", more);
		// The next start skips the advertisement and the guide; with fewer than four ad rows the tiles
		// that have one still open their page.
		app.Server.Store.Rows("ads").RemoveAll(a => a.Long("position") > 2);
		app.Restart();
		Assert.Contains("星光钢琴艺术中心", app.Do("show"));
		Assert.Contains("VideoList(Clone)", app.Do("tap Ad0", "show"));
	}

	// A server announcing another version stops the app at the update dialog.
	[Fact]
	public void AnotherVersionStopsAtTheUpdateDialog()
	{
		using var app = new AppRun("9.9");
		app.Do("call LodingAdt.TurnToLogin");
		string screen = app.Do("show");
		Assert.Contains("有新版本9.9版，请下载更新！", screen);
		Assert.DoesNotContain("Home(Clone)", screen);
		Assert.DoesNotContain("Slide3", screen);
	}
}
