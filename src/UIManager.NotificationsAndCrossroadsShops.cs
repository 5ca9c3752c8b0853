/*
 * Drives the board game's pop-up UI: closing the relais and encounter scenes, help boxes, the
 * player-name prompt, the settings menu, short notifications, point animations, tutorial guides
 * and three shops. Cards are read from and written back to GameManager.gm lists, and players are
 * read from PlayerManager.pmscript. Notifications share a pool of three slots; a slot's
 * NotificationScript.isShowed flag marks it busy until its hide coroutine frees it. The
 * calligraphy, legendary and amulet shops each follow the same call order: Init clears the
 * selected name, Select stores a name and shows or hides the buy button, and Buy uses that stored
 * name to move the card into the current player's collection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// Works as a two-click confirmation. The first click only opens QuitRelais_Panel. A click
	/// while that panel is active closes it and runs the exit steps below.
	/// </summary>
	public void QuitRelais(GameObject bouton){
		if (sceneRelais.transform.Find("CanvasSceneRelais/QuitRelais_Panel").gameObject.activeSelf == true){
			sceneRelais.transform.Find("CanvasSceneRelais/QuitRelais_Panel").gameObject.SetActive(false);
			if (saveRepasToggle){
				saveRepasToggle = null;
			}
			// Copies the saved cards' ids into an array so they can be sent as an RPC argument.
			// For example, saved cards with ids 4, 9 and 12 give {4, 9, 12}.
			int[] savedRepasIDs = new int[GameManager.gm.savedRepas.Count];
			for (int i = 0; i < GameManager.gm.savedRepas.Count; i++){
				savedRepasIDs[i] = GameManager.gm.savedRepas[i].id;
			}
			// An empty list sends nothing, so other clients keep their state.
			if (GameManager.gm.onlineGame && savedRepasIDs.Length > 0){
				GameManager.gm.photonView.RPC("UpdateRepasCards", PhotonTargets.Others, savedRepasIDs);
			}
			// Only the last-arrived player sends the saved cards back under the draw pile and
			// clears the list for every client. For any other player the list is kept as it is.
			if (currentPlayer.GetComponent<PlayerClass>().isLastArrived){
				foreach (CardClass repas in GameManager.gm.savedRepas){
					GameManager.gm.RemettreCarteEnDessousDeLaPioche(repas, GameManager.gm.repas);
				}
				GameManager.gm.savedRepas.Clear();
				// Clear keeps the list's capacity, and TrimExcess then releases it.
				GameManager.gm.savedRepas.TrimExcess();
				if (GameManager.gm.onlineGame){
					GameManager.gm.photonView.RPC("ResetSavedRepasCards", PhotonTargets.Others);	
				}
			}
			// The camera leaves the relais in both modes. The turn only ends here in an online
			// game, through the timer reset, the closed action panel and the end-of-turn RPC.
			StartCoroutine(CameraNewControlsScript.ccs.HideRelais());
			if (GameManager.gm.onlineGame){
				TimerScript.tm.ResetTurnTimer();
				CloseActionPanel();
				GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.Others);
			}
		} else {
			sceneRelais.transform.Find("CanvasSceneRelais/QuitRelais_Panel").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Has no confirmation step and sends no end-of-turn RPC. Online, it only resets the turn
	/// timer.
	/// </summary>
	public void QuitRencontre(GameObject bouton){
		StartCoroutine(CameraNewControlsScript.ccs.HideRencontre());
		if (GameManager.gm.onlineGame){
			TimerScript.tm.ResetTurnTimer();
		}
	}

	/// <summary>
	/// Flips the animator's isShow bool, so each call opens a closed box or closes an open one.
	/// </summary>
	public void ShowHelpBox(GameObject box){
		Animator boxAnimator = box.GetComponent<Animator>();
		if (boxAnimator.GetBool("isShow") == false){
			boxAnimator.SetBool("isShow", true);
		} else {
			if (boxAnimator.GetBool("isShow") == true){
				boxAnimator.SetBool("isShow", false);
			}
		}
	}


	/// <summary>
	/// Uses the text's enabled state to choose a side, then swaps it with the power sprite. If the
	/// two start in opposite states, exactly one stays visible.
	/// </summary>
	public void ShowPowerText(GameObject bloc){
		Text powerDescription = bloc.transform.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>();
		if (powerDescription.enabled == false){
			bloc.transform.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = false;
			bloc.transform.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = true;
		} else {
			bloc.transform.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
			bloc.transform.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	public void ShowAskNamePanel(){
		askName_Panel.SetActive(true);
	}
	
	public void CloseAskNamePanel(){
		askName_Panel.SetActive(false);
	}

	/// <summary>
	/// Labels the prompt with the player number and rebinds the validation button.
	/// RemoveAllListeners must come first; without it, one click would also fire the listeners left
	/// by earlier ids. The lambda captures this call's id.
	/// </summary>
	public void SetAskNamePanel(int id){
		askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Text").GetComponent<Text>().text = "Player #" + id;
		UnityEngine.Events.UnityAction listener = () => { SavePseudoPlayer(id); };
		askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Button_ValidName/Button_Validation").GetComponent<Button>().onClick.RemoveAllListeners();
		askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Button_ValidName/Button_Validation").GetComponent<Button>().onClick.AddListener(listener);
	}
	
	/// <summary>
	/// Does nothing online. Offline, empty input is ignored and the panel stays open.
	/// </summary>
	public void SavePseudoPlayer(int id){
		if (!GameManager.gm.onlineGame){
			if (askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Titre_Text/InputField").GetComponent<InputField>().text != string.Empty){
				// The text is read from the field itself, not its display, and the field is then
				// emptied for the next player.
				PlayerManager.pmscript.pseudosplayers[id] = askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Titre_Text/InputField").GetComponent<InputField>().text;
				askName_Panel.transform.Find("Bulle_Panel/Fond_Image/Titre_Text/InputField").GetComponent<InputField>().text = string.Empty;
				CloseAskNamePanel();
			}
		}
	}

	/// <summary>
	/// Maps the stored language code to a dropdown index, so the order 0 to 11 must match the
	/// dropdown's option order. A missing key or an unlisted code leaves the dropdown's value
	/// unchanged.
	/// </summary>
	public void ShowSettingsMenuPanel(){
		menu_Panel.SetActive(true);
		if (PlayerPrefs.GetString("Language") == "en"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 0;
		} else if (PlayerPrefs.GetString("Language") == "fr"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 1;
		} else if (PlayerPrefs.GetString("Language") == "de"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 2;
		} else if (PlayerPrefs.GetString("Language") == "es-ES"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 3;
		} else if (PlayerPrefs.GetString("Language") == "it"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 4;
		} else if (PlayerPrefs.GetString("Language") == "pt-BR"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 5;
		} else if (PlayerPrefs.GetString("Language") == "en-US"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 6;
		} else if (PlayerPrefs.GetString("Language") == "fr-CA"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 7;
		} else if (PlayerPrefs.GetString("Language") == "ru-RU"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 8;
		} else if (PlayerPrefs.GetString("Language") == "uk-UA"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 9;
		} else if (PlayerPrefs.GetString("Language") == "ja-JP"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 10;
		} else if (PlayerPrefs.GetString("Language") == "zh-CN"){
			menu_Panel.transform.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value = 11;
		}
		
		// GetInt returns 0 for a missing key, so the On icon shows until a mute has been saved as
		// 1.
		if (PlayerPrefs.GetInt("isFxMuted") == 1){
			menu_Panel.transform.Find("FXSound/FXOn").gameObject.SetActive(false);
			menu_Panel.transform.Find("FXSound/FXOff").gameObject.SetActive(true);
		} else {
			menu_Panel.transform.Find("FXSound/FXOn").gameObject.SetActive(true);
			menu_Panel.transform.Find("FXSound/FXOff").gameObject.SetActive(false);
		}
		
		if (PlayerPrefs.GetInt("isMusicMuted") == 1){
			menu_Panel.transform.Find("MusicSound/MusicOn").gameObject.SetActive(false);
			menu_Panel.transform.Find("MusicSound/MusicOff").gameObject.SetActive(true);
		} else {
			menu_Panel.transform.Find("MusicSound/MusicOn").gameObject.SetActive(true);
			menu_Panel.transform.Find("MusicSound/MusicOff").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Takes the first free slot among Notification1 to Notification3. Setting i to 4 stops the
	/// search after one slot is used. If all three are busy, the notification is dropped. Nothing
	/// is shown once the game is over.
	/// </summary>
	public void CreateCardNotification(PlayerClass pclass, CardClass cardclass){
		if (!GameManager.gm.isGameOver){
			for (int i = 1; i < 4; i++){

				GameObject notif = GameObject.Find("Notifications_Panel/Notification"+i);
				
				if (!notif.GetComponent<NotificationScript>().isShowed){
					notif.transform.Find("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;
					// Slots are reused, so the panorama badge from an earlier card is cleared
					// before this card is checked.
					notif.transform.Find("MoreInfos/Panorama_Image").gameObject.SetActive(false);
					// The collection icon is preferred, and the full card sprite is the fallback.
					// Only the icon path can turn the panorama badge back on.
					if (cardclass.iconCollection){
						notif.transform.Find("Carte").GetComponent<Image>().sprite = cardclass.iconCollection;
						if (cardclass.categorie == CardClass.Categories.Panorama){
							notif.transform.Find("MoreInfos/Panorama_Image").gameObject.SetActive(true);
						}
					} else {
						notif.transform.Find("Carte").GetComponent<Image>().sprite = cardclass.sprite;
					}
					notif.transform.Find("Image").GetComponent<Image>().color = pclass.couleur;
					ShowNotification(notif);
					i = 4;
				}
			}
			
		}
	}

	/// <summary>
	/// Uses the same first-free-slot search as card notifications, but shows the player's coin
	/// sprite instead of a card.
	/// </summary>
	public void CreateCoinNotification(PlayerClass pclass, int num){
		if (!GameManager.gm.isGameOver){
			for (int i = 1; i < 4; i++){

				GameObject notif = GameObject.Find("Notifications_Panel/Notification"+i);
				if (!notif.GetComponent<NotificationScript>().isShowed){
					// Coin notifications never show the panorama badge. It is cleared on the free
					// slot they take, not on a card notification still shown.
					notif.transform.Find("MoreInfos/Panorama_Image").gameObject.SetActive(false);
					notif.transform.Find("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;
					notif.transform.Find("Carte").GetComponent<Image>().sprite = pclass.coinSprite;
					notif.transform.Find("Image").GetComponent<Image>().color = pclass.couleur;
					ShowNotification(notif);
					i = 4;
				}
			}
		}
	}

	/// <summary>
	/// Same slot search again, showing the player's temple sprite.
	/// </summary>
	public void CreateTempleNotification(PlayerClass pclass, int num){
		if (!GameManager.gm.isGameOver){
			for (int i = 1; i < 4; i++){

				GameObject notif = GameObject.Find("Notifications_Panel/Notification"+i);
				if (!notif.GetComponent<NotificationScript>().isShowed){
					// Temple notifications never show the panorama badge. It is cleared on the free
					// slot they take, not on a card notification still shown.
					notif.transform.Find("MoreInfos/Panorama_Image").gameObject.SetActive(false);
					notif.transform.Find("Portrait").GetComponent<Image>().sprite = pclass.personnage.portrait;
					notif.transform.Find("Carte").GetComponent<Image>().sprite = pclass.templeSprite;
					notif.transform.Find("Image").GetComponent<Image>().color = pclass.couleur;
					ShowNotification(notif);
					i = 4;
				}
			}
		}
	}

	/// <summary>
	/// Marks the slot busy before the animation starts, so a notification created in the same frame
	/// picks another slot. The auto-hide is scheduled at once.
	/// </summary>
	private void ShowNotification(GameObject notif){
		notif.GetComponent<NotificationScript>().isShowed = true;
		notif.GetComponent<Animator>().SetBool("showNotif", true);
		StartCoroutine(HideNotification(notif));
	}
	
	/// <summary>
	/// On this timeline, a notification shown at t=0 is hidden at t=3 and its slot is freed at t=4.
	/// The showNotif check skips the hide step when CloseNotification already hid it.
	/// </summary>
	public IEnumerator HideNotification(GameObject notif){
		yield return new WaitForSeconds(3f);
		if (notif.GetComponent<Animator>().GetBool("showNotif")){
			notif.GetComponent<Animator>().SetBool("showNotif", false);
			yield return new WaitForSeconds(1f);
			notif.GetComponent<NotificationScript>().isShowed = false;
		}
	}
	
	public void CloseNotification(GameObject notif){
		StartCoroutine(HideInstantNotification(notif));
	}
	
	/// <summary>
	/// Frees the slot one second after the hide, the same delay the timed path leaves for the
	/// closing animation.
	/// </summary>
	public IEnumerator HideInstantNotification(GameObject notif){
		notif.GetComponent<Animator>().SetBool("showNotif", false);
		yield return new WaitForSeconds(1f);
		notif.GetComponent<NotificationScript>().isShowed = false;
	}

	/// <summary>
	/// Triggers WinCheck on History_PV_win0 up to howmany-1, 0.3 s apart. A missing panel or child
	/// is skipped, but its delay still runs. For howmany 2, win0 fires at 0, win1 at 0.3, and the
	/// coroutine ends at 0.6.
	/// </summary>
	public IEnumerator ShowNotificationVictoryPoint(int howmany){
		if(howmany > 0){
			for (int i = 0; i < howmany; i++ ){
				if (portraitJoueur_Panel && portraitJoueur_Panel.transform.Find("Portrait/Notif_Panel/History_PV_win" + i)){
					portraitJoueur_Panel.transform.Find("Portrait/Notif_Panel/History_PV_win" + i).GetComponent<Animator>().SetTrigger("WinCheck");
				}
				yield return new WaitForSeconds(.3f);
			}
		}
	}
	
	/// <summary>
	/// Acts only for 1 to 3 coins and waits 0.3 s before the first trigger. For howmany 2,
	/// coins_win0 fires at 0.3 and coins_win1 at 0.6.
	/// </summary>
	public IEnumerator ShowNotificationCoinPoint(int howmany){
		if(howmany > 0 && howmany <= 3){
			yield return new WaitForSeconds(.3f);
			for (int i = 0; i < howmany; i++ ){
				portraitJoueur_Panel.transform.Find("Portrait/Notif_Panel/History_coins_win" + i).GetComponent<Animator>().SetTrigger("WinCheck");
				yield return new WaitForSeconds(.3f);
			}
		}
	}
	
	public void ShowHowManyPlayerInTheGame(){
		// Runs only on the server while the waiting panel exists. The count adds 1 for the host
		// itself, so two connected clients with a maximum of 4 read 3/4.
		if (Network.peerType == NetworkPeerType.Server && GameObject.Find("AttenteJoueurs_Panel")) {
			GameObject.Find("AttenteJoueurs_Panel/NombreDeJoueurs_Text").GetComponent<Text>().text = "Nombre de joueurs connectés: " + (Network.connections.Length + 1) +"/" + Network.maxConnections + "max.";
		}
	}
	
	public void ServerStartGameOffline(){
		
	}
	
	/// <summary>
	/// Runs in tutorial mode only. GameObject.Find returns only active objects, so the validation
	/// panels are hidden only if they are currently shown. The guide then switches to the ZenEmon
	/// side, and the left coin mask is enabled.
	/// </summary>
	public void ShowHelpSelectionPersoZenEmon(){
		if (PlayerPrefs.GetInt("isTutorial") == 1){
			if (GameObject.Find("ValidateCharacterChoiceDroite_Panel")){
				GameObject.Find("ValidateCharacterChoiceDroite_Panel").SetActive(false);
			}
			if (GameObject.Find("ValidateCharacterChoiceGauche_Panel")){
				GameObject.Find("ValidateCharacterChoiceGauche_Panel").SetActive(false);
			}
			guideTravelersChoice_Panel.SetActive(false);
			guideTravelerZenEmonChoice_Panel.SetActive(true);	
			guideSpriteZenEmon.SetActive(true);
			guideSpriteSasayakko.SetActive(false);
			sceneChoixPersonnage.transform.Find("ChoixGauche/FondChoix/Coins_L/WorldCanvasCoin/Coin_Text/Coin_Mask").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Mirrors the ZenEmon version for the Sasayakko side, enabling the right coin mask.
	/// </summary>
	public void ShowHelpSelectionPersoSasayakko(){
		if (PlayerPrefs.GetInt("isTutorial") == 1){
			if (GameObject.Find("ValidateCharacterChoiceDroite_Panel")){
				GameObject.Find("ValidateCharacterChoiceDroite_Panel").SetActive(false);
			}
			if (GameObject.Find("ValidateCharacterChoiceGauche_Panel")){
				GameObject.Find("ValidateCharacterChoiceGauche_Panel").SetActive(false);
			}
			guideTravelersChoice_Panel.SetActive(false);
			guideTravelerSasayakkoChoice_Panel.SetActive(true);
			guideSpriteZenEmon.SetActive(false);
			guideSpriteSasayakko.SetActive(true);
			sceneChoixPersonnage.transform.Find("ChoixDroite/FondChoix/Coins_R/WorldCanvasCoin/Coin_Text/Coin_Mask").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Child panels are named by player number and parsed with Int32.Parse, which throws if a name
	/// is not an integer. Active panels numbered above howManyPlayers are hidden; with 3 players,
	/// panel 4 is hidden. The rest get the portrait of the player whose id matches the name.
	/// </summary>
	public void InitMealsPanel(){
		foreach (Transform panelPlayerMatch in repasResumePanel.transform.Find("Panel/Background_Wood")){
			if (panelPlayerMatch.gameObject.activeSelf){
				if (Int32.Parse(panelPlayerMatch.name) > (PlayerManager.pmscript.howManyPlayers)){
					panelPlayerMatch.gameObject.SetActive(false);
				} else {
					foreach (GameObject javi in PlayerManager.pmscript.players){
						if (Int32.Parse(panelPlayerMatch.name) == javi.GetComponent<PlayerClass>().id){
							panelPlayerMatch.Find("Background/Cadre/Portrait").GetComponent<UnityEngine.UI.Image>().sprite = javi.GetComponent<PlayerClass>().personnage.portrait;
							// i counts only Relais cards, so slots fill in collection order
							// without gaps. A collection of [Relais, Temple, Relais] fills Repas1
							// and Repas2.
							int i = 1;
							foreach(CardClass repas in javi.GetComponent<PlayerClass>().collection){
								if (repas.categorie == CardClass.Categories.Relais){
									panelPlayerMatch.Find("Repas" + i).GetComponent<UnityEngine.UI.Image>().sprite = repas.iconCollection;
									panelPlayerMatch.Find("Repas" + i).GetComponent<UnityEngine.UI.Image>().color = Color.white;
									i++;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the selection and the description, then shows an owner marker and portrait on the
	/// button named after each owned calligraphy. This method only turns markers on and never turns
	/// them off.
	/// </summary>
	public void InitCalligraphyPanel(){
		selectedCalligraphy = "";
		sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = "";
		sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = "Select a calligraphy.";
		
		foreach(GameObject player in PlayerManager.pmscript.players){
			foreach(CardClass card in player.GetComponent<PlayerClass>().collection){
				if (card.callygraphy != CardClass.Callygraphy.None){
					sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/" + card.callygraphy.ToString() + " - Button/Owner_Fond").gameObject.SetActive(true);
					sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/" + card.callygraphy.ToString() + " - Button/Owner_Fond/Owner_Portrait").GetComponent<Image>().sprite=player.GetComponent<PlayerClass>().personnage.portrait;
				}
			}	
		}
	}

	/// <summary>
	/// Reads the description from allcards by matching the enum name; if several cards match, the
	/// last one wins. The buy button depends only on whether the calligraphy is still in
	/// GameManager.gm.calligraphies.
	/// </summary>
	public void SelectCalligraphy(string calligraphyName){
		selectedCalligraphy = calligraphyName;
		foreach (CardClass card in GameManager.gm.allcards){
			if (card.callygraphy.ToString() == calligraphyName){
				sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = selectedCalligraphy;
				sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = card.description;
			}
		}
		
		if (!CheckIfCalligraphyAvailable(calligraphyName)){
			buyCalligraphyButton.SetActive(false);
		} else {
			buyCalligraphyButton.SetActive(true);
		}
	}

	/// <summary>
	/// A linear search by enum name, true on the first match.
	/// </summary>
	public bool CheckIfCalligraphyAvailable(string selectedCalligraphy){
		foreach (CardClass card in GameManager.gm.calligraphies){
			if (card.callygraphy.ToString() == selectedCalligraphy){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Buys the first card in calligraphies whose name matches the stored selection, charging a
	/// flat one coin. The card is removed after the loop, because removing it inside foreach would
	/// make the enumerator throw InvalidOperationException.
	/// </summary>
	public void BuyCalligraphy(){
		bool isFound = false;
		CardClass cardToRemove = null;
		foreach (CardClass card in GameManager.gm.calligraphies){
			if (!isFound && card.callygraphy.ToString() == selectedCalligraphy){
				isFound = true;
				cardToRemove = card;
				PlayerManager.pmscript.AddCoins(currentPlayer.GetComponent<PlayerClass>(), -1);
				PlayerManager.pmscript.AddCardToCollection(currentPlayer.GetComponent<PlayerClass>(), card);
				if(currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated){
					DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), card);
				}
			}
		}
		// When nothing matches, it only logs, and the scene stays open.
		if (!isFound){
			Debug.Log("Cette calligraphie n'est plus dispnoble.");
		} else {
			GameManager.gm.calligraphies.Remove(cardToRemove);
			StartCoroutine(CameraNewControlsScript.ccs.HideCalligraphy());
		}
	}

	/// <summary>
	/// Same setup as the calligraphy panel, but buttons are found by the card's nom, and only
	/// legendary cards mark owners.
	/// </summary>
	public void InitLegendaryShopPanel(){
		selectedLegendaryItem = "";
		sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = "";
		sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = "Select a legendary souvenir.";
		
		foreach(GameObject player in PlayerManager.pmscript.players){
			foreach(CardClass card in player.GetComponent<PlayerClass>().collection){
				if (card.isLegendary){
					sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/" + card.nom.ToString() + " - Button/Owner_Fond").gameObject.SetActive(true);
					sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/" + card.nom.ToString() + " - Button/Owner_Fond/Owner_Portrait").GetComponent<Image>().sprite=player.GetComponent<PlayerClass>().personnage.portrait;
				}
			}	
		}
	}

	/// <summary>
	/// Takes the cost from the matching card in allcards, hides Cost1 to Cost3, then shows the one
	/// for that cost. A cout of 2 shows Cost2, and a cost of 0 shows none.
	/// </summary>
	public void SelectLegendaryItem(string itemName){
		selectedLegendaryItem = itemName;

		int cost = 0;
		foreach (CardClass card in GameManager.gm.allcards){
			if (card.nom.ToString() == itemName){
				sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = selectedLegendaryItem;
				sceneLegendaryShop.transform.Find("CanvasSceneLegendaryShop/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = card.description;
				cost = card.cout;
			}
		}
		
		if (!CheckIfLegendaryItemAvailable(itemName)){
			buyLegendaryItemButton.SetActive(false);
		} else {
			buyLegendaryItemButton.SetActive(true);
			buyLegendaryItemButton.transform.Find("Cost1").gameObject.SetActive(false);
			buyLegendaryItemButton.transform.Find("Cost2").gameObject.SetActive(false);
			buyLegendaryItemButton.transform.Find("Cost3").gameObject.SetActive(false);
			if (cost != 0){
				buyLegendaryItemButton.transform.Find("Cost" + cost).gameObject.SetActive(true);
			}
		}
	}

	public bool CheckIfLegendaryItemAvailable(string selectedItem){
		foreach (CardClass card in GameManager.gm.souvenirslegendaires){
			if (card.nom.ToString() == selectedItem){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks piece against cout before buying and deducts the full cout. Too few coins leaves
	/// isFound false. It then falls through to the not-found branch, which logs and leaves the shop
	/// open.
	/// </summary>
	public void BuyLegendaryItem(){
		bool isFound = false;
		CardClass cardToRemove = null;
		foreach (CardClass card in GameManager.gm.souvenirslegendaires){
			if (!isFound && card.nom.ToString() == selectedLegendaryItem){
				if (currentPlayer.GetComponent<PlayerClass>().piece >= card.cout){
					isFound = true;
					cardToRemove = card;
					PlayerManager.pmscript.AddCoins(currentPlayer.GetComponent<PlayerClass>(), -cardToRemove.cout);
					PlayerManager.pmscript.AddCardToCollection(currentPlayer.GetComponent<PlayerClass>(), card);
					if(currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated){
						DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), card);
					}
				} else {
					Debug.Log("Le joueur n'a pas assez de pièces pour acheter cet objet légendaire.");
				}
			}
		}
		if (!isFound){
			Debug.Log("Cette calligraphie n'est plus dispnoble.");
		} else {
			GameManager.gm.souvenirslegendaires.Remove(cardToRemove);
			StartCoroutine(CameraNewControlsScript.ccs.HideLegendaryShop());
		}
	}

	/// <summary>
	/// Marks only Temple cards that carry an amulet. Unlike the other shops, it sets only the owner
	/// background and no portrait.
	/// </summary>
	public void InitAmuletsPanel(){
		selectedAmulets = "";
		sceneAmulet.transform.Find("CanvasSceneAmulets/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = "";
		sceneAmulet.transform.Find("CanvasSceneAmulets/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = "Select an amulet.";

		foreach(GameObject player in PlayerManager.pmscript.players){
			foreach(CardClass card in player.GetComponent<PlayerClass>().collection){
				if (card.categorie == CardClass.Categories.Temple){
					if (card.amulet != CardClass.Amulet.None){
						sceneAmulet.transform.Find("CanvasSceneAmulets/Panneau_Image/" + card.nom.ToString() + " - Button/Owner_Fond").gameObject.SetActive(true);
					}
				}
			}	
		}
	}

	public void SelectAmuletItem(string itemName){
		selectedAmulets = itemName;
		foreach (CardClass card in GameManager.gm.allcards){
			if (card.nom.ToString() == itemName){
				sceneAmulet.transform.Find("CanvasSceneAmulets/Panneau_Image/Description_Fond/Description_Title").GetComponent<Text>().text = selectedAmulets;
				sceneAmulet.transform.Find("CanvasSceneAmulets/Panneau_Image/Description_Fond/Description_Text").GetComponent<Text>().text = card.description;
			}
		}
		
		if (!CheckIfAmuletItemAvailable(itemName)){
			buyAmuletButton.SetActive(false);
		} else {
			buyAmuletButton.SetActive(true);
		}
	}

	public bool CheckIfAmuletItemAvailable(string selectedItem){
		foreach (CardClass card in GameManager.gm.amulets){
			if (card.nom.ToString() == selectedItem){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Follows the same purchase steps as the legendary shop. It also increments the player's
	/// nbAmulets and shows the amulet button.
	/// </summary>
	public void BuyAmuletItem(){
		bool isFound = false;
		CardClass cardToRemove = null;
		foreach (CardClass card in GameManager.gm.amulets){
			if (!isFound && card.nom.ToString() == selectedAmulets){
				if (currentPlayer.GetComponent<PlayerClass>().piece >= card.cout){
					isFound = true;
					cardToRemove = card;
					PlayerManager.pmscript.AddCoins(currentPlayer.GetComponent<PlayerClass>(), -cardToRemove.cout);
					PlayerManager.pmscript.AddCardToCollection(currentPlayer.GetComponent<PlayerClass>(), card);
					if(currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated){
						DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), card);
					}
					currentPlayer.GetComponent<PlayerClass>().nbAmulets ++;
					amuletPlayerButton.SetActive(true);
				} else {
					Debug.Log("Le joueur n'a pas assez de pièces pour acheter cette amulette.");
				}
			}
		}
		if (!isFound){
			Debug.Log("Cette amulette n'est plus disponible.");
		} else {
			GameManager.gm.amulets.Remove(cardToRemove);
			StartCoroutine(CameraNewControlsScript.ccs.HideAmulets());	
		}
	}
	
	/// <summary>
	/// Always returns null in an online game. Offline with any AI player, the loop keeps
	/// overwriting its choice, so the last human, non-neutral player in list order wins: [human A,
	/// AI, human B] gives B. Without AI it is currentPlayer, unless that player is missing or
	/// neutral.
	/// </summary>
	public PlayerClass WhoIsActivePlayer(){
		PlayerClass playerActif = null;
		
		if (!GameManager.gm.onlineGame){
			if (PlayerManager.pmscript.howManyIAPlayers > 0){
				foreach (GameObject javi in PlayerManager.pmscript.players){
					if (!javi.GetComponent<PlayerClass>().isIA && !javi.GetComponent<PlayerClass>().isNeutre){
						playerActif = javi.GetComponent<PlayerClass>();
					}
				}
			} else {
				if (currentPlayer && !currentPlayer.GetComponent<PlayerClass>().isNeutre){
					playerActif = currentPlayer.GetComponent<PlayerClass>();
				}
			}
		}
		
		return playerActif;
	}

}
