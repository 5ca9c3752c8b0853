// Stand-in for Amplify Motion (a camera motion-blur effect): a component to switch on and off.
using UnityEngine;

namespace AmplifyMotion
{
	public class AmplifyMotionEffect : MonoBehaviour
	{
	}
}
