// Stand-in for the app's backend: organisations' details, courses ("courses", type 0 course, 1 discounted),
// auditions ("auditions" with "teachers"), trial classes ("orgActivities"), album photos ("orgPhotos", group_id
// 1 school, 2 teachers, 3 activities), sign-ups ("registrations", type 0 org, 1 trial, 2 course, 3 audition class,
// booked by phone and seeded), consultations,
// reviews ("comments" with t 0), ratings, suggestions and feedback, and collecting ("collects", type 0 org,
// 1 trial, 2 activity, 3 audition, 4 course).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Org
	{
		public static void Map(Api api)
		{
			api.Post("organization/listInfo.do", req =>
			{
				var org = req.Store.Find("organizations", req.Long("orgId"));
				if (org == null)
					return Reply.Fail("机构不存在");
				var id = org.Long("id");
				org["click"] = (org.Long("click") ?? 0) + 1;
				var courses = req.Store.Rows("courses").Where(c => c.Long("organizationId") == id).ToList();
				return new
				{
					result = 1, org,
					// "0" when the user has already reviewed it (the review page then refuses another).
					status = Reviewed(req, id) ? "0" : "1",
					colState = Collected(req, 0, id) ? 1 : 0, regState = SignedUp(req, 0, id) ? 1 : 0,
					courseBriefList = courses.Where(c => c.Long("type") == 0).ToList(),
					disCourseBriefList = courses.Where(c => c.Long("type") == 1).Select(Kechen).ToList(),
					schoolPhotoList = Photos(req, id, 1), TeacherPhotoList = Photos(req, id, 2), ActivityPhotoList = Photos(req, id, 3),
					ActivityList = req.Store.Rows("orgActivities").Where(a => a.Long("organizationId") == id).ToList()
				};
			});
			api.Post("courseBrief/coursebriefbyorg.do", req =>
				Reply.Rows(req, req.Store.Rows("courses").Where(c => c.Long("organizationId") == req.Long("organizationId") && c.Long("type") == 0)));
			api.Post("auditionCource/auditioncourcebyorg.do", req =>
				Reply.Rows(req, req.Store.Rows("auditions").Where(a => a.Long("organizationId") == req.Long("organizationId"))));
			api.Post("courseBrief/listInfo.do", req =>
			{
				var cb = req.Store.Find("courses", req.Long("courseId"));
				if (cb == null)
					return Reply.Fail("课程不存在");
				cb["click"] = (cb.Long("click") ?? 0) + 1;
				return new { result = 1, cb, colState = Collected(req, 4, cb.Long("id")) ? 1 : 0 };
			});
			// reg 1 = signed up; regState 0 none, 1 signed up with the order unpaid, 2 signed up (paid or free).
			api.Post("courseBrief/role.do", req =>
			{
				var cb = req.Store.Find("courses", req.Long("courseId"));
				if (cb == null)
					return Reply.Fail("课程不存在");
				if (!SignedUp(req, 2, cb.Long("id")))
					return new { result = 1, reg = 0, regState = 0 };
				var paid = cb.Long("type") == 0 || Activity.Order(req, 1, cb.Long("id"), 2) != null;
				return new { result = 1, reg = 1, regState = paid ? 2 : 1 };
			});
			// The course's students with their practice level (duration, ms) and this week's rank.
			api.Post("courseStudent/liststudent.do", req =>
			{
				var rows = req.Store.Rows("registrations").Where(r => r.Long("type") == 2 && r.Long("relationId") == req.Long("courseId"))
					.Select(r => req.Store.Find("persons", r.Long("personId"))).Where(p => p != null)
					.Select(p => new JsonObject
					{
						["id"] = p.Long("id"), ["person_id"] = p.Long("id"), ["name"] = p.Str("name"), ["sex"] = p.Long("sex"), ["img"] = p.Str("img"),
						["speciality"] = p.Str("speciality"), ["yiAge"] = p.Str("yiAge"), ["rank"] = Practice.RankOf(req.Store, p.Long("id")),
						["duration"] = Practice.Total(p)
					});
				return Reply.Rows(req, rows);
			});
			api.Post("organizationActivity/listInfo.do", req =>
			{
				var oa = req.Store.Find("orgActivities", req.Long("oaId"));
				if (oa == null)
					return Reply.Fail("活动不存在");
				oa["click"] = (oa.Long("click") ?? 0) + 1;
				var org = req.Store.Find("organizations", oa.Long("organizationId"));
				return new
				{
					result = 1, oa, orgName = oa.Str("organizationName"),
					regCount = req.Store.Rows("registrations").Count(r => r.Long("type") == 1 && r.Long("relationId") == oa.Long("id")),
					regState = SignedUp(req, 1, oa.Long("id")) ? 1 : 0, gradeState = Rated(req, "oaId", oa.Long("id")) ? 1 : 0,
					colState = Collected(req, 1, oa.Long("id")) ? 1 : 0, star = oa.Long("labelStar") ?? 1, phone = org?.Str("contact")
				};
			});
			api.Post("auditionCource/listInfo.do", req =>
			{
				var ac = req.Store.Find("auditions", req.Long("acId"));
				if (ac == null)
					return Reply.Fail("试听课不存在");
				ac["click"] = (ac.Long("click") ?? 0) + 1;
				var teachers = (ac.Str("teacherIds") ?? "").Split(',').Select(t => req.Store.Find("teachers", Row.ToLong(t))).Where(t => t != null).ToList();
				return new { result = 1, ac, orgName = ac.Str("organizationName"), colState = Collected(req, 3, ac.Long("id")) ? 1 : 0,
					regState = SignedUp(req, 3, ac.Long("id")) ? 1 : 0, list_tea = teachers };
			});
			// type 0 joins an organisation, 1 signs up for a trial class (relationId = its id).
			api.PostUser("registration/reg.do", (req, user) =>
			{
				var type = req.Long("type") ?? 0;
				if (req.Store.Find(type == 0 ? "organizations" : "orgActivities", req.Long("relationId")) == null)
					return Reply.Fail(type == 0 ? "机构不存在" : "活动不存在");
				return SignUp(req, user, type, req.Long("relationId"));
			});
			// Signs up for a course; a discounted course's order comes from courseBrief/pay.do.
			api.PostUser("courseBrief/reg.do", (req, user) =>
				req.Store.Find("courses", req.Long("courseId")) == null ? Reply.Fail("课程不存在") : SignUp(req, user, 2, req.Long("courseId")));
			api.Post("reservation/add.do", req =>
			{
				if (req["name"] == null || req["phone"] == null || req.Store.Find("organizations", req.Long("organizationId")) == null)
					return Reply.Fail("请完善你所需要填写的信息");
				var row = req.Store.Add("reservations", req.Fill(new JsonObject { ["time"] = req.Store.Now }, "name phone", "organizationId"));
				return new { result = 1, reservationAdvisory = row };
			});
			// Reviews by group: g good, n neutral, w bad (by the mean of the four star points, 2-10), newest first.
			api.Post("comment/org.do", req =>
			{
				var all = req.Store.Rows("comments").Where(c => c.Long("t") == 0 && c.Long("relationId") == req.Long("oid"))
					.OrderByDescending(c => c.Long("commentTime")).ToList();
				object Group(int g)
				{
					var rows = all.Where(c => Grade(c) == g).ToList();
					return new { total = rows.Count, next = req.More(rows.Count, 10), rows = req.Page(rows, 10).Select(c => WithAuthor(req, c)).ToList() };
				}
				return new { result = 1, g = Group(0), n = Group(1), w = Group(2) };
			});
			// One review per user and organisation; o, s, q, c are the star points.
			api.PostUser("comment/addOrg.do", (req, user) =>
			{
				var oid = req.Long("oid");
				if (req.Store.Find("organizations", oid) == null)
					return Reply.Fail("机构不存在");
				if (Reviewed(req, oid))
					return Reply.Fail("您已评论");
				if ((req["cot"] ?? "").Length < 15)
					return Reply.Fail("请输入15字以上内容");
				req.Store.Add("comments", new JsonObject
				{
					["t"] = 0, ["relationId"] = oid, ["personId"] = user.Long("id"), ["content"] = req["cot"], ["orgEnv"] = req.Long("o") ?? 10,
					["service"] = req.Long("s") ?? 10, ["quality"] = req.Long("q") ?? 10, ["cost"] = req.Long("c") ?? 10, ["commentTime"] = req.Store.Now, ["status"] = 0
				});
				return Reply.Ok();
			});
			Rating(api, "organizationGrade/perGraOrg.do", "organizationId", "organizations");
			Rating(api, "acGrade/perGraAC.do", "acId", "auditions");
			Rating(api, "oaGrade/perGraOrgAc.do", "oaId", "orgActivities");
			api.PostUser("feedbackOrg/feedbackOrgAdd.do", (req, user) =>
				req.Store.Find("organizations", req.Long("organizationId")) == null ? Reply.Fail("机构不存在") : Feedback(req, user, req.Long("organizationId")));
			api.PostUser("feedbackPlatform/feedbackPlatfromAdd.do", (req, user) => Feedback(req, user, 0));
			// The user's collect row of this relation and type (empty rows when not collected).
			api.PostUser("collects/collects.do", (req, user) => Reply.Rows(req, Collects(req).Where(c => c.Long("relationId") == req.Long("relationId") && c.Long("type") == req.Long("type"))));
			api.PostUser("collects/collectsadd.do", (req, user) =>
			{
				if (!Collected(req, req.Long("type") ?? 0, req.Long("relationId")))
					req.Store.Add("collects", new JsonObject { ["personId"] = user.Long("id"), ["relationId"] = req.Long("relationId"), ["type"] = req.Long("type") ?? 0, ["time"] = req.Store.Now });
				return Reply.Ok();
			});
			// ids: the collect rows' ids, comma-separated.
			api.PostUser("collects/collectsdelete.do", (req, user) =>
			{
				var ids = (req["ids"] ?? "").Split(',').Select(Row.ToLong).ToList();
				req.Store.Rows("collects").RemoveAll(c => c.Long("personId") == user.Long("id") && ids.Contains(c.Long("id")));
				return Reply.Ok();
			});
		}

		// The user's collect rows (none without a user).
		static IEnumerable<JsonObject> Collects(Req req) => req.Store.Rows("collects").Where(c => req.User != null && c.Long("personId") == req.User.Long("id"));

		public static bool Collected(Req req, long type, long? id) => Collects(req).Any(c => c.Long("type") == type && c.Long("relationId") == id);

		// Whether the user has signed up (registrations type 0 org, 1 trial, 2 course, 3 audition) for the relation.
		public static bool SignedUp(Req req, long type, long? id) =>
			req.User != null && req.Store.Rows("registrations").Exists(r => r.Long("personId") == req.User.Long("id") && r.Long("type") == type && r.Long("relationId") == id);

		static object SignUp(Req req, JsonObject user, long type, long? relationId)
		{
			if (SignedUp(req, type, relationId))
				return Reply.Fail("您已报名");
			req.Store.Add("registrations", req.Fill(new JsonObject { ["personId"] = user.Long("id"), ["type"] = type, ["relationId"] = relationId, ["time"] = req.Store.Now },
				"name contact speciality yiAge", "sex birth"));
			return Reply.Ok();
		}

		static bool Reviewed(Req req, long? orgId) =>
			req.User != null && req.Store.Rows("comments").Exists(c => c.Long("t") == 0 && c.Long("relationId") == orgId && c.Long("personId") == req.User.Long("id"));

		// 0 good (mean of the star points 8 or more), 1 neutral (6 or more), 2 bad.
		static int Grade(JsonObject c)
		{
			var mean = new[] { "orgEnv", "service", "quality", "cost" }.Average(k => c.Long(k) ?? 0);
			return mean >= 8 ? 0 : mean >= 6 ? 1 : 2;
		}

		// A comment row with its author's name and picture.
		public static JsonObject WithAuthor(Req req, JsonObject c)
		{
			var row = c.DeepClone().AsObject();
			var p = req.Store.Find("persons", c.Long("personId"));
			row["name"] = p?.Str("name");
			row["img"] = p?.Str("img");
			return row;
		}

		static List<JsonObject> Photos(Req req, long? orgId, int group) =>
			req.Store.Rows("orgPhotos").Where(p => p.Long("organization_id") == orgId && p.Long("group_id") == group).ToList();

		// A course as the discounted-course cards read it (KechenModel.Kechen).
		public static JsonObject Kechen(JsonObject c)
		{
			var row = c.Pick("id", "name", "img", "oldAmount", "amount", "addr", "labelPre", "labelVip", "longitude", "latitude", "priceInt", "click", "discountType", "discount");
			row["orgName"] = c.Str("organizationName");
			return row;
		}

		static bool Rated(Req req, string key, long? id) =>
			req.User != null && req.Store.Rows("grades").Exists(g => g.Long(key) == id && g.Long("personId") == req.User.Long("id"));

		// Star ratings (points 2-10 for environment, teachers, courses), one per user and target; the target's
		// gradeAve (0-10, which the detail page shows as five stars) takes in the new rating's mean, counting
		// gradeCount earlier ratings (10 when unset).
		static void Rating(Api api, string path, string key, string table) => api.PostUser(path, (req, user) =>
		{
			var target = req.Store.Find(table, req.Long(key));
			if (target == null)
				return Reply.Fail("评分对象不存在");
			if (Rated(req, key, target.Long("id")))
				return Reply.Fail("您已评分");
			var grade = req.Store.Add("grades", req.Fill(new JsonObject { ["personId"] = user.Long("id"), ["time"] = req.Store.Now }, "", key + " environmentStar teacherStar courceStar"));
			var mean = new[] { "environmentStar", "teacherStar", "courceStar" }.Average(k => grade.Long(k) ?? 10);
			var count = target.Long("gradeCount") ?? 10;
			var ave = target["gradeAve"] == null ? mean : target["gradeAve"].GetValue<double>();
			target["gradeAve"] = Math.Round((ave * count + mean) / (count + 1), 1);
			target["gradeCount"] = count + 1;
			return Reply.Ok();
		});

		static object Feedback(Req req, JsonObject user, long? orgId)
		{
			if (req["Content"] == null)
				return Reply.Fail("请输入内容");
			var row = req.Store.Add("feedbacks", new JsonObject
			{
				["person_id"] = user.Long("id"), ["content"] = req["Content"], ["contact"] = user.Str("contact"), ["time"] = req.Store.Now, ["read_state"] = 0, ["organization_id"] = orgId
			});
			return new { result = 1, rows = new[] { row } };
		}
	}
}
