// Stand-in for the EasyTouch plug-in (the touch device): the gesture a touch event carries.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public GameObject pickedObject;
		public bool isOverGui;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaPinch;
		public float actionTime;
		public float deltaTime;
		public EasyTouch.SwipeDirection swipe;
		public int touchCount;
	}
}
