// Stand-in for the UnityHTTP library's HTTP.Request and HTTP.Response: Send() makes the request
// through the engine's WWW (a POST carries the WWWForm's body, form or multipart, the form's headers as
// they were when the request was made, and those added with AddHeader, e.g. Cookie). isDone turns true
// when it ends; response is the reply (status, text), null when no reply came.
using System.Collections.Generic;
using UnityEngine;

namespace HTTP
{
	public class Request
	{
		readonly string method;
		readonly string uri;
		readonly WWWForm form;
		readonly Dictionary<string, string> headers;
		WWW www;
		Response mResponse;

		public Request(string method, string uri, WWWForm form)
		{
			this.method = method;
			this.uri = uri;
			this.form = form;
			headers = form != null ? form.headers : new Dictionary<string, string>();
		}

		public void AddHeader(string name, string value)
		{
			headers[name] = value;
		}

		public void Send()
		{
			mResponse = null;
			www = form != null && method.ToUpperInvariant() == "POST" ? new WWW(uri, form.data, headers) : new WWW(uri, null, headers);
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
