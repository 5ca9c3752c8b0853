using System;
using System.IO;
using UnityEngine;

// Each test starts on an empty engine, with its PlayerPrefs and saves in a folder of its own.
public abstract class EngineScene : IDisposable
{
	protected EngineScene()
	{
		EngineHost.dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.dataFolder);
		EngineHost.Reset();
		ResetPlugins();
	}

	// The plug-in stand-ins keep their state across an engine reset, as a device keeps its services.
	static void ResetPlugins()
	{
		iTween.Stop();
		HedgehogTeam.EasyTouch.EasyTouch.ResetForTest();
		PhotonNetwork.ResetForTest();
		Facebook.Unity.FB.ResetForTest();
		UnityEngine.Purchasing.UnityPurchasing.ResetForTest();
	}

	// An object as the scene holds it, with a component of type T.
	protected static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent);
		}
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		ResetPlugins();
		try { Directory.Delete(EngineHost.dataFolder, true); } catch (IOException) { }
	}
}
