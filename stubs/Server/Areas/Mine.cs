// Stand-in for the app's backend: the user's own area. Dashboard and spaces, follows ("attentions":
// personId follows attentionId; the persons' fansCount and attentionCount are counted from it), space photos
// ("personPhotos"), the joined and collected lists (from "registrations", "players" and "collects"), the user's
// comments and the growth record page.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Server.Areas
{
	public static class Mine
	{
		public static void Map(Api api)
		{
			api.PostUser("my/myIndex.do", (req, user) =>
			{
				Count(req, user);
				return new { result = 1, fansCount = user.Long("fansCount"), attentionCount = user.Long("attentionCount"), step = Practice.Step(req.Store, user), last = new { rank = Practice.RankOf(req.Store, user.Long("id")) } };
			});
			api.Post("my/v2/otherSpace.do", Space);
			api.Post("my/otherSpace.do", Space);
			// Joined (signed up) and collected organisations, courses (type 0 course, 1 discounted), trials, activities.
			api.Post("my/joinOrg.do", req => Reply.Rows(req, Joined(req, 0, "organizations").Select(OrgRow)));
			api.Post("my/colOrg.do", req => Reply.Rows(req, Collected(req, 0, "organizations").Select(OrgRow)));
			api.Post("my/v2/joinCB.do", req => Reply.Rows(req, Joined(req, 2, "courses").Where(c => c.Long("type") == (req.Long("type") ?? 0)).Select(Org.Kechen)));
			api.Post("my/v2/colCB.do", req => Reply.Rows(req, Collected(req, 4, "courses").Where(c => c.Long("type") == (req.Long("type") ?? 0)).Select(Org.Kechen)));
			api.Post("my/joinOA.do", req => Reply.Rows(req, Joined(req, 1, "orgActivities").Select(TrialRow)));
			api.Post("my/colOA.do", req => Reply.Rows(req, Collected(req, 1, "orgActivities").Select(TrialRow)));
			// type = activity type (none or 0: all).
			api.Post("my/v2/joinAct.do", req => Reply.Rows(req, Acts(req, req.Store.Rows("players").Where(p => p.Long("personId") == PersonId(req))
				.Select(p => req.Store.Find("activities", p.Long("activityId"))))));
			api.Post("my/v2/colAct.do", req => Reply.Rows(req, Acts(req, Collected(req, 2, "activities"))));
			api.PostUser("attention/payAttention.do", (req, user) =>
			{
				var other = req.Store.Find("persons", req.Long("attentionId"));
				if (other == null || other == user)
					return Reply.Fail("不能关注该用户");
				if (Follows(req, user.Long("id"), other.Long("id")))
					return Reply.Fail("您已关注");
				req.Store.Add("attentions", new JsonObject { ["personId"] = user.Long("id"), ["attentionId"] = other.Long("id"), ["time"] = req.Store.Now });
				Count(req, user, other);
				return Reply.Ok();
			});
			api.PostUser("attention/cancelAttention.do", (req, user) =>
			{
				if (req.Store.Rows("attentions").RemoveAll(a => a.Long("personId") == user.Long("id") && a.Long("attentionId") == req.Long("attentionId")) == 0)
					return Reply.Fail("您未关注该用户");
				Count(req, user, req.Store.Find("persons", req.Long("attentionId")));
				return Reply.Ok();
			});
			// type 0: the person's fans, 1: whom the person follows. isAtt: 0 the user follows them, 1 not, 2 the user.
			api.Post("attention/listFans.do", req =>
			{
				var id = req.Long("personId");
				var fans = req.Long("type") == 1;
				var rows = req.Store.Rows("attentions").Where(a => (fans ? a.Long("personId") : a.Long("attentionId")) == id).OrderByDescending(a => a.Long("time")).Select(a =>
				{
					var p = req.Store.Find("persons", fans ? a.Long("attentionId") : a.Long("personId"));
					var me = req.User?.Long("id");
					return new JsonObject
					{
						["Id"] = a.Long("id"), ["personId"] = p.Long("id"), ["time"] = a.Long("time"), ["img"] = p.Str("img"), ["name"] = p.Str("name"), ["yiAge"] = p.Str("yiAge"),
						["speciality"] = p.Str("speciality"), ["rank"] = Practice.RankOf(req.Store, p.Long("id")), ["duration"] = Practice.Total(p), ["type"] = req.Long("type") ?? 0,
						["isAtt"] = p.Long("id") == me ? 2 : Follows(req, me, p.Long("id")) ? 0 : 1
					};
				}).ToList();
				return new { result = 1, total = rows.Count, hasNext = req.More(rows.Count), rows = req.Page(rows) };
			});
			// The user's comments on organisations (t 0, in o) or activities (t 3, in a), newest first; id = the
			// last comment of the previous page; next 1 = more follow.
			api.PostUser("comment/my.do", (req, user) =>
			{
				var t = req.Long("t") ?? 0;
				var (mine, next) = req.After(req.Store.Rows("comments").Where(c => c.Long("t") == t && c.Long("personId") == user.Long("id")));
				var list = mine.Select(c =>
				{
					var row = Org.WithAuthor(req, c).Pick("id", "content", "orgEnv", "service", "quality", "cost", "status", "img", "name");
					row["ctime"] = c.Long("commentTime");
					row["pid"] = c.Long("personId");
					row["rid"] = c.Long("relationId");
					row["title"] = t == 0 ? req.Store.Find("organizations", c.Long("relationId"))?.Str("name") : req.Store.Find("activities", c.Long("relationId"))?.Str("title");
					return row;
				}).ToList();
				var part = new { list, next };
				return new { result = 1, o = t == 0 ? part : null, a = t == 0 ? null : part };
			});
			api.PostUser("comment/delete.do", (req, user) =>
				req.Store.Rows("comments").RemoveAll(c => c.Long("id") == req.Long("cid") && c.Long("personId") == user.Long("id")) == 0 ? Reply.Fail("评论不存在") : Reply.Ok());
			// The growth record: level, practice, rank, what the person joined.
			api.Get("growUp.do", req =>
			{
				var p = req.Store.Find("persons", req.Long("personId"));
				if (p == null)
					return Results.NotFound();
				var hours = Practice.Total(p) / 3600000;
				var joined = req.Store.Rows("registrations").Count(r => r.Long("personId") == p.Long("id")) + req.Store.Rows("players").Count(r => r.Long("personId") == p.Long("id"));
				return Info.Html(p.Str("name") + "的成长记录", "累计练习 " + hours + " 小时，本周排名第 " + Practice.RankOf(req.Store, p.Long("id")) + " 名；参加机构、课程和活动 " + joined + " 项。");
			});
		}

		// The space of personId (the user's own without it): the person, level, rank, photos, whether the user follows them.
		static object Space(Req req)
		{
			var p = req.Store.Find("persons", PersonId(req));
			if (p == null)
				return Reply.Fail("用户不存在");
			Count(req, p);
			return new
			{
				result = 1, person = p.Without("password", "accountNo"), step = Practice.Step(req.Store, p), last = new { rank = Practice.RankOf(req.Store, p.Long("id")) },
				isAtt = Follows(req, req.User?.Long("id"), p.Long("id")), rowsPhoto = req.Store.Rows("personPhotos").Where(x => x.Long("personId") == p.Long("id")).ToList()
			};
		}

		static long? PersonId(Req req) => req.Long("personId") ?? req.User?.Long("id");

		static bool Follows(Req req, long? personId, long? otherId) => req.Store.Rows("attentions").Exists(a => a.Long("personId") == personId && a.Long("attentionId") == otherId);

		// Sets the persons' fansCount and attentionCount from "attentions".
		static void Count(Req req, params JsonObject[] persons)
		{
			foreach (var p in persons.Where(p => p != null))
			{
				p["fansCount"] = req.Store.Rows("attentions").Count(a => a.Long("attentionId") == p.Long("id"));
				p["attentionCount"] = req.Store.Rows("attentions").Count(a => a.Long("personId") == p.Long("id"));
			}
		}

		// The rows of table that personId signed up for (registrations of that type).
		static IEnumerable<JsonObject> Joined(Req req, long type, string table) =>
			req.Store.Rows("registrations").Where(r => r.Long("personId") == PersonId(req) && r.Long("type") == type).OrderByDescending(r => r.Long("id"))
				.Select(r => req.Store.Find(table, r.Long("relationId"))).Where(x => x != null);

		static IEnumerable<JsonObject> Collected(Req req, long type, string table) =>
			req.Store.Rows("collects").Where(c => c.Long("personId") == PersonId(req) && c.Long("type") == type).OrderByDescending(c => c.Long("id"))
				.Select(c => req.Store.Find(table, c.Long("relationId"))).Where(x => x != null);

		static IEnumerable<JsonObject> Acts(Req req, IEnumerable<JsonObject> activities) =>
			activities.Where(a => a != null && (req.Long("type") is not long t || t == 0 || a.Long("actType") == t)).Select(a => Search.ActRow(req, a).row);

		static JsonObject OrgRow(JsonObject o) => o.Pick("id", "name", "img", "addr", "labelVip", "longitude", "latitude", "click", "countPre", "countStar");

		static JsonObject TrialRow(JsonObject a)
		{
			var row = a.Pick("id", "title", "img", "labelStar", "startTime", "endTime", "click", "longitude", "latitude", "labelVip");
			row["orgName"] = a.Str("organizationName");
			return row;
		}
	}
}
