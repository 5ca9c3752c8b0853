using System;
using UnityEngine;

/// <summary>
/// A traveller, kept on an object of the traveller list: its mesh, pictures, starting coins and
/// power.
/// </summary>
public class CharacterClass : MonoBehaviour
{
	public enum CharacterName
	{
		Chuubei,
		Hiroshige,
		Kinko,
		Kita,
		Miyataka,
		Sasayakko,
		Satsuki,
		Umegae,
		Yoshiyasu,
		ZenEmon
	}

	public CharacterName nom;
	public GameObject prefab;
	public Sprite image;
	public Sprite portrait;
	public Sprite pouvoirIcon;
	public int pieces;
	public string pouvoirDescription;

	/// <summary>
	/// Runs the traveller's power; src calls it only on entering the Crossroads encounter hub.
	/// </summary>
	public void PouvoirCallMethod(PlayerClass p)
	{
		throw new NotImplementedException("The travellers' powers in the Crossroads hub come with issue 8 (Crossroads).");
	}
}
