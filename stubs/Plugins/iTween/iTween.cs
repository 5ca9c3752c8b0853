// Stand-in for iTween (scripted tweens): tweens are components on their target that advance on the player
// loop's time and call onupdate and oncomplete by name on their target (SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// The arguments of every tween that is waiting or running (with "type" and "target" added).
	public static List<Hashtable> tweens = new List<Hashtable>();

	static readonly List<iTween> running = new List<iTween>();

	static readonly Dictionary<string, Func<float, float, float, float>> easings =
		new Dictionary<string, Func<float, float, float, float>>(StringComparer.OrdinalIgnoreCase)
	{
		{ "easeOutExpo", (start, end, value) => (end - start) * (-(float)Math.Pow(2, -10 * value) + 1) + start },
		{ "easeOutQuad", (start, end, value) => -(end - start) * value * (value - 2) + start },
		{ "easeInOutQuad", EaseInOutQuad },
	};

	Hashtable args;
	string type;
	string tweenName;
	float time;
	float delay;
	bool isLocal;
	Func<float, float, float, float> ease;
	bool started;
	bool isRunning;
	float delayElapsed;
	float runningTime;
	float percentage;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs an even number of arguments (key, value, ...).");
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
		{
			hash.Add(args[i], args[i + 1]);
		}
		return hash;
	}

	// Keys: position (Vector3 or Transform) or x / y / z, islocal, time, delay, easetype, name, onupdate, oncomplete, oncompletetarget.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	// Keys: scale (Vector3 or Transform) or x / y / z, time, delay, easetype, name, onupdate, oncomplete, oncompletetarget.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	// Keys: from and to (Vector3), time, delay, easetype, name, onupdate (receives the value), oncomplete, oncompletetarget.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	// Shakes the position by up to amount on each axis, less and less, then puts it back.
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "shake");
	}

	public static void Stop()
	{
		foreach (iTween tween in running.ToArray())
		{
			tween.Dispose();
		}
		running.Clear();
		tweens.Clear();
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in running.ToArray())
		{
			if (tween.tweenName == name) tween.Dispose();
		}
	}

	// The point at percent (0 to 1) of a Catmull-Rom curve through the transforms' positions.
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
		{
			points[i] = path[i].position;
		}
		return Interp(ControlPoints(points), percent);
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		// Keys in lower case, and numbers as floats.
		Hashtable clean = new Hashtable(args.Count + 2);
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int || value is double) value = Convert.ToSingle(value);
			clean[entry.Key.ToString().ToLowerInvariant()] = value;
		}
		clean["type"] = type;
		clean["target"] = target;

		// A new tween of a kind replaces the one of that kind already on the target.
		foreach (iTween other in running.ToArray())
		{
			if (other.type == type && other && other.gameObject == target) other.Dispose();
		}

		tweens.Add(clean);
		iTween tween = target.AddComponent<iTween>();
		tween.args = clean;
		tween.type = type;
		tween.tweenName = clean["name"] as string;
		tween.time = clean.ContainsKey("time") ? Convert.ToSingle(clean["time"]) : 1f;
		tween.delay = clean.ContainsKey("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
		tween.isLocal = clean.ContainsKey("islocal") && (bool)clean["islocal"];
		string easeName = clean.ContainsKey("easetype") ? (string)clean["easetype"] : "easeOutExpo";
		if (!easings.TryGetValue(easeName, out tween.ease)) throw new ArgumentException("iTween: unknown easetype \"" + easeName + "\".");
		running.Add(tween);
	}

	void Start()
	{
		if (!started && delay <= 0f) TweenStart();
	}

	void Update()
	{
		if (!isRunning)
		{
			if (!started)
			{
				delayElapsed += Time.deltaTime;
				if (delayElapsed >= delay) TweenStart();
			}
			return;
		}
		if (percentage < 1f)
		{
			Apply();
			runningTime += Time.deltaTime;
			percentage = runningTime / time;
		}
		else
		{
			TweenComplete();
		}
	}

	void OnDestroy()
	{
		tweens.Remove(args);
		running.Remove(this);
	}

	// The start values are taken when the tween starts (after its delay).
	void TweenStart()
	{
		started = true;
		isRunning = true;
		switch (type)
		{
			case "move":
				from = isLocal ? transform.localPosition : transform.position;
				to = TargetVector("position", from, t => t.position);
				break;
			case "scale":
				from = transform.localScale;
				to = TargetVector("scale", from, t => t.localScale);
				break;
			case "value":
				from = (Vector3)args["from"];
				to = (Vector3)args["to"];
				break;
			case "shake":
				from = isLocal ? transform.localPosition : transform.position;
				to = (Vector3)args["amount"];
				break;
		}
	}

	Vector3 TargetVector(string key, Vector3 current, Func<Transform, Vector3> ofTransform)
	{
		if (args.ContainsKey(key))
		{
			Transform t = args[key] as Transform;
			return t != null ? ofTransform(t) : (Vector3)args[key];
		}
		Vector3 target = current;
		if (args.ContainsKey("x")) target.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) target.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) target.z = Convert.ToSingle(args["z"]);
		return target;
	}

	// Sets the value for the current percentage (the exact end values at 1) and calls onupdate.
	void Apply()
	{
		Vector3 value = percentage >= 1f ? to : new Vector3(ease(from.x, to.x, percentage), ease(from.y, to.y, percentage), ease(from.z, to.z, percentage));
		switch (type)
		{
			case "move":
				SetPosition(value);
				break;
			case "scale":
				transform.localScale = value;
				break;
			case "value":
				CallBack("onupdate", value);
				return;
			case "shake":
				float left = 1f - Math.Min(percentage, 1f);
				SetPosition(percentage >= 1f ? from : from + new Vector3(
					UnityEngine.Random.Range(-to.x * left, to.x * left),
					UnityEngine.Random.Range(-to.y * left, to.y * left),
					UnityEngine.Random.Range(-to.z * left, to.z * left)));
				break;
		}
		CallBack("onupdate", null);
	}

	void SetPosition(Vector3 value)
	{
		if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	void TweenComplete()
	{
		isRunning = false;
		percentage = 1f;
		Apply();
		Dispose();
		CallBack("oncomplete", null);
	}

	// Calls the method named by args[kind] (if any) on args[kind + "target"], else on this object.
	void CallBack(string kind, object parameter)
	{
		string method = args[kind] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[kind + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, parameter);
	}

	void Dispose()
	{
		started = true;
		isRunning = false;
		tweens.Remove(args);
		running.Remove(this);
		if (this) Destroy(this);
	}

	static float EaseInOutQuad(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return end * 0.5f * value * value + start;
		value--;
		return -end * 0.5f * (value * (value - 2) - 1) + start;
	}

	// The path's points with a control point added at each end; a closed path (first point equals
	// the last) continues round.
	static Vector3[] ControlPoints(Vector3[] path)
	{
		Vector3[] points = new Vector3[path.Length + 2];
		Array.Copy(path, 0, points, 1, path.Length);
		int last = points.Length - 1;
		points[0] = points[1] + (points[1] - points[2]);
		points[last] = points[last - 1] + (points[last - 1] - points[last - 2]);
		Vector3 first = points[1];
		Vector3 end = points[last - 1];
		if (first.x == end.x && first.y == end.y && first.z == end.z)
		{
			points[0] = points[last - 2];
			points[last] = points[2];
		}
		return points;
	}

	static Vector3 Interp(Vector3[] points, float t)
	{
		int sections = points.Length - 3;
		int current = Math.Min((int)Math.Floor(t * sections), sections - 1);
		float u = t * sections - current;
		Vector3 a = points[current];
		Vector3 b = points[current + 1];
		Vector3 c = points[current + 2];
		Vector3 d = points[current + 3];
		return ((-a + b * 3f - c * 3f + d) * (u * u * u) + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (-a + c) * u + b * 2f) * .5f;
	}
}
