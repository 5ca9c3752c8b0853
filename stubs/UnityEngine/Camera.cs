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
			Vector3 direction = transform.rotation * new Vector3(x, y, 1f);
			Ray ray = new Ray();
			ray.origin = transform.position + direction * nearClipPlane;
			ray.direction = direction;
			return ray;
		}
	}
}
