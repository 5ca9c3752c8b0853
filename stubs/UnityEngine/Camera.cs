// Stand-in for Unity: Camera. Nothing renders; it keeps its settings and does the plain perspective projection.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Unity's defaults for a new camera.
		float cameraFieldOfView = 60f;
		float cameraOrthographicSize = 5f;
		DepthTextureMode cameraDepthTextureMode = DepthTextureMode.None;
		const float nearClipPlane = 0.3f;

		// The first enabled camera on an active object tagged "MainCamera", or null.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		// Vertical field of view in degrees.
		public float fieldOfView
		{
			get { return cameraFieldOfView; }
			set { cameraFieldOfView = value; }
		}

		public float orthographicSize
		{
			get { return cameraOrthographicSize; }
			set { cameraOrthographicSize = value; }
		}

		public DepthTextureMode depthTextureMode
		{
			get { return cameraDepthTextureMode; }
			set { cameraDepthTextureMode = value; }
		}

		// The ray from the near plane through the screen point (pixels, origin bottom-left), in world space.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tanHalf = (float)Math.Tan(cameraFieldOfView * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			float x = (2f * position.x / Screen.width - 1f) * tanHalf * aspect;
			float y = (2f * position.y / Screen.height - 1f) * tanHalf;
			Vector3 direction = Rotate(transform.rotation, new Vector3(x, y, 1f));
			Ray ray = new Ray();
			ray.origin = transform.position + direction * nearClipPlane;
			ray.direction = direction;
			return ray;
		}

		// v rotated by q.
		static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}
	}
}
