/*
 * Launches pooled items from this object's position, one every timeBetweenItems, each with a
 * random rotation and an impulse. Each item is tagged with the id of the player who gets its
 * credit. A burst starts either when the fired flag is set, read in Update (using the current
 * player's id, or 0 when there is none), or from ShootItems, which first moves the generator to
 * the current player's station building. onRecolte stays true while any pooled item is active,
 * because Update recomputes it each frame through CheckIfRecolte.
 */
using UnityEngine;
using System.Collections;

public class ItemsGeneratorScript : MonoBehaviour {

	public GameObject[] items;
	public int howManyItemsToPop;
	public float timeBetweenItems;

	public Vector3 force;
	public Vector3 forceAtPositionRotation;

	public float angle;
	public float angleMin;

	public bool fired;
	public bool onRecolte;

	Transform itemTransform;
	Rigidbody rBody;

    void Update()
    {
		if (fired) {
			// The flag is consumed so that one trigger fires one burst.
			fired = false;
			onRecolte = true;
            if (UIManager.uim.currentPlayer)
            {
                StartCoroutine(ShootItem(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id));
            }
            else
            {
                StartCoroutine(ShootItem(0));
            }
		}

		if (onRecolte) {
			onRecolte = CheckIfRecolte ();
		}
    }

	IEnumerator ShootItem (int id) {

		// howManyItemsToPop must not exceed items.Length, or indexing throws.
		for (int i = 0; i < howManyItemsToPop; i++) {
			items [i].SetActive (true);
			itemTransform = items [i].transform;
			itemTransform.position = transform.position;
			// Each axis gets a random angle within ±(angle + angleMin); for example, angle 20 and
			// angleMin 10 give up to ±30 degrees.
			itemTransform.rotation = Quaternion.Euler (Random.Range (-1f, 1f) * (angle + angleMin), Random.Range (-1f, 1f) * (angle + angleMin), Random.Range (-1f, 1f) * (angle + angleMin));

			rBody = itemTransform.GetComponent<Rigidbody> ();
			rBody.useGravity = true;
			// Zeroing the velocity keeps a reused item from carrying its previous motion.
			rBody.velocity = Vector3.zero;
			// The impulse follows the item's own rotated axes; the second force, applied at an
			// offset point, also adds spin.
			rBody.AddRelativeForce (force, ForceMode.Impulse);
			rBody.AddForceAtPosition (force, transform.position + forceAtPositionRotation);

			// Starts the item's countdown; the id is set in the same frame, before the countdown
			// can end.
			items [i].GetComponent<ItemPrefabScript> ().StillNotPicked ();
			items [i].GetComponent<ItemPrefabScript> ().playerIdTargeted = id;

			yield return new WaitForSeconds (timeBetweenItems);
		}
	}

    public void ShootItems(int howmany)
    {
        onRecolte = true;

        howManyItemsToPop = howmany;

        transform.position = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.transform.Find("Batiment").transform.position;

        StartCoroutine(ShootItem(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id));
    }

	public bool CheckIfRecolte ()
	{
		bool anyActive = false;
		// Scans the whole pool, not only the items launched in the last burst.
		for (int i = 0; i < items.Length; i++) {
			if (items[i].activeSelf) {
				anyActive = true;
			}
		}
		return anyActive;
	} 
}
