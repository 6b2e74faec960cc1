// Stand-in for the UnityHTTP library's HTTP.Request and HTTP.Response: Send() makes the request
// through the engine's WWW (a POST carries the WWWForm's body, form or multipart, and its headers,
// e.g. Cookie). isDone turns true when it ends; response is the reply (status, text), null when no
// reply came.
using UnityEngine;

namespace HTTP
{
	public class Request
	{
		readonly string method;
		readonly string uri;
		readonly WWWForm form;
		WWW www;
		Response mResponse;

		public Request(string method, string uri, WWWForm form)
		{
			this.method = method;
			this.uri = uri;
			this.form = form;
		}

		public void Send()
		{
			mResponse = null;
			www = form != null && method.ToUpperInvariant() == "POST" ? new WWW(uri, form) : new WWW(uri);
		}

		public bool isDone { get { return www != null && www.isDone; } }

		public Response response
		{
			get
			{
				string status;
				if (mResponse == null && isDone && www.responseHeaders.TryGetValue("STATUS", out status))
					mResponse = new Response(int.Parse(status.Split(' ')[1]), www.text);
				return mResponse;
			}
		}
	}

	public class Response
	{
		public int status;
		readonly string text;

		public Response(int status, string text)
		{
			this.status = status;
			this.text = text;
		}

		public string Text { get { return text; } }
	}
}
