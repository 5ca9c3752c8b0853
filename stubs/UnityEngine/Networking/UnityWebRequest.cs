// Stand-in for Unity: UnityWebRequest, a web request done for real over HTTP. Send() returns the operation a
// coroutine yields; it is done once the response has arrived.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly string requestUrl;
		readonly string requestMethod;
		readonly byte[] uploadData;
		readonly List<KeyValuePair<string, string>> requestHeaders = new List<KeyValuePair<string, string>>();
		HttpTransfer transfer;

		UnityWebRequest(string url, string method, byte[] data)
		{
			requestUrl = url;
			requestMethod = method;
			uploadData = data;
		}

		// A PUT of bodyData (UTF-8).
		public static UnityWebRequest Put(string uri, string bodyData)
		{
			return new UnityWebRequest(uri, "PUT", Encoding.UTF8.GetBytes(bodyData));
		}

		public void SetRequestHeader(string name, string value)
		{
			requestHeaders.Add(new KeyValuePair<string, string>(name, value));
		}

		// Starts the request; the operation is done once the response has arrived or the request failed.
		public AsyncOperation Send()
		{
			AsyncOperation operation = new AsyncOperation();
			transfer = new HttpTransfer(CreateRequest, () =>
			{
				operation.m_Progress = 1f;
				Volatile.Write(ref operation.m_IsDone, true);
			});
			return operation;
		}

		HttpRequestMessage CreateRequest()
		{
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(requestMethod), requestUrl);
			if (uploadData != null)
			{
				request.Content = new ByteArrayContent(uploadData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
			}
			foreach (KeyValuePair<string, string> header in requestHeaders)
			{
				if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
				{
					request.Content.Headers.Remove(header.Key);
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				else
				{
					request.Headers.Remove(header.Key);
					request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			return request;
		}

		// True when no response arrived (no connection, unknown host, timeout).
		public bool isNetworkError
		{
			get { return transfer != null && transfer.isDone && transfer.networkError != null; }
		}

		// True when the server answered with an error status (400 or more).
		public bool isHttpError
		{
			get { return transfer != null && transfer.isDone && transfer.networkError == null && transfer.responseCode >= 400; }
		}

		// Null while in progress and on success; else why it failed ("HTTP/1.1 404 Not Found", "Cannot connect to destination host").
		public string error
		{
			get
			{
				if (transfer == null || !transfer.isDone)
				{
					return null;
				}
				if (transfer.networkError != null)
				{
					return transfer.networkError;
				}
				return transfer.responseCode >= 400 ? transfer.statusLine : null;
			}
		}

		// Aborts the request if it is still in progress.
		public void Dispose()
		{
			if (transfer != null && !transfer.isDone)
			{
				transfer.Abort();
			}
		}
	}
}
