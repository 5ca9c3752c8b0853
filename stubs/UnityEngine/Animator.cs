// Stand-in for Unity: Animator, the animation state machine. No states run; it keeps the parameters it was given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// The bool parameters by name, as SetBool left them.
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		// Every trigger set, in order (no state machine consumes them here).
		public readonly List<string> triggers = new List<string>();

		public bool GetBool(string name)
		{
			bool value;
			// An unknown parameter reads false, as in Unity.
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}
	}
}
