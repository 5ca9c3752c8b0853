/*
 * Holds one traveller's state, which PlayerManager writes as the traveller moves, buys and scores,
 * and which IAScript and the rankings read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A traveller on the board ("Player1" to "Player5"): who plays it, where it stands, and what it
/// holds and has scored.
/// </summary>
public class PlayerClass : MonoBehaviour
{
	public int id;
	public int online_id;
	public CharacterClass personnage;
	public Color couleur;
	public int piece;
	public int ordre;
	/// <summary>
	/// Set on arrival at an inn and counted down from howManyPlayers, so with four players the
	/// first to arrive gets 4; WhoIsFirst moves the lowest first.
	/// </summary>
	public int ordreRelais;
	public int offrandeTemple;
	public int pointDeVictoire;
	/// <summary>
	/// Panorama, temple and achievement points, which CalculerPointsDeVictoire adds to the
	/// collection's points.
	/// </summary>
	public int pointDeVictoireNonCollection;

	public int niveauPanoramaRiziere;
	public int niveauPanoramaMontagne;
	public int niveauPanoramaMer;

	public int idStationOccupied;
	public int idPreviousStationOccupied;
	public GameObject stationActuelle;
	public Transform targetFromMove;
	public GameObject targetToMove;
	/// <summary>
	/// True from a successful DeplacerJoueurSurStation until the pawn's walk ends; IAScript waits
	/// on it.
	/// </summary>
	public bool isMoving;
	public bool isLastArrived;

	public bool isIA;
	public bool isNeutre;
	public bool isFirst;

	public List<CardClass> collection = new List<CardClass>();

	public int howmanyRencontres;
	public int howmanySouvenirs;
	public int howmanySourcesChaudes;
	public int howmanyCoinRepas;

	/// <summary>
	/// Recounted from the souvenirs on each CalculerPointsDeVictoire.
	/// </summary>
	public int ind_accessoire;
	public int ind_culture;
	public int ind_nourriture;
	public int ind_vetement;

	public int nbAmulets;
	public bool isDevotionAmuletActivated;
	public bool isFortuneAmuletActivated;
	public bool isFriendshipAmuletActivated;
	public bool isHealthAmuletActivated;
	public bool isHospitalityAmuletActivated;
	public bool isVitalityAmuletActivated;

	public bool abilityUsedThisTurn;

	public Sprite coinSprite;
	public Sprite templeSprite;
}
