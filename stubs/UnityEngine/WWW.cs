// Stand-in for Unity: WWW, a web request (GET, or POST of a form) done for real over HTTP. A coroutine that
// yields it resumes once isDone.
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		readonly HttpTransfer transfer;

		public WWW(string url)
		{
			transfer = new HttpTransfer(() => new HttpRequestMessage(HttpMethod.Get, url));
		}

		public WWW(string url, WWWForm form)
		{
			HttpContent content = form.CreateContent();
			transfer = new HttpTransfer(() => new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
		}

		// True once the response has arrived (or the request failed).
		public bool isDone
		{
			get { return transfer.isDone; }
		}

		// Null while in progress and on success; else why it failed ("404 Not Found", "Cannot connect to destination host").
		public string error
		{
			get
			{
				if (!transfer.isDone)
				{
					return null;
				}
				if (transfer.networkError != null)
				{
					return transfer.networkError;
				}
				if (transfer.responseCode >= 400)
				{
					return transfer.statusLine.Substring(transfer.statusLine.IndexOf(' ') + 1);
				}
				return null;
			}
		}

		// The response body; empty until done.
		public string text
		{
			get { return transfer.isDone && transfer.text != null ? transfer.text : ""; }
		}

		// Url-encodes s (UTF-8, a space as '+').
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
