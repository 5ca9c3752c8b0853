// Stand-in for the EasyTouch plug-in (the touch device): the static gesture events the scripts subscribe to, raised by the host or a test.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class EasyTouch
	{
		public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight }

		public delegate void GestureHandler(Gesture gesture);

		public static event GestureHandler On_TouchStart;
		public static event GestureHandler On_SimpleTap;
		public static event GestureHandler On_DoubleTap;
		public static event GestureHandler On_Pinch;
		public static event GestureHandler On_PinchIn;
		public static event GestureHandler On_PinchOut;
		public static event GestureHandler On_PinchEnd;
		public static event GestureHandler On_DragStart;
		public static event GestureHandler On_Drag;
		public static event GestureHandler On_DragEnd;

		// Fingers on the screen: none unless the host or a test says so.
		static int touchCount;

		public static int GetTouchCount()
		{
			return touchCount;
		}

		// The host's side: how many fingers are down.
		public static void SetTouchCount(int count)
		{
			touchCount = count;
		}

		// The host's side: the device recognised a gesture; the subscribers of that event receive it.
		public static void Fire_TouchStart(Gesture gesture) { if (On_TouchStart != null) On_TouchStart(gesture); }
		public static void Fire_SimpleTap(Gesture gesture) { if (On_SimpleTap != null) On_SimpleTap(gesture); }
		public static void Fire_DoubleTap(Gesture gesture) { if (On_DoubleTap != null) On_DoubleTap(gesture); }
		public static void Fire_Pinch(Gesture gesture) { if (On_Pinch != null) On_Pinch(gesture); }
		public static void Fire_PinchIn(Gesture gesture) { if (On_PinchIn != null) On_PinchIn(gesture); }
		public static void Fire_PinchOut(Gesture gesture) { if (On_PinchOut != null) On_PinchOut(gesture); }
		public static void Fire_PinchEnd(Gesture gesture) { if (On_PinchEnd != null) On_PinchEnd(gesture); }
		public static void Fire_DragStart(Gesture gesture) { if (On_DragStart != null) On_DragStart(gesture); }
		public static void Fire_Drag(Gesture gesture) { if (On_Drag != null) On_Drag(gesture); }
		public static void Fire_DragEnd(Gesture gesture) { if (On_DragEnd != null) On_DragEnd(gesture); }

		// Between tests: no fingers down and no subscribers left from objects that EngineHost.Reset
		// destroyed without calling their OnDisable/OnDestroy.
		public static void ResetForTest()
		{
			touchCount = 0;
			On_TouchStart = null;
			On_SimpleTap = null;
			On_DoubleTap = null;
			On_Pinch = null;
			On_PinchIn = null;
			On_PinchOut = null;
			On_PinchEnd = null;
			On_DragStart = null;
			On_Drag = null;
			On_DragEnd = null;
		}
	}
}
