/*
 * Hides this object at start unless the PlayWithCrossroads preference exists and is nonzero.
 */
using UnityEngine;

public class CheckCrossroadsScript : MonoBehaviour {

    void Start()
    {
        if (!PlayerPrefs.HasKey("PlayWithCrossroads") || PlayerPrefs.GetInt("PlayWithCrossroads") == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
