/*
 * Shows the splash for 2.5 seconds, then loads the menu scene asynchronously in Single mode, which
 * replaces the current scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour {
	AsyncOperation async;

	void Start ()
	{
		StartCoroutine (LaunchLoading ());
	}

	IEnumerator LaunchLoading()
	{
		yield return new WaitForSeconds (2.5f);
		ShowLoading ();
	}

	void ShowLoading()
	{
		StartCoroutine(StartAnotherScene ("menu"));
	}

	public IEnumerator StartAnotherScene ( string sceneName )
	{
		async = SceneManager.LoadSceneAsync(sceneName,LoadSceneMode.Single);

		while (!async.isDone)
		{
            yield return null;

			// When loading reaches 0.9 with activation held back, activation is allowed so the
			// load can finish.
			if (async.progress >= 0.9f && !async.allowSceneActivation)
			{
				async.allowSceneActivation = true;
			}
		}
	}
}
