// Stand-in for the Facebook SDK (sign-in and sharing): plain, in this process. Nobody accepts the login
// dialog or a share unless a test's own call says so.
using System;
using System.Collections.Generic;
using System.Text;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET
	}

	public static class FB
	{
		// The user who accepts the login dialog (set by SignInForTest), and their fields.
		static string userId;
		static string userFirstName;
		static string userEmail;
		// Whether the share dialog is accepted (set by AcceptSharesForTest), and the post id it answers.
		static bool sharesAccepted;
		static string sharePostId;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		// The login dialog: accepted by the test's user, else cancelled.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Result result = new Result();
			if (userId != null)
			{
				AccessToken.CurrentAccessToken = new AccessToken(userId);
			}
			else
			{
				result.Cancelled = true;
			}
			if (callback != null) callback(result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		// The graph API, for the signed-in user's own fields: "/me?fields=id,first_name,email".
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Result result = new Result();
			string[] parts = query.Split('?');
			if (!IsLoggedIn)
			{
				result.Error = "An active access token must be used to query information about the current user.";
			}
			else if (parts[0].Trim('/') != "me")
			{
				result.Error = "Unsupported request: " + query;
			}
			else
			{
				Dictionary<string, object> fields = new Dictionary<string, object>();
				string requested = "id";
				if (parts.Length > 1)
				{
					foreach (string pair in parts[1].Split('&'))
					{
						if (pair.StartsWith("fields=")) requested = Uri.UnescapeDataString(pair.Substring("fields=".Length));
					}
				}
				foreach (string field in requested.Split(','))
				{
					if (field == "id") fields["id"] = userId;
					else if (field == "first_name") fields["first_name"] = userFirstName;
					else if (field == "email") { if (userEmail != null) fields["email"] = userEmail; }
					else result.Error = "(#100) Tried accessing nonexisting field (" + field + ")";
				}
				fields["id"] = userId;
				if (result.Error == null)
				{
					result.ResultDictionary = fields;
					result.RawResult = ToJson(fields);
				}
			}
			if (callback != null) callback(result);
		}

		// The share dialog: cancelled unless the test accepts shares.
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Result result = new Result();
			if (sharesAccepted)
			{
				result.PostId = sharePostId;
			}
			else
			{
				result.Cancelled = true;
			}
			if (callback != null) callback(result);
		}

		// --- The test's side.

		// This user accepts the login dialogs from now on (id, first name and e-mail answer FB.API; a null e-mail:
		// the user declined its permission, and FB.API answers no e-mail field).
		public static void SignInForTest(string id, string firstName, string email)
		{
			userId = id;
			userFirstName = firstName;
			userEmail = email;
		}

		// The share dialogs are accepted from now on; postId is what they answer (null: a share without post id).
		public static void AcceptSharesForTest(string postId)
		{
			sharesAccepted = true;
			sharePostId = postId;
		}

		// Between tests: not initialised, nobody signed in, shares cancelled.
		public static void ResetForTest()
		{
			IsInitialized = false;
			AccessToken.CurrentAccessToken = null;
			userId = null;
			userFirstName = null;
			userEmail = null;
			sharesAccepted = false;
			sharePostId = null;
		}

		static string ToJson(Dictionary<string, object> fields)
		{
			StringBuilder json = new StringBuilder("{");
			foreach (KeyValuePair<string, object> field in fields)
			{
				if (json.Length > 1) json.Append(',');
				json.Append('"').Append(field.Key).Append("\":\"");
				json.Append(Convert.ToString(field.Value).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
			}
			return json.Append('}').ToString();
		}
	}
}
