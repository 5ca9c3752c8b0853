// Stand-in for Unity: UnityEngine.SceneManagement (records the scene asked for; loads no content).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		string m_Name;

		internal Scene(string name)
		{
			m_Name = name;
		}

		public string name
		{
			get { return m_Name ?? ""; }
		}
	}

	public static class SceneManager
	{
		static string s_ActiveScene = "";
		static readonly List<KeyValuePair<string, AsyncOperation>> s_Loads = new List<KeyValuePair<string, AsyncOperation>>();

		public static Scene GetActiveScene()
		{
			return new Scene(s_ActiveScene);
		}

		public static void LoadScene(string sceneName)
		{
			s_ActiveScene = sceneName;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		// Progress goes 0.3, 0.6, 0.9 over three frames and halts at 0.9 while allowSceneActivation
		// is false; the next frame with activation allowed completes it and the scene becomes active.
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			s_Loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		internal static bool isLoading
		{
			get { return s_Loads.Count > 0; }
		}

		internal static void StepLoads()
		{
			foreach (KeyValuePair<string, AsyncOperation> load in s_Loads.ToArray())
			{
				AsyncOperation op = load.Value;
				if (op.m_Progress < 0.9f)
				{
					op.m_Progress = op.m_Progress < 0.6f - 0.01f ? op.m_Progress + 0.3f : 0.9f;
				}
				else if (op.m_AllowSceneActivation)
				{
					op.m_Progress = 1f;
					op.m_IsDone = true;
					s_ActiveScene = load.Key;
					s_Loads.Remove(load);
				}
			}
		}

		internal static void ResetScenes()
		{
			s_ActiveScene = "";
			s_Loads.Clear();
		}
	}
}
