// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. The component that
// delivers the server's answers on the next frame, as the plug-in's own handler object does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
	static PhotonHandler instance;
	static readonly List<Action> pending = new List<Action>();

	internal static void Enqueue(Action answer)
	{
		pending.Add(answer);
		if (instance == null)
		{
			instance = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
		}
	}

	internal static void ClearPending()
	{
		pending.Clear();
	}

	void Update()
	{
		// Answers queued while these run wait for the next frame.
		Action[] answers = pending.ToArray();
		pending.Clear();
		foreach (Action answer in answers)
		{
			answer();
		}
	}
}
