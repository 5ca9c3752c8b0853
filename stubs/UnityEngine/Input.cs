// Stand-in for Unity: Input, a device with no touches, no mouse movement and no gyroscope.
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

		internal static void ResetState()
		{
			s_Gyro.m_Enabled = false;
		}
	}

	// The device has no gyroscope: it stays disabled and reads no gravity.
	public class Gyroscope
	{
		internal bool m_Enabled;

		internal Gyroscope()
		{
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { }
		}

		public Vector3 gravity
		{
			get { return Vector3.zero; }
		}
	}
}
