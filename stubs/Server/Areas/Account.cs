// Stand-in for the app's backend: accounts and sessions. Accounts are the rows of "persons"
// (accountNo = phone number, password); login sets the JSESSIONID session cookie.
namespace Server.Areas
{
	public static class Account
	{
		public static void Map(Api api)
		{
			api.Post("personAccount/login.do", req =>
			{
				var person = req.Store.Rows("persons").Find(p => p.Str("accountNo") == req["accountNo"]);
				if (person == null || person.Str("password") != req["password"])
					return Reply.Fail("账号或密码错误");
				req.SignIn(person.Long("id").Value);
				return new { result = 1, person = person.Without("password") };
			});
			api.PostUser("personAccount/exit.do", (req, user) =>
			{
				req.SignOut();
				return Reply.Ok();
			});
		}
	}
}
