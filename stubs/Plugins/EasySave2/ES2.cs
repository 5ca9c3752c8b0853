// Stand-in for Easy Save 2 (saved games): a working replacement. Each key is a small text file in the Easy
// Save folder, under the engine's data folder (EngineHost.dataFolder, where Application.persistentDataPath is).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class ES2
{
	// The Easy Save folder: DeleteDefaultFolder removes it and nothing else.
	public static string defaultFolder
	{
		get { return Path.Combine(EngineHost.dataFolder, "EasySave2"); }
	}

	public static bool Exists(string key)
	{
		return File.Exists(PathOf(key));
	}

	// For int, bool, string, float, enums, Color and a Transform (position, rotation and scale).
	public static void Save<T>(T value, string key)
	{
		Directory.CreateDirectory(defaultFolder);
		File.WriteAllText(PathOf(key), Write(value, typeof(T)));
	}

	public static T Load<T>(string key)
	{
		return (T)Read(ReadFile(key), typeof(T));
	}

	// Restores a saved Transform into an existing one.
	public static void Load<T>(string key, T into) where T : Component
	{
		Transform transform = into as Transform;
		if (transform == null) throw new NotSupportedException("ES2.Load into a " + typeof(T).Name + " is not supported.");
		float[] v = Floats(ReadFile(key), 10);
		transform.position = new Vector3(v[0], v[1], v[2]);
		transform.rotation = new Quaternion(v[3], v[4], v[5], v[6]);
		transform.localScale = new Vector3(v[7], v[8], v[9]);
	}

	public static void DeleteDefaultFolder()
	{
		if (Directory.Exists(defaultFolder)) Directory.Delete(defaultFolder, true);
	}

	static string PathOf(string key)
	{
		return Path.Combine(defaultFolder, Uri.EscapeDataString(key) + ".txt");
	}

	static string ReadFile(string key)
	{
		if (!Exists(key)) throw new IOException("ES2: there is no saved data with the key \"" + key + "\".");
		return File.ReadAllText(PathOf(key));
	}

	static string Write(object value, Type type)
	{
		if (type == typeof(string)) return (string)value;
		if (type.IsEnum) return value.ToString();
		if (type == typeof(Color))
		{
			Color c = (Color)value;
			return Join(c.r, c.g, c.b, c.a);
		}
		if (typeof(Transform).IsAssignableFrom(type))
		{
			Transform t = (Transform)value;
			Vector3 p = t.position;
			Quaternion r = t.rotation;
			Vector3 s = t.localScale;
			return Join(p.x, p.y, p.z, r.x, r.y, r.z, r.w, s.x, s.y, s.z);
		}
		if (type.IsPrimitive) return Convert.ToString(value, CultureInfo.InvariantCulture);
		throw new NotSupportedException("ES2.Save of a " + type.Name + " is not supported.");
	}

	static object Read(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Color))
		{
			float[] v = Floats(text, 4);
			return new Color(v[0], v[1], v[2], v[3]);
		}
		if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		throw new NotSupportedException("ES2.Load of a " + type.Name + " is not supported.");
	}

	static string Join(params float[] values)
	{
		return string.Join(" ", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture)));
	}

	static float[] Floats(string text, int count)
	{
		string[] parts = text.Split(' ');
		if (parts.Length != count) throw new FormatException("ES2: the saved data \"" + text + "\" is not " + count + " numbers.");
		return Array.ConvertAll(parts, p => float.Parse(p, CultureInfo.InvariantCulture));
	}
}
