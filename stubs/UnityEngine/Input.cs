// Stand-in for Unity: Input, a device with no touches, no mouse movement and, unless the host gives it one, no
// gyroscope.
namespace UnityEngine
{
	public static class Input
	{
		static readonly Gyroscope s_Gyro = new Gyroscope();

		public static Gyroscope gyro
		{
			get { return s_Gyro; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		// The host's side: the device has a gyroscope, and the gravity it reads as the device is held.
		public static void SetGyroscope(Vector3 gravity)
		{
			s_Gyro.m_Present = true;
			s_Gyro.m_Gravity = gravity;
		}

		internal static void ResetState()
		{
			s_Gyro.m_Enabled = false;
			s_Gyro.m_Present = false;
			s_Gyro.m_Gravity = Vector3.zero;
		}
	}

	// Without a gyroscope it stays disabled and reads no gravity; with one, it reads the gravity once enabled.
	public class Gyroscope
	{
		internal bool m_Enabled;
		internal bool m_Present;
		internal Vector3 m_Gravity;

		internal Gyroscope()
		{
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value && m_Present; }
		}

		public Vector3 gravity
		{
			get { return m_Enabled ? m_Gravity : Vector3.zero; }
		}
	}
}
