// Stand-in for the app's backend: the practice ranking (persons by this week's practice time, in ms).
using System.Linq;
using System.Text.Json.Nodes;

namespace Server.Areas
{
	public static class Rank
	{
		public static void Map(Api api)
		{
			api.Post("person/findRank.do", req =>
			{
				var ranked = Practice.Ranked(req.Store)
					.Select((p, i) => new JsonObject
					{
						["Id"] = p.Long("id"), ["personId"] = p.Long("id"), ["img"] = p.Str("img"), ["name"] = p.Str("name"),
						["yiAge"] = p.Str("yiAge"), ["speciality"] = p.Str("speciality"), ["rank"] = i + 1, ["duration"] = p.Long("duration") ?? 0
					}).ToList();
				return new { result = 1, total = ranked.Count, hasNext = req.More(ranked.Count, ranked.Count), rows = req.Page(ranked, ranked.Count) };
			});
		}
	}
}
