// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. The view RPCs are sent through.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
	// Sends an RPC from this client. It runs here at once for All, and for MasterClient when this
	// client is the master; the other devices are not in this process, so what goes to them is only
	// recorded in PhotonNetwork.sentRpcs.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!PhotonNetwork.inRoom)
		{
			Debug.LogWarning("PhotonView.RPC: RPCs can only be sent in rooms; \"" + methodName + "\" is not sent.");
			return;
		}
		PhotonNetwork.sentRpcs.Add(new PhotonNetwork.SentRpc(this, methodName, target, parameters));
		if (target == PhotonTargets.All || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient))
		{
			ExecuteRpc(methodName, parameters);
		}
	}

	// The test's side: this view receives an RPC as on the device it was sent to (for instance
	// one taken from PhotonNetwork.sentRpcs).
	public void ReceiveRpcForTest(string methodName, params object[] parameters)
	{
		ExecuteRpc(methodName, parameters);
	}

	// Calls the [PunRPC] methods of that name whose parameters fit, on the behaviours of this object.
	void ExecuteRpc(string methodName, object[] parameters)
	{
		if (parameters == null) parameters = new object[0];
		bool found = false;
		HashSet<MethodInfo> called = new HashSet<MethodInfo>();
		foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			if (behaviour.gameObject != gameObject) continue;
			for (Type type = behaviour.GetType(); type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true) || !Fits(method, parameters)) continue;
					// An override and the method it overrides are one method: called once.
					if (!called.Add(method.GetBaseDefinition())) continue;
					found = true;
					try
					{
						method.Invoke(behaviour, parameters);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
		}
		if (!found)
		{
			Debug.LogWarning("PhotonView on " + name + " has no method \"" + methodName + "\" marked with [PunRPC] that takes these parameters.");
		}
	}

	static bool Fits(MethodInfo method, object[] parameters)
	{
		ParameterInfo[] declared = method.GetParameters();
		if (declared.Length != parameters.Length) return false;
		for (int i = 0; i < declared.Length; i++)
		{
			if (parameters[i] == null)
			{
				if (declared[i].ParameterType.IsValueType) return false;
			}
			else if (!declared[i].ParameterType.IsInstanceOfType(parameters[i]))
			{
				return false;
			}
		}
		return true;
	}
}
