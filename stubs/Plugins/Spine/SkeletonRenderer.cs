// Stand-in for the Spine runtime (2D skeleton animation): only its namespace is imported by the game, so one component.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonRenderer : MonoBehaviour
	{
	}
}
