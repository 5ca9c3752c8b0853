using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

static class MyExtensions
{
	//Modified Fisher-Yates Shuffle
	public static void Shuffle<T> (this IList<T> list)
	{
		// Picks from i to the end inclusive of i, so each element may stay put; an empty or
		// single-item list is left unchanged.
		for (int i = 0; i < list.Count; i++) {
			T temp = list [i];
			int Newpos = Random.Range (i, list.Count);
			list [i] = list [Newpos];
			list [Newpos] = temp;
		}
	}

	public static void ShakeIt (this GameObject g,Vector3 force, float time)
	{
		// The shake lasts time seconds, whatever the frame rate.
		iTween.ShakePosition(g, force, time);
	}
}
