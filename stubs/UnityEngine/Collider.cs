// Stand-in for Unity: Collider and its kinds. There is no physics world; colliders keep their settings.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool colliderEnabled = true;

		public bool enabled
		{
			get { return colliderEnabled; }
			set { colliderEnabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
		Vector3 sphereCenter;

		// Centre in the object's local space.
		public Vector3 center
		{
			get { return sphereCenter; }
			set { sphereCenter = value; }
		}
	}

	public class MeshCollider : Collider
	{
	}
}
