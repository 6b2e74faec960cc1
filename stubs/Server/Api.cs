// Stand-in for the app's backend: how its endpoints are declared (Api), what a handler sees of a
// request (Req: form fields, paging, the session's user) and the reply shapes (Reply).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Server
{
	public class Api
	{
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
		public readonly StubServer Server;
		public readonly IEndpointRouteBuilder Routes;
		public Api(StubServer server, IEndpointRouteBuilder routes) { Server = server; Routes = routes; }

		// POST /{wn}/{path}: handler gets the request and returns a reply object (serialized as JSON) or an IResult.
		public void Post(string path, Func<Req, object> handler) => Map("POST", path, handler);
		public void Get(string path, Func<Req, object> handler) => Map("GET", path, handler);

		// The same, answering "请先登录" when the request has no logged-in user.
		public void PostUser(string path, Func<Req, JsonObject, object> handler) =>
			Post(path, req => req.User is JsonObject user ? handler(req, user) : Reply.Fail("请先登录"));

		void Map(string method, string path, Func<Req, object> handler) =>
			Routes.MapMethods("/" + Server.Folder + "/" + path, new[] { method }, async (HttpContext ctx) =>
			{
				var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
				lock (Server.Store)
				{
					var reply = Server.Failing.Contains(path) ? Reply.Fail("服务器繁忙") : handler(new Req(Server, ctx, form));
					return reply as IResult ?? Results.Text(JsonSerializer.Serialize(reply, Json), "application/json; charset=utf-8");
				}
			});
	}

	public class Req
	{
		public readonly StubServer Server;
		public readonly Store Store;
		public readonly HttpContext Http;
		public readonly IFormCollection Form;
		public Req(StubServer server, HttpContext http, IFormCollection form) { Server = server; Store = server.Store; Http = http; Form = form; }

		// A form field (url-encoded or multipart) or else a query-string value; null when absent or empty.
		public string this[string name]
		{
			get
			{
				string v = Form != null && Form.TryGetValue(name, out var f) ? f.ToString() : Http.Request.Query[name].ToString();
				return string.IsNullOrEmpty(v) ? null : v;
			}
		}
		public long? Long(string name) => Row.ToLong(this[name]);

		// Copies the request's fields that are present into the row: the names in texts as strings, those in
		// numbers (space-separated, like texts) as numbers.
		public JsonObject Fill(JsonObject row, string texts, string numbers = "")
		{
			foreach (var k in texts.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				if (this[k] != null) row[k] = this[k];
			foreach (var k in numbers.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				if (Long(k) != null) row[k] = Long(k);
			return row;
		}
		public IFormFileCollection Files => Form?.Files;

		// Stores an uploaded file under path (then served by GET /path).
		public void Keep(IFormFile file, string path)
		{
			using var bytes = new MemoryStream();
			file.CopyTo(bytes);
			Store.Files[path] = bytes.ToArray();
		}

		// Page number (page or CurrentPage, from 1) and page size (rows or PageSize).
		public int PageNo => (int)Math.Max(1, Long("page") ?? Long("CurrentPage") ?? 1);
		public int PageSize(int byDefault = 20) => (int)(Long("rows") ?? Long("PageSize") ?? byDefault);
		public List<JsonObject> Page(IEnumerable<JsonObject> rows, int byDefault = 20) =>
			rows.Skip((PageNo - 1) * PageSize(byDefault)).Take(PageSize(byDefault)).ToList();

		// 1 when rows follow the request's page of count rows, else 0.
		public int More(int count, int byDefault = 20) => PageNo * PageSize(byDefault) < count ? 1 : 0;

		// A page by cursor: the rows before the request's id (the last row of the previous page), newest (highest id)
		// first, and next 1 when more follow.
		public (List<JsonObject> list, int next) After(IEnumerable<JsonObject> rows, int byDefault = 10)
		{
			var older = rows.Where(r => Long("id") == null || r.Long("id") < Long("id")).OrderByDescending(r => r.Long("id")).ToList();
			var size = PageSize(byDefault);
			return (older.Take(size).ToList(), older.Count > size ? 1 : 0);
		}

		// The logged-in person (row of "persons") of the JSESSIONID cookie, or null.
		public JsonObject User =>
			Http.Request.Cookies.TryGetValue(StubServer.Cookie, out var sid) && Store.Sessions.TryGetValue(sid, out var id) ? Store.Find("persons", id) : null;

		public void SignIn(long personId)
		{
			var sid = Guid.NewGuid().ToString("N");
			Store.Sessions[sid] = personId;
			Http.Response.Headers.Append("Set-Cookie", StubServer.Cookie + "=" + sid + "; Path=/");
		}

		public void SignOut()
		{
			if (Http.Request.Cookies.TryGetValue(StubServer.Cookie, out var sid))
				Store.Sessions.Remove(sid);
		}
	}

	public static class Reply
	{
		public static object Ok() => new { result = 1 };
		public static object Fail(string msg) => new { result = 0, msg };
		// A list reply: the count of all rows and the request's page of them.
		public static object Rows(Req req, IEnumerable<JsonObject> rows, int byDefault = 20)
		{
			var list = rows.ToList();
			return new { result = 1, total = list.Count, rows = req.Page(list, byDefault) };
		}
	}
}
