/*
 * Toggles a UI card between its place in the collection and a 3x zoom under the "Card_Zoom_Center"
 * object, tweening with iTween over 0.5 s. Before zooming, any cards already under that center are
 * sent back, so only one card is zoomed at a time. oldParent and myPosition record where to
 * return.
 */
using UnityEngine;

public class CardCollectionScript : MonoBehaviour
{

    public Vector3 myPosition;
    public Transform oldParent;

    [HideInInspector]
    public bool isZoomed;


    void Awake()
    {
        myPosition = gameObject.GetComponent<RectTransform>().rect.position - gameObject.GetComponent<RectTransform>().anchoredPosition;
        oldParent = gameObject.transform.parent;
        isZoomed = false;
    }

    public void SelectCollectionCard()
    {
        if (!isZoomed)
        {
            CheckCardZoomCenter();

            isZoomed = true;
            // World position is saved before reparenting. The zoom-out tween returns to this value
            // and replaces the one computed in Awake.
            myPosition = gameObject.transform.position;
            // Reparenting under the center lets CheckCardZoomCenter find this card later as a
            // child.
            transform.SetParent(GameObject.Find("Card_Zoom_Center").transform);

            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(3, 3, 3), "time", .5f));
            iTween.MoveTo(gameObject, iTween.Hash("position", GameObject.Find("Card_Zoom_Center").transform.position, "time", .5f));
        }
        else
        {
            isZoomed = false;
            transform.SetParent(oldParent);

            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .5f));
            iTween.MoveTo(gameObject, iTween.Hash("position", myPosition, "time", .5f));
        }
    }

    //Check dans la Card_Zoom_Center si une carte est déjà zoomé et revient à sa position d'origine.
    public void CheckCardZoomCenter()
    {
        foreach (Transform fils in GameObject.Find("Card_Zoom_Center").transform)
        {
            // Every child of the zoom center must carry a CardCollectionScript, because its
            // oldParent and myPosition drive the return.
            fils.GetComponent<CardCollectionScript>().isZoomed = false;
            fils.SetParent(fils.GetComponent<CardCollectionScript>().oldParent);

            iTween.ScaleTo(fils.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .5f));
            iTween.MoveTo(fils.gameObject, iTween.Hash("position", fils.GetComponent<CardCollectionScript>().myPosition, "time", .5f));
        }
    }
}
