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
	/// Runs the traveller's power; the game calls it only for Umegae, on entering the Crossroads
	/// encounter hub, once a turn: at every encounter she also gains one coin and one point.
	/// </summary>
	public void PouvoirCallMethod(PlayerClass p)
	{
		switch (nom)
		{
			case CharacterName.Umegae:
				PlayerManager.pmscript.AddCoins(p, 1);
				PlayerManager.pmscript.AddNonCollectionPoints(p, 1);
				break;
		}
	}
}
