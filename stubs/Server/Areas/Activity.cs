// Stand-in for the app's backend: platform activities ("activities": type 0 dream fund, 1 child star, 2 art camp;
// actType = activityTypes id; phase 0 sign-up, 1 in progress (voting), 2 ended; actId = the sponsoring
// organisation), their news, videos, comments ("comments" with t 3), players ("players": the persons signed up),
// works ("works", type 0 picture, 1 video, 2 audio, 3 text), votes ("votes", one per user and player) and collects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Activity
	{
		public static void Map(Api api)
		{
			api.Post("activity/listApp.do", req =>
				Reply.Rows(req, req.Store.Rows("activities").Where(a => a.Long("type") == req.Long("type")).OrderBy(a => a.Long("phase")).ThenBy(a => a.Long("id"))));
			// The older detail page: the activity, its sign-ups and vote ranking, the user's state and unpaid order; time =
			// ms left to sign up.
			api.Post("activity/listInfo.do", req =>
			{
				var a = Find(req);
				if (a == null)
					return Reply.Fail("活动不存在");
				a["click"] = (a.Long("click") ?? 0) + 1;
				var players = Players(req, a).ToList();
				JsonObject RankStudy(JsonObject p, int i) => new JsonObject { ["id"] = p.Long("id"), ["img"] = p.Str("img"), ["rank"] = i + 1 };
				return new
				{
					result = 1, activity = a, news = req.Store.Rows("activityNews").Count(n => n.Long("activityId") == a.Long("id")),
					timePhase = a.Long("phase"), time = Math.Max(0, (a.Long("timeRace") ?? 0) - req.Store.Now), sn = Order(req, 0, a.Long("id"), 1)?.Str("sn"), regState = RegState(req, a),
					regList = players.Select(RankStudy).ToList(), rankList = players.OrderByDescending(p => Votes(req, p)).Select(RankStudy).ToList(),
					commentsCount = req.Store.Rows("comments").Count(c => c.Long("t") == 3 && c.Long("relationId") == a.Long("id")),
					orgList = req.Store.Rows("regPlaces").Where(p => p.Long("activityId") == a.Long("id")).ToList()
				};
			});
			api.Post("activityVideo/listApp.do", req =>
				Reply.Rows(req, req.Store.Rows("activityVideos").Where(v => v.Long("activityId") == req.Long("activityId")).OrderByDescending(v => v.Long("createTime"))));
			api.Post("activity/v2/listInfo.do", req =>
			{
				var a = Find(req);
				if (a == null)
					return Reply.Fail("活动不存在");
				a["click"] = (a.Long("click") ?? 0) + 1;
				var reply = a.Pick("title", "actName", "actContact", "actId", "city", "amount", "minAge", "maxAge", "share", "plimit", "click", "img", "imgs", "detailUrl", "regField", "exportOrg");
				reply["result"] = 1;
				reply["phase"] = Phase(a);
				reply["end"] = a.Long("phase") == 2 ? 0 : 1;
				reply["news"] = req.Store.Rows("activityNews").Count(n => n.Long("activityId") == a.Long("id"));
				reply["collect"] = req.Store.Rows("collects").Count(c => c.Long("type") == 2 && c.Long("relationId") == a.Long("id"));
				reply["colState"] = Org.Collected(req, 2, a.Long("id")) ? 1 : 0;
				reply["timeList"] = new JsonArray(
					new JsonObject { ["name"] = "报名时间", ["start"] = a.Long("timeReg"), ["end"] = a.Long("timeRace") },
					new JsonObject { ["name"] = "比赛时间", ["start"] = a.Long("timeRace"), ["end"] = a.Long("timeResult") });
				return reply;
			});
			// Others of the same activity type first, then the rest.
			api.Post("activity/listRelation.do", req =>
			{
				var a = Find(req);
				return Reply.Rows(req, req.Store.Rows("activities").Where(o => o != a).OrderBy(o => o.Long("actType") == a?.Long("actType") ? 0 : 1).ThenBy(o => o.Long("phase")).Take(3).Select(o => Similar(req, o)));
			});
			// What the user may do (0 = allowed): reg, work (upload), vote, pay; regState 0 none, 1 signed up and
			// unpaid, 2 signed up; workNum = works still allowed (the whole limit before signing up), regLimit = places left.
			api.Post("activity/role.do", req =>
			{
				var a = Find(req);
				if (a == null)
					return Reply.Fail("活动不存在");
				var regState = RegState(req, a);
				var uploaded = req.User == null ? 0 : req.Store.Rows("works").Count(w => w.Long("activityId") == a.Long("id") && w.Long("personId") == req.User.Long("id"));
				var limit = (int)(a.Long("workNum") ?? 0);
				var workNum = regState == 0 ? limit : Math.Max(0, limit - uploaded);
				return new
				{
					result = 1, reg = regState == 0 && a.Long("phase") == 0 ? 0 : 1, work = a.Long("phase") != 2 && workNum > 0 ? 0 : 1, vote = a.Long("phase") == 1 ? 0 : 1,
					pay = (a.Long("amount") ?? 0) > 0 && regState != 2 ? 0 : 1, regState, workType = a.Long("workType"), workNum, uploaded,
					regLimit = (a.Long("plimit") ?? 0) - Players(req, a).Count()
				};
			});
			api.Post("activity/act.do", req =>
			{
				var org = req.Store.Find("organizations", req.Long("actId"));
				if (org == null)
					return Reply.Fail("主办方不存在");
				return new { result = 1, actId = org.Long("id"), name = org.Str("name"), contact = org.Str("contact"), address = org.Str("addr"), brief = org.Str("brief") };
			});
			api.Post("activity/act/listAct.do", req => Reply.Rows(req, req.Store.Rows("activities").Where(a => a.Long("actId") == req.Long("actId")).Select(a => Similar(req, a))));
			api.Post("activityNews/listApp.do", req =>
				Reply.Rows(req, req.Store.Rows("activityNews").Where(n => n.Long("activityId") == req.Long("activityId")).OrderByDescending(n => n.Long("createTime"))));
			// Newest first; floor = the comment's place counted from the oldest; commentTime = ms since it was written (the
			// list shows "N天前"); state 1 = the user has commented.
			api.Post("comment/activity.do", req =>
			{
				var all = Comments(req, req.Long("activityId")).OrderBy(c => c.Long("commentTime")).Select((c, i) =>
				{
					var row = Org.WithAuthor(req, c);
					row["floor"] = i + 1;
					row["commentTime"] = req.Store.Now - c.Long("commentTime");
					return row;
				}).Reverse().ToList();
				var state = req.User != null && all.Exists(c => c.Long("personId") == req.User.Long("id")) ? 1 : 0;
				return new { result = 1, state, total = all.Count, rows = req.Page(all) };
			});
			api.PostUser("comment/addActivity.do", (req, user) =>
			{
				var aid = req.Long("aid");
				if (req.Store.Find("activities", aid) == null)
					return Reply.Fail("活动不存在");
				if (Comments(req, aid).Any(c => c.Long("personId") == user.Long("id")))
					return Reply.Fail("您已评论");
				if (req["cot"] == null)
					return Reply.Fail("评论内容不能为空");
				req.Store.Add("comments", new JsonObject
				{
					["t"] = 3, ["relationId"] = aid, ["personId"] = user.Long("id"), ["content"] = req["cot"], ["orgEnv"] = 0, ["service"] = 0, ["quality"] = 0, ["cost"] = 0,
					["commentTime"] = req.Store.Now, ["status"] = 0
				});
				return Reply.Ok();
			});
			// Players of the activity, by name when given.
			api.Post("activity/player/list.do", req =>
			{
				var a = Find(req);
				return Reply.Rows(req, Players(req, a).Where(p => req["name"] == null || (p.Str("name") ?? "").Contains(req["name"]))
					.Select(p => new JsonObject { ["id"] = p.Long("id").ToString(), ["name"] = p.Str("name"), ["img"] = p.Str("img"), ["phase"] = p.Long("phase").ToString() }));
			});
			// One player (playerId = the players row): vote 0 when the user may vote for them now.
			api.Post("activity/player.do", req =>
			{
				var a = Find(req);
				var p = req.Store.Find("players", req.Long("playerId"));
				if (a == null || p == null || p.Long("activityId") != a.Long("id"))
					return Reply.Fail("选手不存在");
				var reply = p.Pick("personId", "name", "img", "sex", "regDate", "phase", "state", "about");
				reply["result"] = 1;
				reply["age"] = p.Long("birth");
				reply["aname"] = a.Str("title");
				reply["title"] = a.Str("title");
				reply["start_time"] = a.Long("timeReg");
				reply["end_time"] = a.Long("timeResult");
				reply["voteCount"] = Votes(req, p);
				reply["vote"] = CanVote(req, a, p) ? 0 : 1;
				return reply;
			});
			// Works of a player, or of the whole activity (by type, title); order 0 newest, 1 most votes.
			api.Post("activity/player/work/list.do", req =>
			{
				var works = req.Store.Rows("works").Where(w => w.Long("activityId") == req.Long("activityId") && w.Long("playerId") != null
					&& (req.Long("playerId") == null || w.Long("playerId") == req.Long("playerId")) && (req.Long("type") == null || w.Long("type") == req.Long("type"))
					&& (req["title"] == null || (w.Str("title") ?? "").Contains(req["title"])));
				works = req.Long("order") == 1
					? works.OrderByDescending(w => Votes(req, req.Store.Find("players", w.Long("playerId")))).ThenByDescending(w => w.Long("createTime"))
					: works.OrderByDescending(w => w.Long("createTime"));
				var list = works.Select(w =>
				{
					var row = w.Pick("id", "type", "title", "content", "img", "click");
					row["name"] = req.Store.Find("players", w.Long("playerId"))?.Str("name");
					return row;
				}).ToList();
				return new { result = 1, type = req.Long("type") ?? 0, total = list.Count, rows = req.Page(list) };
			});
			api.Post("PlayerPhaseWork/view.do", req =>
			{
				var w = req.Store.Find("works", req.Long("workId"));
				if (w == null)
					return Reply.Fail("作品不存在");
				w["click"] = (w.Long("click") ?? 0) + 1;
				return Reply.Ok();
			});
			// Players by votes; count and order are the user's own votes and place when the user plays in it.
			api.Post("activity/vote/list.do", req =>
			{
				var a = Find(req);
				var ranked = Players(req, a).Select(p => (p, votes: Votes(req, p))).OrderByDescending(x => x.votes).ThenBy(x => x.p.Long("id"))
					.Select((x, i) => new JsonObject
					{
						["playerId"] = x.p.Long("id"), ["personId"] = x.p.Long("personId"), ["name"] = x.p.Str("name"), ["img"] = x.p.Str("img"),
						["count"] = x.votes, ["order"] = i + 1, ["isVote"] = CanVote(req, a, x.p) ? 0 : 1
					}).ToList();
				var mine = ranked.Find(r => req.User != null && r.Long("personId") == req.User.Long("id"));
				return new
				{
					result = 1, count = mine?.Long("count"), order = mine?.Long("order"),
					total = ranked.Count(r => req["name"] == null || r.Str("name").Contains(req["name"])),
					rows = req.Page(ranked.Where(r => req["name"] == null || r.Str("name").Contains(req["name"])))
				};
			});
			api.PostUser("activity/vote.do", (req, user) =>
			{
				var a = Find(req);
				var p = req.Store.Find("players", req.Long("playerId"));
				if (a == null || p == null || p.Long("activityId") != a.Long("id"))
					return Reply.Fail("选手不存在");
				if (a.Long("phase") != 1)
					return Reply.Fail(a.Long("phase") == 0 ? "投票尚未开始" : "投票已结束");
				if (!CanVote(req, a, p))
					return Reply.Fail("您已为该选手投过票");
				req.Store.Add("votes", new JsonObject { ["activityId"] = a.Long("id"), ["playerId"] = p.Long("id"), ["personId"] = user.Long("id"), ["time"] = req.Store.Now });
				return Reply.Ok();
			});
			// Collects or uncollects (collects type 2): state 0 = now collected, 1 = no longer.
			api.PostUser("activity/col.do", (req, user) =>
			{
				var a = Find(req);
				if (a == null)
					return Reply.Fail("活动不存在");
				var removed = req.Store.Rows("collects").RemoveAll(c => c.Long("type") == 2 && c.Long("relationId") == a.Long("id") && c.Long("personId") == user.Long("id"));
				if (removed == 0)
					req.Store.Add("collects", new JsonObject { ["personId"] = user.Long("id"), ["relationId"] = a.Long("id"), ["type"] = 2, ["time"] = req.Store.Now });
				return new { result = 1, state = removed == 0 ? 0 : 1 };
			});
			// Counts a share (the app also sends 0 when the shared page is no activity).
			api.Post("activity/share.do", req =>
			{
				if (Find(req) is JsonObject a)
					a["share"] = (a.Long("share") ?? 0) + 1;
				return Reply.Ok();
			});
		}

		static JsonObject Find(Req req) => req.Store.Find("activities", req.Long("activityId"));

		public static IEnumerable<JsonObject> Players(Req req, JsonObject a) => req.Store.Rows("players").Where(p => a != null && p.Long("activityId") == a.Long("id"));

		// The user's players row in the activity, or null.
		public static JsonObject Player(Req req, JsonObject a) => req.User == null ? null : Players(req, a).FirstOrDefault(p => p.Long("personId") == req.User.Long("id"));

		// The user's order (goodsType 0 activity, 1 course) of the activity or course in that state (1 unpaid, 2 paid).
		public static JsonObject Order(Req req, long goodsType, long? id, long state) => req.User == null ? null : req.Store.Rows("orders").Find(o =>
			o.Long("personId") == req.User.Long("id") && o.Long("goodsType") == goodsType && o.Long("relationId") == id && o.Long("state") == state);

		// 0 not signed up, 1 signed up but the fee is unpaid, 2 signed up (free or paid).
		public static int RegState(Req req, JsonObject a)
		{
			if (Player(req, a) == null)
				return 0;
			return (a.Long("amount") ?? 0) > 0 && Order(req, 0, a.Long("id"), 2) == null ? 1 : 2;
		}

		static int Votes(Req req, JsonObject player) => req.Store.Rows("votes").Count(v => v.Long("playerId") == player?.Long("id"));

		static bool CanVote(Req req, JsonObject a, JsonObject player) => req.User != null && a.Long("phase") == 1
			&& !req.Store.Rows("votes").Exists(v => v.Long("playerId") == player.Long("id") && v.Long("personId") == req.User.Long("id"));

		static IEnumerable<JsonObject> Comments(Req req, long? activityId) => req.Store.Rows("comments").Where(c => c.Long("t") == 3 && c.Long("relationId") == activityId);

		// The phase as the detail pages show it.
		public static string Phase(JsonObject a) => a.Long("phase") switch { 0 => "报名中", 1 => "进行中", _ => "已结束" };

		// Days left of the current phase (sign-up until timeRace, the contest until timeResult).
		public static long Rest(Req req, JsonObject a) =>
			Math.Max(0, ((a.Long(a.Long("phase") == 0 ? "timeRace" : "timeResult") ?? 0) - req.Store.Now) / 86400000);

		static JsonObject Similar(Req req, JsonObject a) => new JsonObject
		{
			["id"] = a.Long("id"), ["title"] = a.Str("title"), ["img"] = a.Str("img"), ["phase"] = Phase(a), ["startTime"] = a.Long("timeReg"), ["endTime"] = a.Long("timeResult"),
			["newsCount"] = req.Store.Rows("activityNews").Count(n => n.Long("activityId") == a.Long("id")),
			["videoCount"] = req.Store.Rows("activityVideos").Count(v => v.Long("activityId") == a.Long("id"))
		};
	}
}
