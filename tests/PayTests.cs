using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Server;
using Xunit;

// Signing up for activities (new and older form), uploading works, paying orders.
public class PayTests
{
	// From the start, logged in, the activities of the city (all types), then one activity's detail page.
	static AppRun Detail(string title, string phone = "13800138000", string password = "123456", string city = "北京")
	{
		var app = new AppRun();
		app.ToHome();
		app.LogIn(phone, password);
		app.Do("send \"UI Root\" PushMyCityNameFromAndroid " + city, "tap MenuActivity", "tap 4", "tap Type", "tap 全部", "tap " + title);
		return app;
	}

	// Shows the screen until it holds text (uploads read the file on a thread of their own): the screen, or null.
	static string Until(AppRun app, string text)
	{
		for (int i = 0; i < 30; i++)
		{
			string screen = app.Do("show");
			if (screen.Contains(text)) return screen;
			app.Do("wait 0");
		}
		return null;
	}

	// The device's file manager hands the upload page a file of the data folder; then the upload button.
	static void Upload(AppRun app, string name)
	{
		File.WriteAllText(Path.Combine(app.Data, name), "recording");
		Assert.Contains("device: openFileManage 1", app.Do("tap MovieFiles"));
		app.Do("send UploadWork message " + Path.Combine(app.Data, name), "tap UploadBtn");
	}

	// The new form of a fee activity with audio works and venues wants a work, then the venue row filled;
	// 缴费报名 signs up and opens the order; back on the detail the user is signed up with the fee unpaid.
	[Fact]
	public void SignUpWithAWorkAndAVenueOpensTheOrder()
	{
		using var app = Detail("朗诵艺术夏令营", "13900139000", "654321");
		// More venues than the screen holds: at the list's end 加载完毕 shows, and goes after a while.
		for (int i = 1; i <= 6; i++)
			app.Server.Store.Add("regPlaces", new JsonObject { ["activityId"] = 6, ["NAME"] = "朗诵分会场" + i, ["addr"] = "北京市东城区东直门大街" + i + "号",
				["longitude"] = 116.4, ["latitude"] = 39.94, ["labelVip"] = 0, ["img"] = "upload/org/8.jpg", ["distance"] = 0 });
		app.Do("tap 我要报名");
		Assert.Contains("请先上传作品", app.Do("tap PayAndSignUpBtn", "show"));
		app.Do("tap UploadWorkBtn");
		Upload(app, "poem.mp3");
		Assert.NotNull(Until(app, "您还可以上传1个作品"));
		Assert.Contains("请填写完整信息", app.Do("tap PayAndSignUpBtn", "show"));
		Assert.Contains("七彩童年舞蹈学校", app.Do("tap SelectPlace", "show"));
		Assert.Contains("加载完毕", app.Do("call UIScrollView.Scroll -300", "call UIScrollView.Scroll -300", "show"));
		Assert.DoesNotContain("加载完毕", app.Do("wait 3", "show"));
		Assert.Contains("百灵鸟声乐学堂", app.Do("tap 百灵鸟声乐学堂", "show"));
		string order = app.Do("tap PayAndSignUpBtn", "show");
		Assert.Contains("订单支付", order);
		Assert.Contains("朗诵艺术夏令营", order);
		Assert.Contains("\"80\"", order);
		Assert.Contains("\"上传并支付\"", app.Do("back", "back", "show"));
		var player = app.Server.Store.Rows("players").Single(p => p.Long("activityId") == 6 && p.Long("personId") == 2);
		Assert.Equal(7, player.Long("regPlace"));
		Assert.Contains(app.Server.Store.Rows("works"), w => w.Long("playerId") == player.Long("id"));
	}

	// The older form (from the dream fund's detail) checks the phone, asks to confirm, and a fee activity
	// gets an order, opened for paying; back on the detail the sign-up waits for its fee, each player once.
	[Fact]
	public void OlderFormMakesAnOrder()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("call YXFrame.ToPage Activity/MainActivity", "tap TextureA", "tap Picture", "tap ActivityBottomBar(Clone)/Right");
		Assert.Contains("实际支付￥50", app.Do("show"));
		app.Do("type PhoneInput 1380013800");
		Assert.Contains("请输入正确的手机号码", app.Do("tap ActivityBottomBar(Clone)/Right", "show"));
		app.Do("type PhoneInput 13800138000");
		Assert.Contains("确认提交后不能修改订单信息", app.Do("tap ActivityBottomBar(Clone)/Right", "show"));
		string order = app.Do("tap Now", "show");
		var sn = app.Server.Store.Rows("orders").Single(o => o.Long("personId") == 1 && o.Long("activityId") == 1 && o.Long("state") == 1).Str("sn");
		Assert.Contains("\"" + sn + "\"", order);
		Assert.Contains("全国少儿才艺大赛", order);
		string detail = app.Do("back", "back", "show");
		Assert.Contains("\"未支付\"", detail);
		Assert.Equal(app.Server.Store.Rows("players").Count(p => p.Long("activityId") == 1), detail.Split("HeadPhoto(Clone)").Length - 1);
	}

	// A signed-up player's audio work: the device's file manager hands over the file, the upload stores it,
	// the page then allows one more and offers paying, and the work is listed among the player's works.
	[Fact]
	public void UploadedWorkIsListedAmongThePlayersWorks()
	{
		using var app = Detail("朗诵艺术夏令营");
		string page = app.Do("tap 上传并支付", "show");
		Assert.Contains("您还可以上传2个作品", page);
		Assert.Contains("支付80元", page);
		Assert.DoesNotContain("PayBtn [tap]", page);
		Assert.Contains("请先选择一个文件", app.Do("tap UploadBtn", "show"));
		Upload(app, "poem.mp3");
		Assert.NotNull(Until(app, "\"活动详情\""));
		page = app.Do("tap 上传并支付", "show");
		Assert.Contains("您还可以上传1个作品", page);
		Assert.Contains("SN20261107000004", app.Do("tap PayBtn", "show"));
		var work = app.Server.Store.Rows("works").Single(w => w.Long("playerId") == 7);
		Assert.Equal("recording", System.Text.Encoding.UTF8.GetString(app.Server.Store.Files[work.Str("content")]));
		Assert.Contains(work.Str("title"), app.Do("back", "back", "tap joinUser", "tap 李小明", "tap Audio", "show"));
	}

	// A text work is typed (title and content required); the server counts it, and with the limit reached the
	// detail allows no more uploads.
	[Fact]
	public void TextWorkReachesTheLimit()
	{
		using var app = Detail("书法小明星评选", city: "上海");
		Assert.Contains("请输入内容", app.Do("tap 上传作品", "tap UploadBtn", "show"));
		Assert.Contains("请输入标题", app.Do("wait 1", "type WorkContent 春眠不觉晓，处处闻啼鸟。", "tap UploadBtn", "show"));
		Assert.Contains("\"活动参与中\"", app.Do("type WorkTitle 春晓", "tap UploadBtn", "show"));
		Assert.Contains(app.Server.Store.Rows("works"), w => w.Long("playerId") == 6 && w.Str("title") == "春晓" && w.Str("content") == "春眠不觉晓，处处闻啼鸟。");
	}

	// The new form forgets works uploaded on an earlier visit, the server does not: past the limit it refuses
	// the upload, and tapping upload again sends the file again. (The form here asks for no field but the
	// fixed ones: no venue, none of the optional rows.)
	[Fact]
	public void ServerRefusesWorksPastTheLimitAndARetryIsSent()
	{
		using var app = Detail("小小钢琴家选拔赛");
		app.Server.Store.Find("activities", 2)["regField"] = "0";
		app.Server.Store.Find("activities", 2)["exportOrg"] = 1;
		app.Do("back", "tap 小小钢琴家选拔赛", "tap 我要报名", "tap UploadWorkBtn");
		Upload(app, "etude.mp4");
		Assert.NotNull(Until(app, "您还可以上传1个作品"));
		app.Do("tap UploadWorkBtn");
		Upload(app, "etude.mp4");
		Assert.NotNull(Until(app, "上传失败，请重新上传图片"));
		app.Do("wait 2", "tap UploadBtn");
		Assert.NotNull(Until(app, "上传失败，请重新上传图片"));
		Assert.Equal(2, app.Server.Store.Rows("works").Count(w => w.Long("activityId") == 2 && w.Long("personId") == 1));
	}

	// The fee's order from the detail's 立即支付; Alipay's order string reaches the device; the provider
	// answers unpaid, so the order page says 支付失败 and goes back to the detail, which still asks for the fee.
	[Fact]
	public void UnpaidOrderShowsPaymentFailed()
	{
		using var app = Detail("全国少儿才艺大赛", "13900139000", "654321");
		Assert.Contains("\"SN20261112000008\"", app.Do("tap 立即支付", "show"));
		Assert.Contains("device: alipay out_trade_no=\"SN20261112000008\"", app.Do("tap Btn_alipay"));
		Assert.Contains("支付失败", app.Do("send \"UI Root\" PayFailCallBack 4000", "show"));
		Assert.Matches("Mask\\s+Label \"支付失败\"", app.Do("send OrderInfo(Clone) CheckOrderState 4000", "show"));
		Assert.Contains("\"立即支付\"", app.Do("wait 3", "show"));
	}

	// WeChat's parameters reach the device; once the order is paid (the server's own method, as a
	// provider's notice would) WeChat refuses it (the button stays usable), the order page says 付款成功 and the
	// refreshed detail shows the user taking part.
	[Fact]
	public void PaidOrderShowsTheUserAsPaid()
	{
		using var app = Detail("全国少儿才艺大赛", "13900139000", "654321");
		Assert.Contains("device: wxpay stub-app", app.Do("tap 立即支付", "tap Btn_wx"));
		Assert.Contains("支付成功", app.Do("send \"UI Root\" PaySuccessCallBack 0", "show"));
		app.Server.MarkPaid("SN20261112000008");
		Assert.Contains("Btn_wx [tap]", app.Do("tap Btn_wx", "show"));
		Assert.Matches("Mask\\s+Label \"付款成功\"", app.Do("send OrderInfo(Clone) CheckOrderState 0", "show"));
		Assert.Contains("\"活动参与中\"", app.Do("wait 3", "show"));
	}

	// Paying for a discounted course: its sign-up opens the course's order (WeChat: courseBrief/wx.do); unpaid,
	// the course page offers 支付 for the same order (Alipay: courseBrief/al.do).
	[Fact]
	public void DiscountedCourseOrderFromSignUpAndFromThePage()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn("13900139000", "654321");
		string order = app.Do("tap MenuHome", "tap 星光钢琴艺术中心", "tap DiscountsTab/Hit", "tap 钢琴体验特惠课", "tap 报名", "tap 提交", "show");
		var sn = app.Server.Store.Rows("orders").Single(o => o.Long("personId") == 2 && o.Long("relationId") == 9).Str("sn");
		Assert.Contains("\"" + sn + "\"", order);
		Assert.Contains("\"399\"", order);
		Assert.Contains("device: wxpay stub-app", app.Do("tap Btn_wx"));
		app.Do("send OrderInfo(Clone) CheckOrderState 0", "wait 3", "back", "tap 钢琴体验特惠课");
		Assert.Contains("\"" + sn + "\"", app.Do("tap 支付", "show"));
		Assert.Contains("device: alipay out_trade_no=\"" + sn + "\"&subject=\"钢琴体验特惠课\"", app.Do("tap Btn_alipay"));
	}

	// The order's view (the older form opened with the sign-up's activity and order): payLog/info.do fills
	// the sign-up as stored; 支付 opens that order; the view closes cleanly.
	[Fact]
	public void OrderViewOfTheOlderFormLeadsToPaying()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn("13900139000", "654321");
		string view = app.Do("call YXFrame.ToPage Activity/ApplyActivity/ApplyActivity pageType=2 id=1 sn=SN20261112000008", "show");
		Assert.Contains("TopTitle(Clone) \"订单详情\"", view);
		Assert.Contains("Sex \"女\"", view);
		Assert.Contains("Place \"星光钢琴艺术中心\"", view);
		Assert.Contains("name \"实际支付￥50\"", view);
		string order = app.Do("tap ActivityBottomBar(Clone)/Right", "show");
		Assert.Contains("No \"SN20261112000008\"", order);
		Assert.Contains("Content \"全国少儿才艺大赛\"", order);
		app.Do("back", "back");
		Assert.DoesNotContain("ApplyActivity.OnDestroy", app.Log);
	}
}
