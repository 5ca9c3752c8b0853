/*
 * Shows the attached Image during the tutorial. Start hides it, then shows it if tutorial mode is
 * on, and Update re-enables it each frame until SetIsCliked marks it clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class IfIsTutorialShowItScript : MonoBehaviour
{
    public bool isClicked; 

    public Image myImage;

    void Start()
    {
        isClicked = false;
        myImage = GetComponent<Image>();
        myImage.enabled = false;

        if (!myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
    }

    void Update()
    {
        if (!isClicked && !myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
    }

    public void SetIsCliked()
    {
        isClicked = true;
    }

    /// <summary>
    /// Clearing the flag lets Update show the image again while the tutorial runs.
    /// </summary>
    public void ResetIsClicked()
    {
        isClicked = false;
    }
}
