// Stand-in for Unity: JsonUtility, JSON to and from public fields (System.Text.Json, fields only).
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = MakeOptions();

		static JsonSerializerOptions MakeOptions()
		{
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object)
					return;
				// Unity serializes fields, not properties
				for (int i = info.Properties.Count - 1; i >= 0; i--)
				{
					if (!(info.Properties[i].AttributeProvider is FieldInfo))
						info.Properties.RemoveAt(i);
				}
			});
			// Private fields marked SerializeField are left out here; Unity serializes them.
			return new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, s_Options);
		}

		public static string ToJson(object obj)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		}
	}
}
