// Stand-in for the app's backend: search/q.do over organisations (t=org), courses (t=cou, type 0 courses,
// 1 discounted), organisations' trial classes (t=act) and platform activities (t=pact), as SearchRequestModel rows.
// Filters: city (activities of city -1 are nationwide), age, prof (a profession or its parent), kw, priceInt
// (0-3, courses), form (0-2, courses), pt "lat,lng" with d (metres; dist in the reply is km), and for pact
// type (activity type), free (1 free, 0 with a fee), star, phase. order: click, dist, price, time; else by id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Search
	{
		public static void Map(Api api)
		{
			api.Post("search/q.do", req =>
			{
				var t = req["t"];
				var source = t == "org" ? req.Store.Rows("organizations").Select(OrgRow)
					: t == "cou" ? req.Store.Rows("courses").Where(c => c.Long("type") == (req.Long("type") ?? 0)).Select(CourseRow)
					: t == "act" ? req.Store.Rows("orgActivities").Select(TrialRow)
					: t == "pact" ? req.Store.Rows("activities").Select(a => ActRow(req, a))
					: null;
				if (source == null)
					return Reply.Fail("搜索类型错误");
				var here = Point(req["pt"]);
				var parents = req.Store.Rows("professions").ToDictionary(p => p.Long("id") ?? 0, p => p.Long("parentId") ?? 0);
				var rows = source.Where(r =>
				{
					var (row, item) = r;
					if (here != null && Point(row.Str("latlng")) is double[] there)
						row["dist"] = Math.Round(Km(here, there), 2);
					return (req.Long("city") == null || item.Long("city") == req.Long("city") || item.Long("city") == -1)
						&& (req.Long("age") == null || (item.Long("minAge") ?? 0) <= req.Long("age") && req.Long("age") <= (item.Long("maxAge") ?? 99))
						&& (req.Long("prof") is not long prof || (item.Str("professionId") ?? "").Split(',').Select(Row.ToLong).Any(p => p == prof || parents.GetValueOrDefault(p ?? 0) == prof))
						&& (req["kw"] == null || new[] { "name", "orgName", "address" }.Any(k => (row.Str(k) ?? "").Contains(req["kw"])))
						&& (t != "cou" || req.Long("priceInt") == null || item.Long("priceInt") == req.Long("priceInt"))
						&& (t != "cou" || req.Long("form") == null || item.Long("form") == req.Long("form"))
						&& (req.Long("d") == null || here == null || row["dist"] == null || row["dist"].GetValue<double>() * 1000 <= req.Long("d"))
						&& (t != "pact" || ((req.Long("type") == null || item.Long("actType") == req.Long("type"))
							&& (req.Long("free") == null || item.Long("isFree") == req.Long("free"))
							&& (req.Long("star") == null || item.Long("labelStar") == req.Long("star"))
							&& (req.Long("phase") == null || item.Long("phase") == req.Long("phase"))));
				}).Select(r => r.row);
				rows = req["order"] switch
				{
					"click" => rows.OrderByDescending(r => r.Long("click")),
					"dist" => rows.OrderBy(r => r["dist"]?.GetValue<double>() ?? double.MaxValue),
					"price" => rows.OrderBy(r => r["amount"]?.GetValue<double>() ?? r.Long("priceInt") ?? 0),
					"time" => rows.OrderByDescending(r => r.Long("start_time")),
					_ => rows.OrderBy(r => r.Long("id"))
				};
				return Reply.Rows(req, rows);
			});
		}

		static (JsonObject row, JsonObject item) OrgRow(JsonObject o)
		{
			var row = Located(o, o.Str("name"), "id", "name", "img", "click", "contact");
			row["cpre"] = o.Long("countPre");
			row["cstar"] = o.Long("countStar");
			return (row, o);
		}

		static (JsonObject row, JsonObject item) CourseRow(JsonObject c)
		{
			var row = Located(c, c.Str("organizationName"), "id", "name", "img", "click", "priceInt", "amount", "oldAmount", "discountType", "discount", "duration", "contact");
			row["pre"] = c.Long("labelPre");
			row["price"] = c.Str("amount");
			return (row, c);
		}

		static (JsonObject row, JsonObject item) TrialRow(JsonObject a)
		{
			var row = Located(a, a.Str("organizationName"), "id", "img", "click");
			row["name"] = a.Str("title");
			row["star"] = a.Long("labelStar");
			row["start_time"] = a.Long("startTime");
			row["end_time"] = a.Long("endTime");
			return (row, a);
		}

		// The item's keys plus what every place-bound row has: orgName, address, latlng, vip.
		static JsonObject Located(JsonObject item, string orgName, params string[] keys)
		{
			var row = item.Pick(keys);
			row["orgName"] = orgName;
			row["address"] = item.Str("addr");
			row["latlng"] = item.Str("latitude") + "," + item.Str("longitude");
			row["vip"] = item.Long("labelVip");
			return row;
		}

		// An activity as a result row (also the rows of my/v2/joinAct.do and colAct.do).
		public static (JsonObject row, JsonObject item) ActRow(Req req, JsonObject a)
		{
			var row = a.Pick("id", "img", "click", "phase", "amount");
			row["name"] = a.Str("title");
			row["orgName"] = a.Str("actName");
			row["price"] = a.Str("amount");
			row["star"] = a.Long("labelStar");
			row["rest"] = Activity.Rest(req, a);
			row["start_time"] = a.Long("timeReg");
			row["end_time"] = a.Long("timeResult");
			row["newsCount"] = req.Store.Rows("activityNews").Count(n => n.Long("activityId") == a.Long("id"));
			row["videoCount"] = req.Store.Rows("activityVideos").Count(v => v.Long("activityId") == a.Long("id"));
			return (row, a);
		}

		// "lat,lng" as numbers, or null.
		static double[] Point(string latlng)
		{
			var parts = (latlng ?? "").Split(',');
			return parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
				&& double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng) ? new[] { lat, lng } : null;
		}

		// Great-circle distance in km.
		static double Km(double[] a, double[] b)
		{
			double R(double deg) => deg * Math.PI / 180;
			var h = Math.Pow(Math.Sin(R(b[0] - a[0]) / 2), 2) + Math.Cos(R(a[0])) * Math.Cos(R(b[0])) * Math.Pow(Math.Sin(R(b[1] - a[1]) / 2), 2);
			return 6371 * 2 * Math.Asin(Math.Sqrt(h));
		}
	}
}
