/*
 * Fills one souvenir slot on a stall. SetSpotItem stores a card, spawns its prefab under the
 * object anchor and fills in the price sign. It also sets the parent stall's counter to 3 and
 * clears the "isAppeared" animator flag on an object found by path. The price appears as three
 * coin images: SetCoins hides all three, turns them white, then shows a pattern for the price.
 * SetCoinsZenEmon is used when the current player's character is ZenEmon, and it draws greyed,
 * half-transparent coins over that pattern. RefreshPanneauPrix redraws with the plain pattern
 * only. CleanSpotItem destroys the spawned prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSouvenirEchoppeScript : MonoBehaviour {

	public GameObject souvenirObjet;
	public GameObject souvenirPanneauPrix;

	public CardClass cardAttributed;

	GameObject itemprefab;

	public void SetSpotItem (CardClass c)
    {
		cardAttributed = c;
		
		SetObjet (cardAttributed);

		// The parent must carry an EtablitEchoppeScript, or this line throws.
		transform.parent.GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy = 3;
		
		SetPanneauPrix (cardAttributed);

		GameObject.Find ("Etablis/Carte_Souvenir").GetComponent<Animator> ().SetBool ("isAppeared", false);

    }

	public void CleanSpotItem()
	{
		if (itemprefab) {
			Destroy (itemprefab);
		}
	}

	private void SetObjet (CardClass c)
	{
		// The path is relative to this object, so a previous spawn is found only when
		// souvenirObjet is its child named "Objet".
		if (transform.Find ("Objet/item")) {
			Destroy (transform.Find("Objet/item").gameObject);
		}


		itemprefab = Instantiate (c.prefab, souvenirObjet.transform.position, souvenirObjet.transform.rotation);
		// Named "item" so the next SetObjet call can find it by that path.
		itemprefab.name = "item";
		itemprefab.transform.SetParent (souvenirObjet.transform);
		// After parenting, the spawn is snapped to the anchor's local origin.
		itemprefab.transform.localPosition = Vector3.zero;

		// Turns on the anchor's box collider once an item is present.
		souvenirObjet.GetComponent<BoxCollider> ().enabled = true;
	}


	private void SetPanneauPrix (CardClass c)
	{
		souvenirPanneauPrix.transform.Find("Souvenir_Canvas/Souvenir_Name/Name_Text").GetComponent<Text> ().text = c.nom;
		// The family sprite is replaced only when the card has one; otherwise the previous card's
		// sprite stays.
		if (c.familleSprite) {
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Famille").GetComponent<Image> ().sprite = c.familleSprite;
		}

        // Requires UIManager.uim.currentPlayer to be set.
        if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
        {
            SetCoinsZenEmon(c.cout);
        }
        else
        {
            SetCoins(c.cout);
        }
	}

	/// <summary>
	/// Always uses the plain pattern, whatever the current character is.
	/// </summary>
	public void RefreshPanneauPrix(CardClass c)
	{
		SetCoins (c.cout);
	}


	private void SetCoins(int prix)
	{
		// Resetting all three to hidden and white keeps greying from an earlier ZenEmon display
		// from carrying over.
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive (false);
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = Color.white;
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive (false);
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").GetComponent<Image>().color = Color.white;
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (false);
		souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").GetComponent<Image>().color = Color.white;
		// Price 1 shows only coin2, price 2 shows coin1 and coin3, and price 3 shows all three.
		// Any other value, including 0, leaves every coin hidden.
		switch (prix) {
		case 1:
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive (false);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive (true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (false);
			break;
		case 2:
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive (true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive (false);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (true);
			break;
		case 3:
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive (true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive (true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (true);
			break;
		}
	}

	private void SetCoinsZenEmon(int prix)
	{
		// Starts from the plain pattern, then overrides it for prices 2 and 3.
		SetCoins (prix);
		switch (prix) {
		// Price 2 shows coin1 grey at half alpha and coin3 white; price 3 shows coin1 and coin2
		// grey and coin3 white. So price 3 gives three coins, two of them grey, and price 1 keeps
		// the single plain coin.
		case 2:
                souvenirPanneauPrix.transform.Find("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = new Color(Color.grey.r,Color.grey.g,Color.grey.b, 0.5f);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive (false);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (true);
			break;
		case 3:
                souvenirPanneauPrix.transform.Find("Souvenir_Canvas/Souvenir_Price/coin1").gameObject.SetActive(true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin1").GetComponent<Image>().color = new Color(Color.grey.r,Color.grey.g,Color.grey.b, 0.5f);
                souvenirPanneauPrix.transform.Find("Souvenir_Canvas/Souvenir_Price/coin2").gameObject.SetActive(true);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin2").GetComponent<Image>().color = new Color(Color.grey.r,Color.grey.g,Color.grey.b, 0.5f);
			souvenirPanneauPrix.transform.Find ("Souvenir_Canvas/Souvenir_Price/coin3").gameObject.SetActive (true);
			break;
		}
	}
}
