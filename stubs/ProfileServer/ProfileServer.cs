// Stand-in for the game's profile and leaderboard server (UnityToPhpAPI's database): a plain HTTP server on
// 127.0.0.1 that keeps what it is sent, in memory.
// A path (what follows the base URL, without its end slash) holds named values:
// - POST of a form stores each field under the path; PUT of a JSON object stores each member under the path.
//   Both answer the path's values as a JSON object.
// - GET of a path answers its values as a JSON object; GET of "path/name" answers that one value as text.
//   Nothing there: 404.
// - A POST whose form has the fields game, nb and start is a leaderboard request, and stores nothing: the
//   paths holding a number named after game (and, when country is not empty, a value country equal to it),
//   best first, nb of them from rank start + 1, as a JSON array of {rank, profile, score}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public sealed class ProfileServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, Dictionary<string, string>> profiles = new Dictionary<string, Dictionary<string, string>>();
	readonly Task loop;

	public readonly int port;

	// Starts listening on 127.0.0.1, on this port, or on a free one when port is 0.
	public ProfileServer(int port = 0)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		this.port = port;
		listener.Prefixes.Add(BaseUrl);
		listener.Start();
		loop = Task.Run(Serve);
	}

	public string BaseUrl
	{
		get { return "http://127.0.0.1:" + port + "/"; }
	}

	public void Dispose()
	{
		listener.Close();
		try { loop.Wait(); } catch (AggregateException) { }
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Reply(context.Response, 400, "text/plain", e.Message);
			}
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath.Trim('/');
		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		lock (profiles)
		{
			switch (request.HttpMethod)
			{
			case "GET":
				Get(context.Response, path);
				return;
			case "POST":
				Dictionary<string, string> form = ParseForm(body);
				if (form.ContainsKey("game") && form.ContainsKey("nb") && form.ContainsKey("start"))
				{
					Reply(context.Response, 200, "application/json", Leaderboard(form));
				}
				else
				{
					Store(context.Response, path, form);
				}
				return;
			case "PUT":
				Dictionary<string, string> values = new Dictionary<string, string>();
				using (JsonDocument json = JsonDocument.Parse(body))
				{
					foreach (JsonProperty member in json.RootElement.EnumerateObject())
					{
						values[member.Name] = member.Value.ValueKind == JsonValueKind.String ? member.Value.GetString() : member.Value.GetRawText();
					}
				}
				Store(context.Response, path, values);
				return;
			}
			Reply(context.Response, 405, "text/plain", "Method not allowed");
		}
	}

	void Get(HttpListenerResponse response, string path)
	{
		Dictionary<string, string> values;
		if (profiles.TryGetValue(path, out values))
		{
			Reply(response, 200, "application/json", ToJson(values));
			return;
		}
		int cut = path.LastIndexOf('/');
		string value;
		if (profiles.TryGetValue(cut < 0 ? "" : path.Substring(0, cut), out values) && values.TryGetValue(path.Substring(cut + 1), out value))
		{
			Reply(response, 200, "text/plain", value);
			return;
		}
		Reply(response, 404, "text/plain", "Not found: " + path);
	}

	void Store(HttpListenerResponse response, string path, Dictionary<string, string> values)
	{
		Dictionary<string, string> held;
		if (!profiles.TryGetValue(path, out held))
		{
			held = profiles[path] = new Dictionary<string, string>();
		}
		foreach (KeyValuePair<string, string> value in values)
		{
			held[value.Key] = value.Value;
		}
		Reply(response, 200, "application/json", ToJson(held));
	}

	string Leaderboard(Dictionary<string, string> form)
	{
		string country;
		form.TryGetValue("country", out country);
		country = country ?? "";
		int nb = int.Parse(form["nb"], CultureInfo.InvariantCulture);
		int start = int.Parse(form["start"], CultureInfo.InvariantCulture);
		var ranked = new List<KeyValuePair<string, double>>();
		foreach (KeyValuePair<string, Dictionary<string, string>> profile in profiles)
		{
			string text;
			double score;
			if (profile.Value.TryGetValue(form["game"], out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out score)
				&& (country == "" || (profile.Value.TryGetValue("country", out text) && text == country)))
			{
				ranked.Add(new KeyValuePair<string, double>(profile.Key, score));
			}
		}
		ranked.Sort((a, b) => b.Value.CompareTo(a.Value));
		return Write(json =>
		{
			json.WriteStartArray();
			foreach (var entry in ranked.Skip(start).Take(nb).Select((entry, i) => new { rank = start + i + 1, entry }))
			{
				json.WriteStartObject();
				json.WriteNumber("rank", entry.rank);
				json.WriteString("profile", entry.entry.Key);
				json.WriteNumber("score", entry.entry.Value);
				json.WriteEndObject();
			}
			json.WriteEndArray();
		});
	}

	static string ToJson(Dictionary<string, string> values)
	{
		return Write(json =>
		{
			json.WriteStartObject();
			foreach (KeyValuePair<string, string> value in values)
			{
				json.WriteString(value.Key, value.Value);
			}
			json.WriteEndObject();
		});
	}

	static string Write(Action<Utf8JsonWriter> write)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter json = new Utf8JsonWriter(stream))
			{
				write(json);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int equal = pair.IndexOf('=');
			string name = equal < 0 ? pair : pair.Substring(0, equal);
			form[HttpUtility.UrlDecode(name)] = equal < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(equal + 1));
		}
		return form;
	}

	static void Reply(HttpListenerResponse response, int status, string contentType, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.StatusCode = status;
		response.ContentType = contentType + "; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}
}
