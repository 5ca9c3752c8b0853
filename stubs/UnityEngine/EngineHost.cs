// Stand-in for Unity: the host's side of the player loop (what the Unity player does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Simulated seconds per frame.
		public static float frameTime = 1f / 30f;

		// Folder of the PlayerPrefs file, Application.persistentDataPath and Easy Save files.
		public static string dataFolder = DefaultDataFolder();

		// The screen's set size (Screen.width/height return to it on Reset).
		public static int screenWidth = 1920;
		public static int screenHeight = 1080;

		// Other engine stand-ins clear their own state here (called by Reset).
		internal static event Action OnReset;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
		internal static double s_Time;
		internal static int s_FrameCount;
		internal static float s_TimeScale = 1f;
		static bool s_InFrame;
		static bool s_InEndOfFrame;

		static string DefaultDataFolder()
		{
			string folder = Environment.GetEnvironmentVariable("UNITY_DATA_FOLDER");
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Path.GetTempPath(), "unity-standin-data");
			return folder;
		}

		// Destroys every object (no messages) and clears coroutines, time, the active scene, Screen,
		// Input and Random (seed 0); reloads PlayerPrefs from its file.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			foreach (Coroutine c in s_Coroutines)
				c.m_Done = true;
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_Time = 0.0;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_InFrame = false;
			s_InEndOfFrame = false;
			SceneManager.ResetScenes();
			Screen.ResetSize();
			Input.ResetState();
			Random.InitState(0);
			PlayerPrefs.Load();
			Application.openedURLs.Clear();
			Gizmos.color = Color.white;
			if (OnReset != null)
				OnReset();
		}

		// One frame: Start for new components, Update, coroutines, FixedUpdate, LateUpdate,
		// end-of-frame coroutines, then the destructions that are due.
		public static void Frame()
		{
			s_InFrame = true;
			s_InEndOfFrame = false;
			s_FrameCount++;
			// Time advances by a fixed frameTime times the time scale each frame. In Unity, the
			// step follows elapsed real time.
			s_Time += frameTime * s_TimeScale;
			SceneManager.StepLoads();

			MonoBehaviour[] behaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.m_Destroyed && mb.m_OnEnableCalled && !mb.m_Started)
				{
					mb.m_Started = true;
					MethodInfo start = Messages(mb.GetType()).Start;
					if (start != null)
					{
						IEnumerator routine = Invoke(mb, start, null) as IEnumerator;
						if (routine != null)
							StartCoroutine(mb, routine, null);
					}
				}
			}
			Call(s_Behaviours.ToArray(), m => m.Update);
			StepCoroutines(false);
			// FixedUpdate runs exactly once a frame, after Update and the coroutines. Unity runs
			// it zero or more times a frame at its fixed timestep, before Update.
			Call(s_Behaviours.ToArray(), m => m.FixedUpdate);
			Call(s_Behaviours.ToArray(), m => m.LateUpdate);
			s_InEndOfFrame = true;
			StepCoroutines(true);
			ProcessDestroys();
			s_InEndOfFrame = false;
			s_InFrame = false;
		}

		static void Call(MonoBehaviour[] behaviours, Func<MessageSet, MethodInfo> which)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.m_Destroyed || !mb.m_OnEnableCalled || !mb.m_Started)
					continue;
				MethodInfo m = which(Messages(mb.GetType()));
				if (m != null)
					Invoke(mb, m, null);
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		// Runs the frames of that many seconds of the player's clock (Time.time may run slower
		// or stop with Time.timeScale).
		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameTime - 1e-4);
			RunFrames(frames);
		}

		// Runs frames until done() is true or maxSeconds of frames have run; returns done().
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			int frames = (int)Math.Ceiling(maxSeconds / frameTime);
			for (int i = 0; i < frames; i++)
			{
				if (done())
					return true;
				Frame();
			}
			return done();
		}

		// Marks go (and the children Find later makes below it) as scene content.
		public static void MakePlaceholder(GameObject go)
		{
			if (go.m_Placeholder)
				return;
			go.m_Placeholder = true;
			foreach (Component c in go.m_Components.ToArray())
				FillPlaceholderFields(c);
		}

		public static bool IsPlaceholder(GameObject go)
		{
			return go != null && go.m_Placeholder;
		}

		// ---- messages ----

		internal sealed class MessageSet
		{
			public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;
		}

		static readonly Dictionary<Type, MessageSet> s_Messages = new Dictionary<Type, MessageSet>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		static MessageSet Messages(Type type)
		{
			MessageSet set;
			if (!s_Messages.TryGetValue(type, out set))
			{
				set = new MessageSet
				{
					Awake = FindMessage(type, "Awake"),
					Start = FindMessage(type, "Start"),
					Update = FindMessage(type, "Update"),
					FixedUpdate = FindMessage(type, "FixedUpdate"),
					LateUpdate = FindMessage(type, "LateUpdate"),
					OnEnable = FindMessage(type, "OnEnable"),
					OnDisable = FindMessage(type, "OnDisable"),
					OnDestroy = FindMessage(type, "OnDestroy"),
				};
				s_Messages[type] = set;
			}
			return set;
		}

		// A parameterless instance method of that name, public or private, on the class or its bases.
		static MethodInfo FindMessage(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m;
			}
			return null;
		}

		// An instance method of that name (the one with fewest parameters), for SendMessage and
		// StartCoroutine by name.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (s_Methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length)
							found = m;
					}
				}
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		// Calls a method as the player does: an exception is logged and the loop goes on.
		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException != null ? e.InnerException.ToString() : e.ToString());
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogError(e.ToString());
				return null;
			}
		}

		static void SendLifecycle(MonoBehaviour mb, MethodInfo m)
		{
			if (m != null)
				Invoke(mb, m, null);
		}

		// ---- components and activation ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed)
				return null;
			if (type == typeof(RectTransform))
				return MakeRectTransform(go);
			if (type == typeof(Transform))
				return go.m_Transform;
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (needed != null && go.GetComponent(needed) == null)
						AddComponent(go, needed);
				}
			}
			Component c = CreateComponent(go, type);
			if (go.m_Placeholder)
				FillPlaceholderFields(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy)
				Activate(mb);
			return c;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				s_Behaviours.Add(mb);
			return c;
		}

		// Replaces the object's Transform by a RectTransform in the same place of the hierarchy.
		static RectTransform MakeRectTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			RectTransform rt = old as RectTransform;
			if (rt != null)
				return rt;
			rt = new RectTransform();
			rt.m_GameObject = go;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null)
				old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_Children = old.m_Children;
			foreach (Transform child in rt.m_Children)
				child.m_Parent = rt;
			go.m_Components[go.m_Components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
			return rt;
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				SendLifecycle(mb, Messages(mb.GetType()).Awake);
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				SendLifecycle(mb, Messages(mb.GetType()).OnEnable);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled)
				return;
			mb.m_OnEnableCalled = false;
			SendLifecycle(mb, Messages(mb.GetType()).OnDisable);
		}

		// After go's activeInHierarchy may have changed: Awake/OnEnable or OnDisable (and the
		// coroutines stop) for it and its descendants.
		internal static void RefreshActivation(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (active)
				{
					if (go.activeInHierarchy)
						Activate(mb);
				}
				else
				{
					StopCoroutines(mb, x => true);
					Deactivate(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
					RefreshActivation(child.m_GameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || mb.m_GameObject == null || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy)
				return;
			if (mb.m_Enabled)
				Activate(mb);
			else
				Deactivate(mb);
		}

		// ---- placeholders ----

		internal static GameObject FindOrMakePlaceholder(string path)
		{
			// If no live object has this path, new placeholder objects are made for the missing
			// part of it, and the deepest one is returned. Unity's GameObject.Find gives null for
			// a path that does not exist.
			bool rootOnly = path.StartsWith("/");
			string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return null;
			// the live object at that path, a root first
			List<GameObject> starts = new List<GameObject>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Destroyed && go.name == parts[0] && go.m_Transform.m_Parent == null)
					starts.Add(go);
			}
			if (!rootOnly)
			{
				foreach (GameObject go in s_Objects)
				{
					if (!go.m_Destroyed && go.name == parts[0] && go.m_Transform.m_Parent != null)
						starts.Add(go);
				}
			}
			foreach (GameObject start in starts)
			{
				Transform t = start.m_Transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.FindChild(parts[i]);
				if (t != null)
					return t.m_GameObject;
			}
			// none: make the missing part as placeholders below the deepest existing object
			Transform current = null;
			int next = 0;
			foreach (GameObject start in starts)
			{
				Transform t = start.m_Transform;
				int depth = 1;
				while (depth < parts.Length)
				{
					Transform child = t.FindChild(parts[depth]);
					if (child == null)
						break;
					t = child;
					depth++;
				}
				if (current == null || depth > next)
				{
					current = t;
					next = depth;
				}
			}
			if (current == null)
			{
				GameObject root = new GameObject(parts[0], true);
				root.m_Placeholder = true;
				current = root.m_Transform;
				next = 1;
			}
			for (int i = next; i < parts.Length; i++)
				current = MakePlaceholderChild(current, parts[i]);
			return current.m_GameObject;
		}

		internal static Transform MakePlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, true);
			go.m_Placeholder = true;
			go.m_Transform.m_Parent = parent;
			parent.m_Children.Add(go.m_Transform);
			return go.m_Transform;
		}

		// A script on a placeholder: its unset inspector references (public or [SerializeField]
		// fields of type GameObject, Transform or an engine component) get a placeholder child
		// named after the field; null arrays and lists get empty ones.
		static void FillPlaceholderFields(Component c)
		{
			// Unity leaves unset inspector references on a script null and makes no objects for
			// them.
			Type type = c.GetType();
			if (type.Assembly == typeof(Object).Assembly)
				return;
			for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
			{
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true))
						continue;
					Type ft = f.FieldType;
					object value = f.GetValue(c);
					Object asObject = value as Object;
					if (value != null && (asObject == null || !asObject.m_Destroyed))
						continue;
					if (ft == typeof(GameObject))
						f.SetValue(c, PlaceholderChild(c.m_GameObject, f.Name).m_GameObject);
					else if (ft == typeof(Transform))
						f.SetValue(c, PlaceholderChild(c.m_GameObject, f.Name));
					else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(Object).Assembly && !ft.IsAbstract)
						f.SetValue(c, PlaceholderChild(c.m_GameObject, f.Name).m_GameObject.GetComponent(ft));
					else if (ft.IsArray && value == null)
						f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && value == null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		static Transform PlaceholderChild(GameObject go, string name)
		{
			Transform child = go.m_Transform.FindChild(name);
			if (child != null)
			{
				MakePlaceholder(child.m_GameObject);
				return child;
			}
			return MakePlaceholderChild(go.m_Transform, name);
		}

		// Unity's serialization rule for a script's field.
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), true))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			Component component = original as Component;
			if (source == null && component != null)
				source = component.m_GameObject;
			if (source == null)
			{
				Object copy = (Object)CopyPlain(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				Component from = pair.Key as Component;
				if (from != null)
					CopyComponent(from, (Component)pair.Value, map);
			}
			root.name = source.name + "(Clone)";
			root.m_Transform.m_LocalPosition = position;
			root.m_Transform.m_LocalRotation = rotation;
			RefreshActivation(root);
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, source.m_Transform is RectTransform);
			go.tag = source.tag;
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.m_Placeholder = source.m_Placeholder;
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				map[c] = CreateComponent(go, c.GetType());
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				if (child.m_GameObject.m_Destroyed)
					continue;
				GameObject copy = CloneTree(child.m_GameObject, map);
				copy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(copy.m_Transform);
			}
			return go;
		}

		static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			Transform ft = from as Transform;
			if (ft != null)
			{
				Transform tt = (Transform)to;
				tt.m_LocalPosition = ft.m_LocalPosition;
				tt.m_LocalRotation = ft.m_LocalRotation;
				tt.m_LocalScale = ft.m_LocalScale;
				RectTransform fr = from as RectTransform;
				RectTransform tr = to as RectTransform;
				if (fr != null && tr != null)
				{
					tr.m_SizeDelta = fr.m_SizeDelta;
					tr.m_Pivot = fr.m_Pivot;
				}
				return;
			}
			Behaviour fb = from as Behaviour;
			if (fb != null)
				((Behaviour)to).m_Enabled = fb.m_Enabled;
			for (Type k = from.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
				CopyFields(k, from, to, map, 0);
		}

		// The fields declared by type k: all of them for engine types, the serialized ones for scripts.
		static void CopyFields(Type k, object from, object to, Dictionary<object, object> map, int depth)
		{
			bool engine = k.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsStatic)
					continue;
				if (!engine && !IsSerialized(f))
					continue;
				object value = f.GetValue(from);
				object copy;
				if (TryCopyValue(value, map, engine, depth, out copy))
					f.SetValue(to, copy);
			}
		}

		// Object references are remapped into the copied hierarchy; arrays, lists and serializable
		// classes are copied; what Unity would not serialize is left as the new instance has it.
		static bool TryCopyValue(object value, Dictionary<object, object> map, bool engine, int depth, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return true;
			object mapped;
			Object obj = value as Object;
			if (obj != null)
			{
				if (map.TryGetValue(obj, out mapped))
					copy = mapped;
				return true;
			}
			Type type = value.GetType();
			if (type.IsValueType)
				return true;
			if (depth > 10)
				return false;
			if (map.TryGetValue(value, out mapped))
			{
				copy = mapped;
				return true;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array result = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object element;
					if (TryCopyValue(array.GetValue(i), map, engine, depth + 1, out element))
						result.SetValue(element, i);
				}
				copy = result;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object element;
					if (TryCopyValue(item, map, engine, depth + 1, out element))
						result.Add(element);
					else
						result.Add(null);
				}
				copy = result;
				return true;
			}
			bool framework = type.Assembly == typeof(object).Assembly || type.Assembly.GetName().Name.StartsWith("System");
			if (engine)
			{
				// the engine's own state: its classes and dictionaries copied, anything else shared
				if (type.Assembly == typeof(Object).Assembly || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
					copy = CopyPlain(value, map, true, depth + 1);
				return true;
			}
			if (!framework && !(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false))
			{
				copy = CopyPlain(value, map, false, depth + 1);
				return true;
			}
			return false;
		}

		static object CopyPlain(object value, Dictionary<object, object> map, bool engine, int depth)
		{
			Type type = value.GetType();
			if (engine && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
				return Activator.CreateInstance(type, value);
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			map[value] = copy;
			for (Type k = type; k != null && k != typeof(object); k = k.BaseType)
				CopyFields(k, value, copy, map, depth);
			return copy;
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj == null)
				return;
			s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + t));
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				int due = s_PendingDestroy.FindIndex(p => p.Value <= s_Time + 1e-6);
				if (due < 0)
					return;
				Object obj = s_PendingDestroy[due].Key;
				s_PendingDestroy.RemoveAt(due);
				DestroyNow(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyTree(go);
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null)
					parent.m_Children.Remove(go.m_Transform);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, x => true);
					Deactivate(mb);
					if (mb.m_Awoken)
						SendLifecycle(mb, Messages(mb.GetType()).OnDestroy);
					s_Behaviours.Remove(mb);
				}
				c.m_Destroyed = true;
				if (c.m_GameObject != null)
					c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			Component[] components = go.m_Components.ToArray();
			foreach (Component c in components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
				{
					StopCoroutines(mb, x => true);
					Deactivate(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				DestroyTree(child.m_GameObject);
			foreach (Component c in components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
					SendLifecycle(mb, Messages(mb.GetType()).OnDestroy);
			}
			foreach (Component c in components)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					s_Behaviours.Remove(mb);
			}
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Routine = routine;
			c.m_Owner = owner;
			c.m_MethodName = methodName;
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static Coroutine StartCoroutineByName(MonoBehaviour owner, string methodName, object value, bool withValue)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { withValue ? value : null };
			IEnumerator routine = Invoke(owner, m, args) as IEnumerator;
			return StartCoroutine(owner, routine, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && c.m_Owner == (object)owner && which(c))
					Finish(c, false);
			}
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				bool more;
				try
				{
					more = c.m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					more = false;
				}
				if (c.m_Done)
					return; // stopped from inside
				if (!more)
				{
					Finish(c, true);
					return;
				}
				object yielded = c.m_Routine.Current;
				c.m_Wait = yielded;
				c.m_WaitFrame = s_FrameCount;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					Coroutine child = StartCoroutine(c.m_Owner, nested, null);
					if (child == null || child.m_Done)
						continue;
					child.m_NestedParent = c;
					c.m_Wait = child;
					return;
				}
				Coroutine other = yielded as Coroutine;
				if (other != null && other.m_Done)
					continue;
				WaitForSeconds seconds = yielded as WaitForSeconds;
				if (seconds != null)
					c.m_WaitUntil = s_Time + seconds.m_Seconds;
				if (yielded is WaitForEndOfFrame)
					c.m_EndOfFrame = s_InFrame && !s_InEndOfFrame ? s_FrameCount : s_FrameCount + 1;
				return;
			}
		}

		static void Finish(Coroutine c, bool resumeWaiters)
		{
			if (c.m_Done)
				return;
			c.m_Done = true;
			s_Coroutines.Remove(c);
			// a nested coroutine stops with its parent
			foreach (Coroutine other in s_Coroutines.ToArray())
			{
				if (other.m_NestedParent == c && !other.m_Done)
					Finish(other, false);
			}
			if (!resumeWaiters)
				return;
			foreach (Coroutine waiter in s_Coroutines.ToArray())
			{
				if (!waiter.m_Done && waiter.m_Wait == c)
					Advance(waiter);
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
					continue;
				if (ReadyToResume(c, endOfFrame))
					Advance(c);
			}
		}

		static bool ReadyToResume(Coroutine c, bool endOfFrame)
		{
			object wait = c.m_Wait;
			if (wait is WaitForEndOfFrame)
				return endOfFrame && s_FrameCount >= c.m_EndOfFrame;
			if (endOfFrame || s_FrameCount <= c.m_WaitFrame)
				return false;
			if (wait == null)
				return true;
			if (wait is WaitForSeconds)
				return s_Time + 1e-6 >= c.m_WaitUntil;
			Coroutine other = wait as Coroutine;
			if (other != null)
				return other.m_Done;
			AsyncOperation op = wait as AsyncOperation;
			if (op != null)
				return op.isDone;
			// WWW and the like: wait while keepWaiting, or until isDone
			PropertyInfo keepWaiting = wait.GetType().GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public);
			if (keepWaiting != null && keepWaiting.PropertyType == typeof(bool))
				return !(bool)keepWaiting.GetValue(wait);
			PropertyInfo isDone = wait.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			if (isDone != null && isDone.PropertyType == typeof(bool))
				return (bool)isDone.GetValue(wait);
			return true;
		}
	}
}
