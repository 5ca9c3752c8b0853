using System;
using UnityEngine;

/// <summary>
/// A card of the game (souvenir, encounter, hot spring, meal, panorama part, achievement, and the
/// Crossroads cards), kept on an object of the card decks.
/// </summary>
public class CardClass : MonoBehaviour
{
	public enum Categories
	{
		Echoppe,
		Rencontre,
		SourceChaude,
		Relais,
		Panorama,
		Temple,
		Accomplissement
	}

	public enum Familles
	{
		None,
		Accessoire,
		Culture,
		Nourriture,
		Vetement
	}

	public enum Rencontres
	{
		None,
		Annaibito,
		Shokunin,
		Samurai,
		Kuge,
		Miko
	}

	public enum Panoramas
	{
		None,
		Mer,
		Montagne,
		Riziere
	}

	public enum Callygraphy
	{
		None,
		Harmony,
		Patience,
		Respect,
		Wisdom
	}

	public enum Amulet
	{
		None,
		Devotion,
		Fortune,
		Friendship,
		Health,
		Hospitality,
		Vitality
	}

	public int id;
	public Categories categorie;
	public int cout;
	public string nom;
	public string description;
	public Sprite sprite;
	public Sprite iconCollection;
	public Sprite familleSprite;
	public Sprite rencontreGain;
	public GameObject prefab;
	public GameObject prefabRepasMenuRelais;
	public CardClass shokuninItem;
	public Familles famille;
	public Rencontres rencontreNom;
	public Panoramas panorama;
	public Callygraphy callygraphy;
	public Amulet amulet;
	public bool isLegendary;
	public bool isPurchasedThisTurn;

	/// <summary>
	/// The shop purchase: the player pays the card and adds it to the collection, where it scores by
	/// set. The shop's powers (ZenEmon, Sasayakko) adjust the coins around this call.
	/// </summary>
	public void AcheterSouvenir(PlayerClass p, CardClass c)
	{
		p.piece -= c.cout;
		PlayerManager.pmscript.AddCardToCollection(p, c);
	}

	// Points of a hot spring (2 or 3), or of a card scored by its own value.
	public int pointDeVictoire;
}
