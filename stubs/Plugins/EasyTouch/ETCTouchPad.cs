// Stand-in for EasyTouch Controls (the on-screen touch-pad): the pad component, switched on and off.
using UnityEngine;

public class ETCTouchPad : MonoBehaviour
{
	public bool activated = true;
}
