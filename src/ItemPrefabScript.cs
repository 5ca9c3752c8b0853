/*
 * A pooled collectible that the generator launches. StillNotPicked restarts a countdown, and when
 * it ends, or when PickIt is called directly, the item is flagged as picked and its gravity is
 * turned off. The next Update then credits the targeted player with a coin or a non-collection
 * point and deactivates the object. The Default type credits nothing.
 */
using UnityEngine;
using System.Collections;

public class ItemPrefabScript : MonoBehaviour {

    public enum ItemType
    {
        Default,
        Coin,
        Furoshiki
    }

	public float timeBeforeNotPicked;
    public ItemType iType;

	public int playerIdTargeted;

	bool isPicked;

	Transform startPosition;
	Vector3 positionDestination;

	Rigidbody rigidB;

	void Awake(){
		startPosition = transform;
		rigidB = GetComponent<Rigidbody> ();
	}

	void Update(){
        if (isPicked)
        {
            // Cleared before EndOfPick so one pick credits the player only once.
            isPicked = false;
            EndOfPick();
        }
	}

	public void PickIt(){
        // Cancels a pending timeout so an explicit pick is not repeated when it expires.
        StopCoroutine("TimeBeforeNotPicked");
		isPicked = true;
		rigidB.useGravity = false;
	}

    private void AddItemToCollection()
    {
		switch (iType) {
		case ItemType.Coin:
            // Looks up the player whose id the generator stored when it launched this item.
            PlayerManager.pmscript.AddCoins(PlayerManager.pmscript.FindPlayerWithId(playerIdTargeted).GetComponent<PlayerClass>(), 1);
			break;
		case ItemType.Furoshiki:
                PlayerManager.pmscript.AddNonCollectionPoints(PlayerManager.pmscript.FindPlayerWithId(playerIdTargeted).GetComponent<PlayerClass>(), 1);
			break;
        }
    }

	public void SetEnabled(bool result){
		gameObject.SetActive (result);
	}

	public void EndOfPick(){
		AddItemToCollection ();
		SetEnabled (false);
		transform.position = startPosition.position;
	}

	public void StillNotPicked(){
		// Stopping first makes the countdown restart from its full length instead of running
		// twice.
		StopCoroutine ("TimeBeforeNotPicked");
		StartCoroutine ("TimeBeforeNotPicked");
	}

	private IEnumerator TimeBeforeNotPicked(){
		yield return new WaitForSeconds (timeBeforeNotPicked);
		PickIt ();
	}

}
