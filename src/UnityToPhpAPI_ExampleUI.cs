/*
 * Starts GetData on the shared UnityToPhpAPI using the Text's contents.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityToPhpAPI_ExampleUI : MonoBehaviour {

    public void UI_GetData(Text url)
    {
        StartCoroutine(UnityToPhpAPI.utp.GetData(url.text));
    }
}
