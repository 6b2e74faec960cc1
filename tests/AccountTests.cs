using Xunit;

public class AccountTests
{
	// Job 2: 我的 asks for a login; phone and password log in and the app goes on to the page asked for.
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
}
