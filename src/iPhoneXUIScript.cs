using UnityEngine;
using UnityEngine.SceneManagement;

public class iPhoneXUIScript : MonoBehaviour
{
    //variables publics

    //facteur multiplicatif du scale local
    public float scaleFactor;

    //gère le déplacement 
    public bool offsetPosition;

    //position x du déplacement
    public float offsetXvalue;

    //position y du déplacement
    public float offsetYvalue;

    //variables privés
    private Vector3 saveOldScale;
    private Vector2 saveOldAnchor;

	
    public void Awake () {

        //save le scale local de l'objet de base
        saveOldScale = gameObject.GetComponent<RectTransform>().localScale;
        // The originals are saved once, so the scale and offset are always applied to them and
        // never compound.
        saveOldAnchor = gameObject.GetComponent<RectTransform>().anchoredPosition;
    }

    void Start()
    {
        // Applied once at start; later resolution changes are not picked up.
        RefreshInterfaceWithResolution();
    }

    // Update is called once per frame
    public void Update () {

    }

    //permet le changement de scale local en fonction de la résolution de l'écran
    private void RefreshInterfaceWithResolution()
    {
        // Strictly wider than 16:9: a 2436x1125 screen (about 2.17) is adjusted, while exactly
        // 16:9 keeps the original layout, unlike the camera script's inclusive bound.
        if ((float)Screen.width / Screen.height > 1.77777777f)
        {
            //scale local change de valeur par rapport à facteur modifiable
            gameObject.GetComponent<RectTransform>().localScale = saveOldScale * scaleFactor;

            // When offsetPosition is off, only the scale changes and the anchored position stays
            // as authored.
            if (offsetPosition)
            {
                //position de l'objet change par rapport au facteur de déplacement modifiable
                gameObject.GetComponent<RectTransform>().anchoredPosition = saveOldAnchor + new Vector2(offsetXvalue, offsetYvalue);
            }
        }else
        {
            //reprend valeurs du scale local
            gameObject.GetComponent<RectTransform>().localScale = saveOldScale;

            if(offsetPosition)
            {
                //reprend valeur du save anchorPosition
                gameObject.GetComponent<RectTransform>().anchoredPosition = saveOldAnchor;
            }
        }
    }
}
