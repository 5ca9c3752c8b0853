// Stand-in for Unity: GameObject (name, tag, active state, components; Find makes scene placeholders).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_Transform;
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Placeholder;
		string m_Tag = "Untagged";
		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			m_Transform = rectTransform ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineHost.s_Objects.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			m_ActiveSelf = value;
			EngineHost.RefreshActivation(this);
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		// Below a placeholder, a missing component is added blank.
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			}
			if (m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type);
			return null;
		}

		// This object's components and its descendants', depth first.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components)
			{
				if (c is T && !c.m_Destroyed)
					found.Add((T)(object)c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				CollectInChildren(child.m_GameObject, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return EngineHost.AddComponent(this, type);
		}

		// The live object of that name, or at that path "a/b/c" (active or not). When there is
		// none, a placeholder is made there and kept.
		public static GameObject Find(string name)
		{
			return EngineHost.FindOrMakePlaceholder(name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.s_Objects)
			{
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
					found.Add(go);
			}
			return found.ToArray();
		}

		// Calls the method of that name on every MonoBehaviour of this object (with value when the
		// method takes one argument); no receiver is an error in the log.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			if (!m_Destroyed && activeInHierarchy)
			{
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed)
						continue;
					MethodInfo m = EngineHost.FindMethod(mb.GetType(), methodName);
					if (m == null)
						continue;
					received = true;
					object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
					EngineHost.Invoke(mb, m, args);
				}
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
