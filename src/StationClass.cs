using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A station of the road ("Station_<id>"): its type, its slots and the travellers on it, its
/// highlight and colouring, and the cards it gives on arrival.
/// </summary>
public class StationClass : MonoBehaviour
{
	public enum Stations
	{
		Echoppe,
		Temple,
		Rencontre,
		Relais,
		Panorama,
		SourceChaude,
		Ferme
	}

	public Stations type;
	public string nom;
	public int id;
	public int emplacements;
	public bool doubleemplacement;
	public List<GameObject> occupants = new List<GameObject>();

	public bool isSelected;
	public bool annexeCrossroadsChosen;
	public GameObject helpbox;
	public GameObject touchParticlesEffect;
	public Sprite iconMap;

	public bool needToPaint;
	public bool needToSetColor;
	public bool isPopped;

	void Update()
	{
		// PlateauManager marks the stations of the day one after another; each is coloured on the
		// frame after it is marked.
		if (needToPaint)
		{
			needToPaint = false;
			ColorStation();
		}
	}

	/// <summary>
	/// The selection highlight: a halo on the station, which PlateauManager.SetOutlineColorBatiment
	/// removes once the move is made.
	/// </summary>
	public void SelectStation()
	{
		if (!transform.Find("halo"))
		{
			GameObject halo = Instantiate(CameraNewControlsScript.ccs.haloPrefab, transform.position, transform.rotation);
			halo.name = "halo";
			halo.transform.SetParent(transform);
		}
	}

	public void DeselectStation()
	{
		Transform halo = transform.Find("halo");
		if (halo)
		{
			Destroy(halo.gameObject);
		}
	}

	public void ColorStation()
	{
		SetAlphaBatiment(1);
		isPopped = true;
	}

	public void UnColorStation()
	{
		SetAlphaBatiment(0);
	}

	public IEnumerator ToSetColor(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (needToSetColor)
		{
			needToSetColor = false;
			UnColorStation();
		}
	}

	// The buildings carry their day colour in the vertex alpha: 1 coloured, 0 white.
	void SetAlphaBatiment(int value)
	{
		foreach (MeshFilter mf in transform.Find("Batiment").GetComponentsInChildren<MeshFilter>())
		{
			Mesh mesh = mf.mesh;
			Color[] colors = mesh.colors;
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = new Color(colors[i].r, colors[i].g, colors[i].b, value);
			}
			mesh.colors = colors;
		}
	}

	public void LaunchStartAudio()
	{
		GetComponent<AudioSource>().Play();
	}

	public void StopAudioStation()
	{
		GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// The station's effect for the arriving traveller, and the cards it draws: three souvenirs on
	/// the shop's stalls, the encounter card (its gain applied at once), the meals of the inn
	/// (drawn by the first to arrive: one more than the players; the others get the same meals back
	/// from GameManager.savedRepas, so the list is empty for them; Chuubei also meets someone), the
	/// hot spring's card, and the farm's three coins thrown by the scene's ItemsGenerator.
	/// </summary>
	public List<CardClass> ExecuterActionStation(GameObject player)
	{
		List<CardClass> cards = new List<CardClass>();
		switch (type)
		{
			case Stations.Echoppe:
				for (int i = 0; i < 3 && GameManager.gm.souvenirs.Count > 0; i++)
				{
					cards.Add(Piocher(GameManager.gm.souvenirs));
				}
				GameManager.gm.selectedCards.AddRange(cards);
				break;

			case Stations.Rencontre:
				cards.Add(Piocher(GameManager.gm.rencontres));
				PlayerManager.pmscript.AppliquerRencontre(player.GetComponent<PlayerClass>(), cards[0]);
				break;

			case Stations.Relais:
				if (GameManager.gm.savedRepas.Count == 0)
				{
					for (int i = 0; i < PlayerManager.pmscript.howManyPlayers + 1 && GameManager.gm.repas.Count > 0; i++)
					{
						cards.Add(Piocher(GameManager.gm.repas));
					}
					GameManager.gm.savedRepas.AddRange(cards);
				}
				// Chuubei meets someone at every inn.
				if (player.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Chuubei)
				{
					CardClass rencontre = Piocher(GameManager.gm.rencontres);
					PlayerManager.pmscript.AppliquerRencontre(player.GetComponent<PlayerClass>(), rencontre);
					UIManager.uim.SetChuubeiPanel(rencontre);
				}
				break;

			case Stations.SourceChaude:
				cards.Add(Piocher(GameManager.gm.sourceschaudes));
				PlayerManager.pmscript.AddCardToCollection(player.GetComponent<PlayerClass>(), cards[0]);
				break;

			case Stations.Ferme:
				GameObject.Find("ItemsGenerator").GetComponent<ItemsGeneratorScript>().ShootItems(3);
				break;
		}
		return cards;
	}

	// The top card of a pile leaves it.
	CardClass Piocher(List<CardClass> pioche)
	{
		CardClass c = pioche[0];
		pioche.RemoveAt(0);
		return c;
	}
}
