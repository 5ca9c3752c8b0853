using UnityEngine;

/// <summary>
/// The panorama views: rice field (3 parts), mountain (4), sea (5) and the cherry tree. A view
/// shows as many of its parts (its children) as the level asked. A visit with rewards gives the
/// current player the next part of the panorama, worth its number in points; the first traveller
/// to complete a panorama gets 3 more. The cherry tree gives a cherry-tree card.
/// </summary>
public class PanoramaViewScript : MonoBehaviour
{
	public GameObject panoramaRiziere;
	public GameObject panoramaMontagne;
	public GameObject panoramaMer;
	public GameObject panoramaCerisier;

	public string panoramaShowed;
	public int niveauShowed;

	/// <summary>
	/// panorama is "Riziere", "Montagne", "Mer", or the station's name ("Panorama Mer" …), or
	/// "Cerisier". The level the player reaches is the player's own level plus one; the level
	/// passed is not relied on (the arrival passes the level to reach, the Health amulet's replay
	/// the current one).
	/// </summary>
	public void LaunchAnimation(string panorama, int level)
	{
		string nom = NomPanorama(panorama);
		PlayerClass player = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
		if (nom == "Cerisier")
		{
			if (!player.isNeutre && GameManager.gm.cerisier.Count > 0)
			{
				CardClass carteCerisier = GameManager.gm.cerisier[0];
				GameManager.gm.cerisier.RemoveAt(0);
				PlayerManager.pmscript.AddCardToCollection(player, carteCerisier);
			}
			ShowPanorama(nom, 1);
			return;
		}
		int niveau = PlayerManager.NiveauDuPanorama(player, nom);
		if (!player.isNeutre)
		{
			niveau = PlayerManager.pmscript.AjouterPartiePanorama(player, nom);
		}
		ShowPanorama(nom, niveau);
	}

	public void LaunchAnimationWithoutRewards(string panorama, int level)
	{
		ShowPanorama(NomPanorama(panorama), level);
	}

	void ShowPanorama(string nom, int niveau)
	{
		panoramaShowed = nom;
		niveauShowed = niveau;
		panoramaRiziere.SetActive(nom == "Riziere");
		panoramaMontagne.SetActive(nom == "Montagne");
		panoramaMer.SetActive(nom == "Mer");
		panoramaCerisier.SetActive(nom == "Cerisier");
		GameObject vue = VuePanorama(nom);
		if (vue)
		{
			for (int i = 0; i < vue.transform.childCount; i++)
			{
				vue.transform.GetChild(i).gameObject.SetActive(i < niveau);
			}
		}
		if (CameraNewControlsScript.ccs && CameraNewControlsScript.ccs.cameraPanoramas)
		{
			CameraPanoramaScript cameraPanorama = CameraNewControlsScript.ccs.cameraPanoramas.GetComponent<CameraPanoramaScript>();
			if (cameraPanorama)
			{
				cameraPanorama.panoramaShowed = nom;
				cameraPanorama.SetCameraLimit();
			}
		}
	}

	static string NomPanorama(string panorama)
	{
		if (panorama.StartsWith("Panorama "))
		{
			return panorama.Substring("Panorama ".Length);
		}
		return panorama;
	}

	GameObject VuePanorama(string nom)
	{
		switch (nom)
		{
		case "Riziere":
			return panoramaRiziere;
		case "Montagne":
			return panoramaMontagne;
		case "Mer":
			return panoramaMer;
		case "Cerisier":
			return panoramaCerisier;
		}
		return null;
	}
}
