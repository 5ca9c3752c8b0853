// Stand-in for Unity: the HTTP transfer under WWW and UnityWebRequest, done for real by .NET's HttpClient off the
// loop thread. The loop sees the result on a later frame through isDone.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class HttpTransfer
	{
		static readonly HttpClient client = new HttpClient();

		// Set on a pool thread before done; read by the loop once done is true.
		public long responseCode;
		public string statusLine;
		public string text;
		// Why no response arrived (null when one did).
		public string networkError;
		volatile bool done;

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Action onDone;

		public bool isDone
		{
			get { return done; }
		}

		// Starts the request that makeRequest builds (on the pool thread, so a bad address is an error too);
		// onDone, if given, is called there once done.
		public HttpTransfer(Func<HttpRequestMessage> makeRequest, Action onDone = null)
		{
			this.onDone = onDone;
			Task.Run(() => Run(makeRequest));
		}

		async Task Run(Func<HttpRequestMessage> makeRequest)
		{
			try
			{
				using (HttpRequestMessage request = makeRequest())
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
				{
					responseCode = (int)response.StatusCode;
					statusLine = "HTTP/" + response.Version.ToString(2) + " " + responseCode + " " + response.ReasonPhrase;
					text = await response.Content.ReadAsStringAsync(cancel.Token).ConfigureAwait(false);
				}
			}
			catch (HttpRequestException e) when (e.HttpRequestError == HttpRequestError.NameResolutionError)
			{
				networkError = "Cannot resolve destination host";
			}
			catch (HttpRequestException e) when (e.HttpRequestError == HttpRequestError.ConnectionError)
			{
				networkError = "Cannot connect to destination host";
			}
			catch (OperationCanceledException)
			{
				networkError = cancel.IsCancellationRequested ? "Request aborted" : "Request timeout";
			}
			catch (Exception e)
			{
				networkError = e.Message;
			}
			done = true;
			if (onDone != null)
			{
				onDone();
			}
		}

		public void Abort()
		{
			cancel.Cancel();
		}
	}
}
