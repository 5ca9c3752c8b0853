/*
 * Data-only component pairing a position with its linked card.
 */
using UnityEngine;

public class PositionRepasScript : MonoBehaviour {

	public int position;
	public CardClass cardLinked;
}
