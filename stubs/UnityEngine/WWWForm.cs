// Stand-in for Unity: WWWForm, the fields of a form to post with WWW.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		// The body to post: the fields url-encoded, as Unity sends a form without files.
		internal HttpContent CreateContent()
		{
			return new FormUrlEncodedContent(fields);
		}
	}
}
