// Stand-in for the app's backend: the home page's endpoints (banners, ad tiles, hot organisations)
// and the dictionaries it loads (cities and other codes, activity types, professions).
using System.Linq;

namespace Server.Areas
{
	public static class Home
	{
		public static void Map(Api api)
		{
			// code=CITY, INF_CATEGORY, ...: the rows of table "dic.<code>".
			api.Post("dataDicDetail/getDic.do", req => List(req.Store.Rows("dic." + req["code"])));
			api.Post("activityType/all.do", req => List(req.Store.Rows("activityTypes").Where(t => t.Long("enable") != 0)));
			api.Post("profession/appQuery.do", req => List(req.Store.Rows("professions").OrderBy(p => p.Long("sort"))));
			api.Post("indexImg/appQuery.do", req => List(req.Store.Rows("banners").OrderBy(b => b.Long("sort"))));
			// Positions 0-3 are the four tiles, 4-6 the activity banners, 7 the growth-record picture.
			api.Post("indexAdv/appQuery.do", req => List(req.Store.Rows("ads").OrderBy(a => a.Long("position"))));
			// Most clicked first, in the request's city (all cities when none is given), paged by CurrentPage/PageSize.
			api.Post("organization/hotOrganization.do", req => Reply.Rows(req, req.Store.Rows("organizations").Where(o => req.Long("city") is not long city || o.Long("city") == city)
				.OrderByDescending(o => o.Long("click")).ThenBy(o => o.Long("id"))));
		}

		static object List(System.Collections.Generic.IEnumerable<System.Text.Json.Nodes.JsonObject> rows)
		{
			var list = rows.ToList();
			return new { result = 1, total = list.Count, rows = list };
		}
	}
}
