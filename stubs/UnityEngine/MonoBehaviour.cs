// Stand-in for Unity: MonoBehaviour, the base of scripts (message methods and coroutines run by EngineHost).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine, null);
		}

		// Starts the IEnumerator method of that name (public or private, here or in a base class).
		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.StartCoroutineByName(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return EngineHost.StartCoroutineByName(this, methodName, value, true);
		}

		// Stops the coroutines of this behaviour started by that method name.
		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, c => c.m_MethodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineHost.StopCoroutines(this, c => c.m_Routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineHost.StopCoroutines(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this, c => true);
		}
	}
}
