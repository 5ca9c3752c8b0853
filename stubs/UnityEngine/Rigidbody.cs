// Stand-in for Unity: Rigidbody. There is no physics world: nothing moves the body; it keeps its settings and
// records the forces it was given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		// A force given to the body: the force, the position it was applied at (world space) if any, whether it
		// was in the body's own space, and the mode.
		public struct AddedForce
		{
			public Vector3 force;
			public Vector3? position;
			public bool relative;
			public ForceMode mode;
		}

		// Every force added, in order.
		public readonly List<AddedForce> addedForces = new List<AddedForce>();

		bool bodyUseGravity = true;
		Vector3 bodyVelocity;

		public bool useGravity
		{
			get { return bodyUseGravity; }
			set { bodyUseGravity = value; }
		}

		public Vector3 velocity
		{
			get { return bodyVelocity; }
			set { bodyVelocity = value; }
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			addedForces.Add(new AddedForce { force = force, relative = true, mode = mode });
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			addedForces.Add(new AddedForce { force = force, position = position, mode = ForceMode.Force });
		}
	}
}
