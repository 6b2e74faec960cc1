// Stand-in for the app's backend: registration with an SMS code, password reset and change, profile
// edits and the head photo. The SMS gateway stand-in prints the code it "sends" and keeps it in
// table "smsCodes" {mobile, code, validated}; third-party sign-in (sso) is a sign-in service and fails.
using System;
using Microsoft.AspNetCore.Http;

namespace Server.Areas
{
	public static class AccountMore
	{
		// The text the app's register page looks for in an error reply (Login.RegisterErrCallback).
		const string WrongCode = "验证码不正确，请重新获取";

		public static void Map(Api api)
		{
			api.Post("sendSMSVerification.do", req =>
			{
				var mobile = req["mobile"];
				if (mobile == null)
					return Reply.Fail("请输入手机号");
				var code = Random.Shared.Next(1000, 10000).ToString();
				req.Store.Rows("smsCodes").RemoveAll(c => c.Str("mobile") == mobile);
				req.Store.Add("smsCodes", new() { ["mobile"] = mobile, ["code"] = code, ["validated"] = false });
				Console.WriteLine("sms: " + mobile + " code " + code);
				return Reply.Ok();
			});
			// A wrong code is an error reply (status 400, the message as text): the app handles it in its
			// error callback, which clears only the code field.
			api.Post("personAccount/reg.do", req =>
			{
				var no = req["accountNo"];
				if (Code(req, no) == null)
					return Results.Text(WrongCode, "text/plain; charset=utf-8", null, 400);
				if (req.Store.Rows("persons").Exists(p => p.Str("accountNo") == no))
					return Reply.Fail("该手机号已注册");
				if ((req["password"] ?? "").Length < 6)
					return Reply.Fail("密码少于6位");
				req.Store.Rows("smsCodes").Remove(Code(req, no));
				var person = req.Store.Add("persons", new()
				{
					["accountNo"] = no, ["password"] = req["password"], ["name"] = "用户" + no.Substring(Math.Max(0, no.Length - 4)),
					["contact"] = no, ["yiAge"] = "0", ["img"] = "upload/person/default.png", ["fansCount"] = 0, ["attentionCount"] = 0, ["duration"] = 0
				});
				return new { result = 1, person = person.Without("password") };
			});
			api.Post("personAccount/smsCodeValidate.do", req =>
			{
				if (!req.Store.Rows("persons").Exists(p => p.Str("accountNo") == req["accountNo"]))
					return Reply.Fail("该手机号未注册");
				var code = Code(req, req["accountNo"]);
				if (code == null)
					return Reply.Fail(WrongCode);
				code["validated"] = true;
				return Reply.Ok();
			});
			// No code in the request: the number's code must have passed smsCodeValidate.do.
			api.Post("personAccount/resetPassword.do", req =>
			{
				var code = req.Store.Rows("smsCodes").Find(c => c.Str("mobile") == req["accountNo"] && c["validated"]?.GetValue<bool>() == true);
				var person = req.Store.Rows("persons").Find(p => p.Str("accountNo") == req["accountNo"]);
				if (code == null || person == null)
					return Reply.Fail("请先获取并提交验证码");
				if ((req["password"] ?? "").Length < 6)
					return Reply.Fail("密码少于6位");
				req.Store.Rows("smsCodes").Remove(code);
				person["password"] = req["password"];
				return Reply.Ok();
			});
			api.Post("personAccount/sso.do", req => Reply.Fail("第三方登录不可用"));
			api.PostUser("personAccount/editPassword.do", (req, user) =>
			{
				if (user.Str("password") != req["oldPass"])
					return Reply.Fail("原密码错误");
				if ((req["newPass"] ?? "").Length < 6)
					return Reply.Fail("密码少于六位");
				user["password"] = req["newPass"];
				return Reply.Ok();
			});
			// The logged-in user's own profile (the app sends its id as well).
			api.PostUser("person/personedit.do", (req, user) =>
			{
				req.Fill(user, "name contact place speciality yiAge", "sex birth height weight");
				return new { result = 1, person = user.Without("password") };
			});
			// Multipart personId + file (png): stored under a new served path, which becomes the person's img.
			api.PostUser("savePortrait.do", (req, user) =>
			{
				var file = req.Files?.GetFile("file");
				if (file == null)
					return Reply.Fail("请选择图片");
				var path = "upload/person/" + user.Long("id") + "-" + req.Store.Now + ".png";
				req.Keep(file, path);
				user["img"] = path;
				return new { result = 1, person = user.Without("password") };
			});
		}

		// The code row sent to this number, when the request's smsCode matches it.
		static System.Text.Json.Nodes.JsonObject Code(Req req, string mobile) =>
			req.Store.Rows("smsCodes").Find(c => c.Str("mobile") == mobile && c.Str("code") == req["smsCode"]);
	}
}
