// Stand-in for the app's backend: the practice clock. Sessions are rows of "practices" {personId, startTime,
// endTime}; ending one adds its length to the person's "duration" (this week, ms, what the ranking orders by)
// and "total" (all time, ms; the week's duration when unset). Past weeks' ranks are rows of "weekRanks".
using System.Linq;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Practice
	{
		public static void Map(Api api)
		{
			// id = the person: all-time total and first practice (step), this week's time, the week's top 4, rank.
			api.Post("practice/my.do", req =>
			{
				var person = req.Store.Find("persons", req.Long("id") ?? req.User?.Long("id"));
				if (person == null)
					return Reply.Fail("请先登录");
				var ranked = Ranked(req.Store);
				var rank = RankOf(req.Store, person.Long("id"));
				return new
				{
					result = 1,
					step = Step(req.Store, person),
					week = new { duration = person.Long("duration") ?? 0 },
					top = ranked.Take(4).Select(p => new { id = p.Long("id"), personId = p.Long("id"), duration = p.Long("duration") ?? 0, name = p.Str("name"), img = p.Str("img") }),
					last = new { rank }
				};
			});
			api.PostUser("practice/start.do", (req, user) =>
				Started(req.Store.Add("practices", new JsonObject { ["personId"] = user.Long("id"), ["startTime"] = req.Store.Now, ["endTime"] = 0 })));
			api.PostUser("practice/end.do", (req, user) =>
			{
				var p = req.Store.Find("practices", req.Long("id"));
				if (p == null || p.Long("personId") != user.Long("id") || p.Long("endTime") != 0)
					return Reply.Fail("练习记录不存在");
				p["endTime"] = req.Store.Now;
				var ms = p.Long("endTime") - p.Long("startTime");
				user["total"] = Total(user) + ms;
				user["duration"] = (user.Long("duration") ?? 0) + ms;
				return Started(p);
			});
			// The person's ended sessions that started in [st, et) (Java ms).
			api.Post("practice/dur.do", req => new
			{
				result = 1, st = req.Long("st") ?? 0,
				rows = req.Store.Rows("practices").Where(p => p.Long("personId") == req.Long("id") && p.Long("endTime") != 0
					&& p.Long("startTime") >= req.Long("st") && p.Long("startTime") < req.Long("et")).Select(Session).ToList()
			});
			api.Post("practice/week.do", req => new { result = 1, histories = req.Store.Rows("weekRanks").Where(w => w.Long("personId") == req.Long("id")).OrderByDescending(w => w.Long("countPeriodId")).ToList() });
			api.PostUser("growingUp/LevelUpApp.do", (req, user) =>
			{
				user["level"] = req.Long("value") ?? 0;
				return Reply.Ok();
			});
			// The session stays alive; its last keep-alive time is kept on the person ("seen", ms).
			api.Get("keepSession.do", req =>
			{
				if (req.User == null)
					return Reply.Fail("请先登录");
				req.User["seen"] = req.Store.Now;
				return Reply.Ok();
			});
		}

		static JsonObject Session(JsonObject p) => p.Pick("id", "personId", "startTime", "endTime");

		// A session as the reply to start/end (PracticeDetailGetModel).
		static JsonObject Started(JsonObject p)
		{
			var reply = Session(p);
			reply["result"] = 1;
			return reply;
		}

		// Persons by this week's practice time, as person/findRank.do ranks them.
		public static System.Collections.Generic.List<JsonObject> Ranked(Store store) =>
			store.Rows("persons").OrderByDescending(p => p.Long("duration") ?? 0).ThenBy(p => p.Long("id")).ToList();

		public static int RankOf(Store store, long? personId) => Ranked(store).FindIndex(p => p.Long("id") == personId) + 1;

		// All-time practice (ms).
		public static long Total(JsonObject person) => person.Long("total") ?? person.Long("duration") ?? 0;

		// All-time practice and the start of the first session (ms), as the step of practice/my.do and the spaces.
		public static object Step(Store store, JsonObject person) => new
		{
			time = Total(person), first = store.Rows("practices").Where(p => p.Long("personId") == person.Long("id")).Select(p => p.Long("startTime")).Min() ?? 0
		};
	}
}
