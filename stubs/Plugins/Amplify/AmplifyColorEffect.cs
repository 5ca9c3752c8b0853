// Stand-in for Amplify Color (a camera colour-grading effect): a component to switch on and off.
using UnityEngine;

namespace AmplifyColor
{
	public class AmplifyColorEffect : MonoBehaviour
	{
	}
}
