// Stand-in for the app's backend: news ("information" by category = dic.INF_CATEGORY id, with banners in
// "informationImgs"), videos, the iOS message list ("messages", read = 1 once read), the share picture uploads,
// and the web pages the app opens: page/{table}/{id}.html for the rows of information, activityNews,
// activities, activityVideos and videos (their path or detailUrl), play.do (a work's player) and wechat.do
// (a player's share page).
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Server.Areas
{
	public static class Info
	{
		static readonly string[] PageTables = { "information", "activityNews", "activities", "activityVideos", "videos" };

		public static void Map(Api api)
		{
			api.Post("informationImg/informationImgListAPP.do", req => Reply.Rows(req, req.Store.Rows("informationImgs").OrderBy(i => i.Long("sort")), 100));
			api.Post("information/informationListAPP.do", req =>
				Reply.Rows(req, req.Store.Rows("information").Where(i => req.Long("category") == null || i.Long("category") == req.Long("category"))
					.OrderBy(i => i.Long("sort")).ThenByDescending(i => i.Long("publish_time"))));
			api.Post("informationImg/getInformation.do", req =>
				req.Store.Find("information", req.Long("informationId")) is JsonObject info ? new { result = 1, rows = info } : Reply.Fail("资讯不存在"));
			api.Post("video/listVideo.do", req => Reply.Rows(req, req.Store.Rows("videos").OrderByDescending(v => v.Long("publishTime"))));
			// The person's unread messages; read.do marks them all read.
			api.Post("messagePushIos/getMess.do", req => Reply.Rows(req, req.Store.Rows("messages").Where(m => m.Long("personId") == req.Long("personId") && m.Long("read") != 1), 100));
			api.Post("messagePushIos/read.do", req =>
			{
				foreach (var m in req.Store.Rows("messages").Where(m => m.Long("personId") == req.Long("personId")))
					m["read"] = 1;
				return Reply.Ok();
			});
			api.Post("ShTemp.do", SharePicture);
			api.Post("saveShaPho.do", SharePicture);
			api.Get("page/{table}/{id}.html", req =>
			{
				var table = req.Http.Request.RouteValues["table"]?.ToString();
				var row = PageTables.Contains(table) ? req.Store.Find(table, Row.ToLong(req.Http.Request.RouteValues["id"]?.ToString())) : null;
				if (row == null)
					return Results.NotFound();
				return Html(row.Str("title"), row.Str("content") ?? row.Str("detail") ?? row.Str("title"));
			});
			api.Get("play.do", req => Html(req["title"], "<video controls src=\"" + WebUtility.HtmlEncode("/" + req["path"]) + "\"></video>", false));
			api.Get("wechat.do", req =>
			{
				var p = req.Store.Find("players", req.Long("playerId"));
				var a = req.Store.Find("activities", req.Long("activityId"));
				if (p == null || a == null || p.Long("activityId") != a.Long("id"))
					return Results.NotFound();
				var votes = req.Store.Rows("votes").Count(v => v.Long("playerId") == p.Long("id"));
				return Html(p.Str("name") + " - " + a.Str("title"), p.Str("name") + " 正在参加" + a.Str("title") + "，已获得 " + votes + " 票，快来为TA投票吧！");
			});
		}

		// Multipart "file" (a screenshot): stored under a served path, answered as ImgUrl.
		static object SharePicture(Req req)
		{
			var file = req.Files?.GetFile("file");
			if (file == null)
				return Reply.Fail("请选择图片");
			var path = "upload/share/" + (req.Store.Files.Keys.Count(k => k.StartsWith("upload/share/")) + 1) + ".jpg";
			req.Keep(file, path);
			return new { result = 1, ImgUrl = path };
		}

		// A small page with the title as <title> and heading; the body is escaped as text, or taken as HTML when asText is false.
		public static IResult Html(string title, string body, bool asText = true) => Results.Content(
			"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><h1>" + WebUtility.HtmlEncode(title) + "</h1>"
			+ (asText ? "<p>" + WebUtility.HtmlEncode(body) + "</p>" : body) + "</body></html>", "text/html; charset=utf-8");
	}
}
