using System.IO;
using System.Linq;
using Server;
using Xunit;

// Issue 8: signing up for activities (new and older form), uploading works, paying orders.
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

	// Job 21: the new form of a fee activity with audio works and venues wants a work, then the venue row filled;
	// 缴费报名 signs up and opens the order; back on the detail the user is signed up with the fee unpaid.
	[Fact]
	public void SignUpWithAWorkAndAVenueOpensTheOrder()
	{
		using var app = Detail("朗诵艺术夏令营", "13900139000", "654321");
		app.Do("tap 我要报名");
		Assert.Contains("请先上传作品", app.Do("tap PayAndSignUpBtn", "show"));
		app.Do("tap UploadWorkBtn");
		Upload(app, "poem.mp3");
		Assert.NotNull(Until(app, "您还可以上传1个作品"));
		Assert.Contains("请填写完整信息", app.Do("tap PayAndSignUpBtn", "show"));
		Assert.Contains("七彩童年舞蹈学校", app.Do("tap SelectPlace", "show"));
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
}
