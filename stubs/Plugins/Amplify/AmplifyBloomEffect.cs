// Stand-in for Amplify Bloom (a camera bloom effect): a component to switch on and off.
using UnityEngine;

namespace AmplifyBloom
{
	public class AmplifyBloomEffect : MonoBehaviour
	{
	}
}
