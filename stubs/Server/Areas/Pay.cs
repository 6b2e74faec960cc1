// Stand-in for the app's backend: signing up for activities (a "players" row), uploading works, and orders
// ("orders": sn, personId, goodsType 0 activity / 1 course, relationId, name, orgName, amount, aimg, orderTime,
// state 1 unpaid, 2 paid, 3 deleted). The payment providers are billing services: their endpoints answer the
// parameters the app hands to the device and the order stays unpaid (StubServer.MarkPaid is a test's own call).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Pay
	{
		public static void Map(Api api)
		{
			api.Post("joinActivity/regPlace.do", req => Reply.Rows(req, req.Store.Rows("regPlaces").Where(p => p.Long("activityId") == req.Long("aid")), 100));
			// The sign-up form; workId = the ids of works uploaded before signing up ("12,15"), which become the player's.
			api.PostUser("activity/reg.do", (req, user) =>
				SignUp(req, user, req.Store.Find("activities", req.Long("activityId")), out _) ?? Reply.Ok());
			// The older sign-up form (rid = the activity): joinState 1 with the order's sn when there is a fee, else 2.
			api.PostUser("joinActivity/join.do", (req, user) =>
			{
				var a = req.Store.Find("activities", req.Long("rid"));
				if (SignUp(req, user, a, out _) is object fail)
					return fail;
				return (a.Long("amount") ?? 0) > 0 ? new { result = 1, joinState = 1, sn = ActivityOrder(req, user, a).Str("sn") } : new { result = 1, joinState = 2, sn = (string)null };
			});
			// The user's sign-up for the activity rid as its order page shows it.
			api.PostUser("payLog/info.do", (req, user) =>
			{
				var a = req.Store.Find("activities", req.Long("rid"));
				var p = Activity.Player(req, a);
				if (p == null)
					return Reply.Fail("您还未报名该活动");
				return new
				{
					result = 1, amount = a.Long("amount") ?? 0, aname = a.Str("title"), name = p.Str("name"), contact = p.Str("contact"), sex = p.Long("sex") ?? 1,
					speciality = p.Str("speciality"), yiAge = p.Str("yiAge"), birth = p.Long("birth") ?? 0, regName = req.Store.Find("regPlaces", p.Long("regPlace"))?.Str("NAME")
				};
			});
			// The fee's order for a signed-up user: the unpaid one, or a new one.
			api.PostUser("activity/pay.do", (req, user) =>
			{
				var a = req.Store.Find("activities", req.Long("activityId"));
				if (a == null)
					return Reply.Fail("活动不存在");
				if (Activity.Player(req, a) == null)
					return Reply.Fail("请先报名");
				if (Activity.RegState(req, a) == 2)
					return Reply.Fail((a.Long("amount") ?? 0) > 0 ? "您已支付" : "该活动无需支付");
				return new { result = 1, sn = ActivityOrder(req, user, a).Str("sn") };
			});
			api.PostUser("courseBrief/pay.do", (req, user) =>
			{
				var c = req.Store.Find("courses", req.Long("courseId"));
				if (c == null || c.Long("type") != 1)
					return Reply.Fail("该课程无需在线支付");
				if (!Org.SignedUp(req, 2, c.Long("id")))
					return Reply.Fail("请先报名");
				if (Activity.Order(req, 1, c.Long("id"), 2) != null)
					return Reply.Fail("您已支付");
				var order = Activity.Order(req, 1, c.Long("id"), 1) ?? NewOrder(req, user, 1, c.Long("id"), c.Str("name"), c.Str("organizationName"), c["amount"]?.GetValue<double>() ?? 0, c.Str("img"));
				return new { result = 1, sn = order.Str("sn") };
			});
			// Multipart "myfile" (type 0 picture, 1 video, 2 audio) or, for type 3, title and content in the query.
			// result 1 stored (id, path), 2 refused, 3 no session.
			api.Post("activity/uploadWork.do", req =>
			{
				var a = req.Store.Find("activities", req.Long("activityId"));
				if (req.User == null)
					return new { result = 3 };
				var mine = req.Store.Rows("works").Count(w => w.Long("personId") == req.User.Long("id") && w.Long("activityId") == a?.Long("id"));
				var type = req.Long("type") ?? a?.Long("workType") ?? 0;
				var file = req.Files?.GetFile("myfile");
				if (a == null || a.Long("phase") == 2 || mine >= (a.Long("workNum") ?? 0) || (type == 3 ? req["content"] == null : file == null))
					return new { result = 2 };
				var work = req.Store.Add("works", new JsonObject
				{
					["activityId"] = a.Long("id"), ["personId"] = req.User.Long("id"), ["playerId"] = Activity.Player(req, a)?.Long("id"), ["type"] = type,
					["title"] = req["title"] ?? Path.GetFileNameWithoutExtension(file?.FileName ?? "作品"), ["click"] = 0, ["createTime"] = req.Store.Now
				});
				string path = null;
				if (type == 3)
				{
					work["content"] = req["content"];
					work["img"] = "upload/work/text.png";
				}
				else
				{
					path = "upload/work/" + work.Long("id") + Path.GetExtension(file.FileName);
					req.Keep(file, path);
					work["content"] = path;
					work["img"] = type == 0 ? path : "upload/work/" + work.Long("id") + ".jpg";
				}
				return new { result = 1, id = work.Long("id"), path };
			});
			Provider(api, "activity/pay/al.do", 0, false);
			Provider(api, "courseBrief/al.do", 1, false);
			Provider(api, "activity/pay/wx.do", 0, true);
			Provider(api, "courseBrief/wx.do", 1, true);
			// The order's stored state: joinState "2" paid, else "1".
			api.Post("Orders/query.do", req =>
			{
				var order = req.Store.Rows("orders").Find(o => o.Str("sn") == req["sn"]);
				return order == null ? Reply.Fail("订单不存在") : new { result = 1, joinState = order.Long("state") == 2 ? "2" : "1" };
			});
			// The user's orders, newest first, by state (1 unpaid, 2 paid, 3 deleted; all but deleted when none);
			// id = the last order of the previous page; next 1 = more follow.
			api.PostUser("Orders/my.do", (req, user) =>
			{
				var (list, next) = req.After(req.Store.Rows("orders").Where(o => o.Long("personId") == user.Long("id") && (req.Long("state") is long s ? o.Long("state") == s : o.Long("state") != 3)));
				return new { result = 1, next, list };
			});
			api.PostUser("Orders/delete.do", (req, user) =>
			{
				var order = req.Store.Find("orders", req.Long("id"));
				if (order == null || order.Long("personId") != user.Long("id") || order.Long("state") != 1)
					return Reply.Fail("只能删除待支付的订单");
				order["state"] = 3;
				return Reply.Ok();
			});
		}

		// Signs the user up for the activity (null) or answers why not.
		static object SignUp(Req req, JsonObject user, JsonObject a, out JsonObject player)
		{
			player = null;
			if (a == null)
				return Reply.Fail("活动不存在");
			if (a.Long("phase") != 0)
				return Reply.Fail("报名已截止");
			if (Activity.Player(req, a) != null)
				return Reply.Fail("您已报名");
			if (Activity.Players(req, a).Count() >= (a.Long("plimit") ?? 0))
				return Reply.Fail("报名人数已满");
			if (req["name"] == null || req["contact"] == null)
				return Reply.Fail("请填写完整信息");
			player = req.Store.Add("players", req.Fill(
				new JsonObject { ["activityId"] = a.Long("id"), ["personId"] = user.Long("id"), ["img"] = user.Str("img"), ["phase"] = 1, ["state"] = 1, ["regDate"] = req.Store.Now },
				"name contact speciality yiAge idNum qq email teaName teaContact teaWork fax postcode", "sex birth height city regPlace"));
			var ids = (req["workId"] ?? "").Split(',').Select(Row.ToLong).ToList();
			foreach (var w in req.Store.Rows("works").Where(w => ids.Contains(w.Long("id")) && w.Long("personId") == user.Long("id") && w.Long("activityId") == a.Long("id")))
				w["playerId"] = player.Long("id");
			return null;
		}

		static JsonObject ActivityOrder(Req req, JsonObject user, JsonObject a) =>
			Activity.Order(req, 0, a.Long("id"), 1) ?? NewOrder(req, user, 0, a.Long("id"), a.Str("title"), a.Str("actName"), a.Long("amount") ?? 0, a.Str("img"));

		static JsonObject NewOrder(Req req, JsonObject user, int goodsType, long? id, string name, string orgName, double amount, string img)
		{
			var order = req.Store.Add("orders", new JsonObject
			{
				["personId"] = user.Long("id"), ["goodsType"] = goodsType, ["activityId"] = id, ["relationId"] = id, ["name"] = name, ["orgName"] = orgName,
				["amount"] = amount, ["aimg"] = img, ["state"] = 1, ["orderTime"] = req.Store.Now
			});
			order["sn"] = "SN" + DateTimeOffset.FromUnixTimeMilliseconds(req.Store.Now).ToOffset(TimeSpan.FromHours(8)).ToString("yyyyMMdd") + order.Long("id")?.ToString("D6");
			return order;
		}

		// A payment provider's order parameters for an unpaid order (sn): Alipay's order string (msg) or WeChat's
		// seven fields. Nothing is paid here.
		static void Provider(Api api, string path, int goodsType, bool wx) => api.PostUser(path, (req, user) =>
		{
			var order = req.Store.Rows("orders").Find(o => o.Str("sn") == req["sn"] && o.Long("goodsType") == goodsType && o.Long("personId") == user.Long("id"));
			if (order == null || order.Long("state") != 1)
				return Reply.Fail(order == null ? "订单不存在" : "订单已支付");
			var fields = "out_trade_no=\"" + order.Str("sn") + "\"&subject=\"" + order.Str("name") + "\"&total_fee=\"" + order.Str("amount") + "\"";
			var sign = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(fields))).ToLowerInvariant();
			if (!wx)
				return new { result = 1, msg = fields + "&sign=\"" + sign + "\"" };
			return new
			{
				result = 1, appid = "stub-app", partnerid = "stub-partner", prepayid = "wx" + order.Str("sn"), package = "Sign=WXPay",
				noncestr = sign.Substring(0, 16), timestamp = (req.Store.Now / 1000).ToString(), sign
			};
		});
	}
}
