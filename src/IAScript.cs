using System;
using UnityEngine;

/// <summary>
/// The computer player on a player object.
/// </summary>
public class IAScript : MonoBehaviour
{
	public enum Voyageur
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

	public enum IAProfil
	{
	}

	public enum IAEconomie
	{
	}

	public Voyageur voyageur;
	public IAProfil primaryProfil;
	public IAProfil secondaryProfil;
	public IAEconomie economyProfil;
	public int indiceCollectionAccessoire;
	public int indiceCollectionComplete;
	public int indiceCollectionCulture;
	public int indiceCollectionNourriture;
	public int indiceCollectionVetement;

	/// <summary>
	/// Called while the travellers are dealt to the computer players, with the object name of the
	/// traveller this player gets.
	/// </summary>
	public void DeterminerProfils(string characterObjectName)
	{
		voyageur = (Voyageur)Enum.Parse(typeof(Voyageur), characterObjectName.Replace(" ", ""));
	}

	/// <summary>
	/// The computer player's turn: it chooses a station and moves there.
	/// </summary>
	public void SeDeplacer()
	{
		throw new NotImplementedException("The computer players' moves come with issue 6 (AI travellers play).");
	}
}
