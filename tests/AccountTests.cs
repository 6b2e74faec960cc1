using System;
using System.IO;
using Server;
using Xunit;

public class AccountTests
{
	// 我的 asks for a login; phone and password log in and the app goes on to the page asked for.
	[Fact]
	public void LoginOpensTheRequestedPage()
	{
		using var app = new AppRun();
		app.ToHome();
		string mine = app.LogIn();
		Assert.Contains("My_MainPage(Clone)", mine);
		Assert.Contains("labelName \"李小明\"", mine);
		Assert.DoesNotContain("LoginPage(Clone)", mine);
	}

	// The stored phone and password log in silently at the next start (Home's auto-login).
	[Fact]
	public void NextStartLogsInSilently()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn("13900139000", "654321");
		app.Restart();
		app.Do("tap MenuMine");
		string mine = app.Do("show");
		Assert.Contains("labelName \"王小红\"", mine);
		Assert.DoesNotContain("LoginPage(Clone)", mine);
	}

	// QQ and WeChat sign-in ask the ShareSDK stand-in, which fails; the app logs its message and stays.
	[Fact]
	public void QqAndWeChatSignInFail()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("tap MenuMine");
		Assert.Contains("device: getUserInfo QQ", app.Do("tap TextureQQLogin"));
		Assert.Contains("device: getUserInfo WeChat", app.Do("tap TextureWXLogin"));
		Assert.Contains("LoginPage(Clone)", app.Do("show"));
		Assert.Contains("GetUserInfoResultHandler: fail", app.Log);
	}

	// Register with the code the server sent; the stored new account logs in (跳过).
	[Fact]
	public void RegisterWithSmsCode()
	{
		using var app = new AppRun();
		app.ToHome();
		Assert.Contains("LabelState \"注册成功！\"", Register(app, "13600136000"));
		app.Do("tap Jump");
		app.Do("tap MenuMine");
		Assert.Contains("labelName \"用户6000\"", app.Do("show"));
	}

	// Forgot password: code, new password; the new one logs in, the old one no longer does.
	[Fact]
	public void ResetPassword()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("tap MenuMine");
		app.Do("type SpriteUserNameBg 13900139000");
		app.Do("tap ToForgetPassword");
		app.Do("tap FindSendCode");
		app.Do("type FindCode " + Code(app, "13900139000"));
		app.Do("tap FindCommit");
		// Back from the new password goes to the code, which is sent again.
		Assert.Contains("LabelTitle \"忘记密码\"", app.Do("tap LoginBack", "show"));
		Assert.Contains("LabelTitle \"重置密码\"", app.Do("tap FindCommit", "show"));
		app.Do("type FindMima1 888888");
		app.Do("type FindMima2 888888");
		app.Do("tap FindCommit");
		Assert.Contains("\"修改成功\"", app.Do("show"));
		app.Do("type LoginSpriteMimaBg 654321");
		app.Do("tap LoginButton");
		Assert.Contains("LabelState \"账号或密码错误\"", app.Do("show"));
		app.Do("type LoginSpriteMimaBg 888888");
		app.Do("tap LoginButton");
		Assert.Contains("labelName \"王小红\"", app.Do("show"));
	}

	// After registering (on a phone whose earlier user was logged in at its start), 完善个人信息 opens
	// PersonInfo; the picked and typed values are saved, Index starts again at Home and 我的信息 shows them.
	[Fact]
	public void CompleteProfile()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Restart();
		app.Do("tap MenuMine", "tap Exit");
		Register(app, "13600136000");
		app.Do("tap UserInfo");
		app.Do("tap SexRow");
		app.Do("tap Male");
		app.Do("tap BirthRow");
		app.Do("tap SelectBrithday/Confirm");
		app.Do("tap AdvantageRow");
		// 音乐, then 曲艺 (no subjects of its own), then 音乐 again shows its own.
		app.Do("tap AdvantageRow(Clone)");
		app.Do("tap 曲艺");
		app.Do("tap AdvantageRow(Clone)");
		app.Do("tap AdvantageTile(Clone)");
		app.Do("tap SelectAdvantage/Confirm");
		app.Do("type NameInput 小明");
		app.Do("type PhoneInput 13700001111");
		app.Do("type YearInput 2");
		app.Do("tap 提交");
		Assert.Contains("Home(Clone)", app.Do("show"));
		var person = app.Server.Store.Rows("persons").Find(p => p.Str("accountNo") == "13600136000");
		Assert.Equal("小明 0 钢琴 2 13700001111", $"{person.Str("name")} {person.Str("sex")} {person.Str("speciality")} {person.Str("yiAge")} {person.Str("contact")}");
		// The default date, a day of China time (the phone's).
		Assert.Equal(new DateTime(2012, 12, 31), DateTime.UnixEpoch.AddMilliseconds(person.Long("birth").Value).AddHours(8).Date);
		Assert.Contains("Tel \"13700001111\"", app.Do("tap MenuMine", "tap 我的信息", "show"));
	}

	// 退出登录 on My_MainPage and on MineInfo end the session; 我的 asks for a login again.
	[Fact]
	public void LogOut()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("tap Exit");
		Assert.Empty(app.Server.Store.Sessions);
		app.Do("tap MenuMine");
		app.Do("type LoginSpriteMimaBg 123456");
		app.Do("tap LoginButton");
		app.Do("tap 我的信息");
		app.Do("tap Quit");
		Assert.Empty(app.Server.Store.Sessions);
		app.Do("tap MenuMine");
		Assert.Contains("LoginPage(Clone)", app.Do("show"));
	}

	// The edit form (sex, birthday, name, address, years of practice) saves and the profile shows it; a save
	// the server refuses keeps the form open and the profile as it was.
	[Fact]
	public void EditProfile()
	{
		using var app = new AppRun();
		// The home page's request for the specialities fails; the speciality picker asks again and shows them.
		app.Server.FailNext("profession/appQuery.do");
		app.ToHome();
		app.LogIn();
		app.Do("tap 我的信息");
		app.Do("tap 编辑");
		Assert.Contains("Name \"音乐\"", app.Do("tap MajorItem(Clone)", "show"));
		app.Do("tap SexRow");
		app.Do("tap Female");
		app.Do("tap BirthRow");
		// 29 February, then a year that is not leap: the day wheel ends at 28 and the date is taken.
		app.Do("tap 2004", "wait 1", "tap MonthWheel/2", "wait 1", "tap DaySlider(Clone)/29", "wait 1", "tap 2005", "wait 1");
		Assert.Contains("right \"2005-2-28\"", app.Do("tap SelectBrithday/Confirm", "show"));
		app.Do("tap BirthRow");
		// A tap on a row turns its wheel there (the day's 1 under its own wheel, not the month's).
		app.Do("tap 2005", "tap MonthWheel/1", "tap DaySlider(Clone)/1", "wait 1", "tap SelectBrithday/Confirm");
		app.Do("type NameRow 李大明");
		app.Do("type AddrRow 北京市西城区");
		// A second speciality row, then the first one deleted: the row left is the one saved.
		app.Do("tap AddMajor", "tap MajorItem(Clone)/Delete", "tap MajorItem(Clone)", "tap AdvantageRow(Clone)", "tap AdvantageTile(Clone)", "tap SelectAdvantage/Confirm");
		app.Do("type YiageItem(Clone) 5");
		string refused = app.WithoutSessions("tap Save", "show");
		Assert.Contains("\"请先登录\"", refused);
		Assert.Contains("MineInfoApply(Clone)", refused);
		Assert.Contains("Name \"李小明\"", refused);
		app.Do("tap Save");
		string info = app.Do("show");
		Assert.Contains("Name \"李大明\"", info);
		Assert.Contains("Sex \"女\"", info);
		// Born on 1 January 2005: the age is the years since then (China's year, as the phone counts).
		Assert.Contains("Age \"" + (DateTime.UtcNow.AddHours(8).Year - 2005) + "\"", info);
		var person = app.Server.Store.Find("persons", 1);
		Assert.Equal(new DateTime(2005, 1, 1), DateTime.UnixEpoch.AddMilliseconds(person.Long("birth").Value).AddHours(8).Date);
		Assert.Equal("李大明 1 北京市西城区 5", $"{person.Str("name")} {person.Str("sex")} {person.Str("place")} {person.Str("yiAge")}");
	}

	// 密码修改 changes the password on the server.
	[Fact]
	public void ChangePassword()
	{
		using var app = new AppRun();
		app.ToHome();
		app.LogIn();
		app.Do("tap 密码修改");
		app.Do("type OldPwd 123456");
		app.Do("type NewPwd 555555");
		app.Do("type ConfirmPwd 555555");
		app.Do("tap Confirm");
		Assert.Equal("555555", app.Server.Store.Find("persons", 1).Str("password"));
		Assert.Contains("My_MainPage(Clone)", app.Do("show"));
	}

	// The head photo: the device is asked for a picture, its file name comes back from the native side,
	// the upload stores it and the profile shows the served picture.
	[Fact]
	public void HeadPhoto()
	{
		using var app = new AppRun();
		var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
		File.WriteAllBytes(Path.Combine(app.Data, "head.png"), png);
		app.ToHome();
		app.LogIn();
		app.Do("tap 我的信息");
		app.Do("tap HeadPhoto");
		Assert.Contains("device: openPhoto headPhoto", app.Do("tap 从相册选择"));
		app.Do("send SelectPhoto message head.png");
		string img = app.Server.Store.Find("persons", 1).Str("img");
		Assert.Equal(png, app.Server.Store.Files[img]);
		Assert.Contains("HeadPhoto [tap] \"" + app.Server.BaseUrl + img + "\"", app.Do("show"));
	}

	// Harmless mistakes on the login page: an empty phone and a short password get the app's own messages.
	[Fact]
	public void LoginChecksPhoneAndPassword()
	{
		using var app = new AppRun();
		app.ToHome();
		app.Do("tap MenuMine");
		app.Do("tap LoginButton");
		Assert.Contains("LabelState \"账号不是手机号码\"", app.Do("show"));
		app.Do("wait 3");
		app.Do("type SpriteUserNameBg 13800138000");
		app.Do("type LoginSpriteMimaBg 123");
		app.Do("tap LoginButton");
		Assert.Contains("LabelState \"密码少于6位\"", app.Do("show"));
		Assert.Empty(app.Server.Store.Sessions);
	}

	// Fills the register form with the code the server sent and submits it; returns `show`.
	static string Register(AppRun app, string phone)
	{
		app.Do("tap MenuMine");
		app.Do("tap ToRegister");
		app.Do("type SpriteUserNameRegister " + phone);
		app.Do("tap RegisterSendCode");
		app.Do("type RegisterSpriteMimaBg 666666");
		app.Do("type SpriteYanzhenMaBg " + Code(app, phone));
		app.Do("tap CheckBox");
		app.Do("tap RegisterCommit");
		return app.Do("show");
	}

	static string Code(AppRun app, string phone) => app.Server.Store.Rows("smsCodes").Find(c => c.Str("mobile") == phone).Str("code");
}
