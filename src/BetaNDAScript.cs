/*
 * Shows a loading panel and loads the "menu" scene asynchronously, updating a percentage label and
 * a bar's width each frame until the load finishes. The displayed value is the load progress plus
 * ten points. For example, a progress of 0.5 shows "60%" and scales the bar to 0.6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BetaNDAScript : MonoBehaviour
{
    public AsyncOperation async;

    public GameObject loadingPanel;
    public GameObject loadingBar;
    public RectTransform loadingbarImage;

    public void LaunchGame()
    {
        // Starting the coroutine by name passes "menu" as its sceneName argument.
        StartCoroutine("StartAnotherScene", "menu");
    }

    public IEnumerator StartAnotherScene(string sceneName)
    {
        loadingPanel.SetActive(true);
        async = SceneManager.LoadSceneAsync(sceneName);

        while (async.isDone == false)
        {
            // Yielding a bool only waits one frame before the progress is read again.
            yield return async.isDone;

            if (async.progress >= 0.9f && async.allowSceneActivation == false)
            {
                async.allowSceneActivation = true;
            }

            else
            {
                // The label is looked up by object name on every frame it updates.
                GameObject.Find("LoadingText").GetComponent<Text>().text = (Mathf.Ceil(async.progress * 100 + 10)) + "%";
                loadingBar.transform.localScale = new Vector3(async.progress + 0.1f, 1, 1);
            }
        }
    }

}
