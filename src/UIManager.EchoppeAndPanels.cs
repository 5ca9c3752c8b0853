/*
 * Runs the souvenir shop's three item slots (SceneEchoppe/Etablit/Souvenir1 to Souvenir3) and
 * several panels of the UIManager partial class. Each shop item takes two clicks. The first
 * selects it, resets the other slots through SetOtherItemsAnimators and previews a bonus-points
 * value. The second calls AcheterEchoppeItem, which applies character-specific pricing, removes
 * the card from GameManager.gm.selectedCards and, on some paths, syncs coins online. QuitEchoppe
 * then puts every card still in selectedCards under the souvenir pile, so only unbought offers go
 * back, while the Sasayakko helpers share EtablitEchoppeScript's shoppingList and
 * howManySouvenirToBuy with the purchase code; the remaining methods close or reset panels and
 * place player medallions on the map by turn order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using SmartLocalization;

public partial class UIManager : MonoBehaviour {

    //lorsque le joueur clique sur un item de l'échoppe, le panneau du prix apparait en dessous de l'objet et l'objet s'anime. 2e clic : adieu souvenir et le joueur ACHETE
    public void SelectEchoppeItem(GameObject item)
	{
        // The Objet sibling's "isSelected" animator bool is the only thing that tells a first
        // click from a second one. The method therefore alternates between preview and purchase
        // for the same item, and a failed purchase clears the bool again.
        Animator objImageAnim = item.transform.parent.Find("Objet").GetComponent<Animator>();
        if (!objImageAnim.GetBool("isSelected"))
        {
            item.transform.parent.Find("Panneauprix").GetComponent<BoxCollider>().enabled = true;
            GameManager.gm.audioManager.transform.Find("Sfx/ButtonGeneric").GetComponent<AudioSource>().Play();
            SetOtherItemsAnimators(item);
            // Whenever the merchant line changes here, both the displayed text and the key stored
            // on ChangeTextDynamicScript are set together. The paired lines further down follow
            // the same pattern.
            sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandAreYouSure");
            sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.MarchandAreYouSure";

            objImageAnim.SetBool("isSelected", true);
            objImageAnim.SetBool("isDisapeared", false);
            item.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(true);

            //panneau "trinity" du prix d'un souvenir
            List<List<CardClass>> bonusSets = new List<List<CardClass>>();
            // Asks PlayerManager for set i with i running from 1 to 9, which is nine queries. Any
            // set that already holds a card with the same familleSprite as the clicked item is
            // left out, so only sets this souvenir could join are scored.
            for (int i = 1; i < 10; i++)
            {
                List<CardClass> liste = new List<CardClass>();
                liste = PlayerManager.pmscript.FindASouvenirSet(currentPlayer.GetComponent<PlayerClass>(), i);
                bool isContains = false;
                foreach (CardClass c in liste)
                {
                    if (c.familleSprite == item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed.familleSprite)
                    {
                        isContains = true;
                    }
                }

                //on ajoute si la liste n'a pas déjà la famille de ce souvenir dedans sinon devotionSouvenir Amulet aura un résultat faux
                if (isContains == false)
                {
                    bonusSets.Add(liste);
                }
            }

            //je prends le plus grand total de pv selon le nombre de cartes par liste chez ce joueur
            int bestPoints = 0;
            // Scores each remaining set by its size: 3 cards give 7, 2 give 5, 1 gives 3, 0 gives
            // 1, and any other size gives 0. Only the maximum is kept. Example: sets of sizes 2
            // and 0 score 5 and 1, so the panel shows "+5". If every set was excluded, bonusSets
            // is empty and "+0" is shown.
            for(int i = 0; i < bonusSets.Count; i++)
            {
                int setPoints = 0;
                switch(bonusSets[i].Count)
                {
                    case 3:
                        setPoints = 7;
                        break;
                    case 2:
                        setPoints = 5;
                        break;
                    case 1:
                        setPoints = 3;
                        break;
                    case 0:
                        setPoints = 1;
                        break;
                }
                if (setPoints > bestPoints)
                {
                    bestPoints = setPoints;
                }

            }
            item.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name/cartouche_PV_img/PV_Text").GetComponent<Text>().text = "+" + bestPoints;
        }
        else
        {
            // The coin sound plays on every second click, before the purchase result is known.
            GameManager.gm.audioManager.transform.Find("Sfx/CoinSound").GetComponent<AudioSource>().Play();
            //le joueur ACHETE!
            if (AcheterEchoppeItem(item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed))
            {
                //desactiver les colliders pour que le joueur ne clique plus sur l'objet
                objImageAnim.GetComponent<BoxCollider>().enabled = false;
                item.GetComponent<BoxCollider>().enabled = false;

                //anim de l'objet qui fadeout
                item.transform.parent.Find("Panneauprix").gameObject.SetActive(false);
                item.transform.parent.Find("Objet/item").GetComponent<Animator>().SetBool("isShow", true);
                objImageAnim.SetBool("isDisapeared", true);
                // Shows the bought card's icon on Etablis/Carte_Souvenir;
                // AddEchoppeItemToCollection later hides it again.
                item.transform.parent.parent.Find("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", true);
                item.transform.parent.parent.Find("Etablis/Carte_Souvenir").GetComponent<SpriteRenderer>().sprite = item.transform.parent.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed.iconCollection;
                CalculFamilyCollectionWhenEchoppe();
                sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandThanks");
                sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.MarchandThanks";

                objImageAnim.SetBool("isSelected", false);

                //KARMIN
                if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
                {
                    // ZenEmon's purchase rule in AcheterEchoppeItem changes with
                    // howManySouvenirToBuy. After each ZenEmon purchase, all three slots therefore
                    // re-run RefreshPanneauPrix with their own card.
                    for (int i = 0; i < 3; i++)
                    {
                        CardClass carte = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1)).GetComponent<ItemSouvenirEchoppeScript>().cardAttributed;
                        GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1)).GetComponent<ItemSouvenirEchoppeScript>().RefreshPanneauPrix(carte);
                    }
                }

                // This tutorial step fires once. It needs the tutorial to be active, the shop
                // tutorial not yet done and no souvenir bought yet; setting firstSouvenirBought
                // blocks any repeat.
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoShopDone && !CameraNewControlsScript.ccs.firstSouvenirBought)
                {
                    CameraNewControlsScript.ccs.firstSouvenirBought = true;
                    guideFirstInn_Panel.transform.Find("DialogueBox_InsideShop").gameObject.SetActive(false);
                    guideFirstInn_Panel.transform.Find("DialogueBox_BoughtItem").gameObject.SetActive(true);
                    guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");
                }

            }
            else
            {
                // On failure the merchant apologises and isSelected is cleared, so the next click
                // on this item counts as a first click and re-runs the preview.
                sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MarchandSorry");
                sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.MarchandSorry";
                objImageAnim.SetBool("isSelected", false);
            }
        }

    }

    public void AddEchoppeItemToCollection()
    {
        GameObject.Find("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", false);
        GameObject.Find("Etablis/Carte_Souvenir/DesintegrationSound").GetComponent<AudioSource>().Play();
    }

    //lors du départ du shop d'un joueur, les items de l'échoppe sont remis à leur état de base
    public void SetItemsAnimators()
    {
        GameObject itemPanel;
        Animator itemAnimator;
        // Fully resets all three slots: animators go back to idle and every Panneauprix is
        // reactivated, including ones hidden by a purchase. The merchant text is set on each pass
        // but ends up the same.
        for (int i = 0; i < 3; i++)
        {
            itemPanel = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1) + "/Objet");
            itemAnimator = itemPanel.GetComponent<Animator>();
            itemAnimator.SetBool("isSelected", false);
            itemAnimator.SetBool("isDisapeared", false);
            itemPanel.transform.parent.Find("Panneauprix").gameObject.SetActive(true);
            itemPanel.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
            sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Game.MarchandDialogue");
            sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.Game.MarchandDialogue";
        }
    }

    //lors du départ du shop d'un joueur, les items de l'échoppe sont remis à leur état de base
    public void SetItemsAnimatorsEtablit()
    {
        GameObject itemPanel;
        Animator itemAnimator;
        // Unlike SetItemsAnimators, this leaves price panels hidden by a purchase hidden. Panels
        // that are still visible get their BoxCollider turned off and their name hidden.
        for (int i = 0; i < 3; i++)
        {
            itemPanel = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1) + "/Objet");
            itemAnimator = itemPanel.GetComponent<Animator>();
            itemAnimator.SetBool("isSelected", false);
            itemAnimator.SetBool("isDisapeared", false);
            if (itemPanel.transform.parent.Find("Panneauprix").gameObject.activeSelf)
            {
                itemPanel.transform.parent.Find("Panneauprix").gameObject.SetActive(true);
                itemPanel.transform.parent.Find("Panneauprix").GetComponent<BoxCollider>().enabled = false;
                itemPanel.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
            }
            sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Game.MarchandDialogue");
        }
    }

    //la fonction qui permet que les autres items ne soient pas actifs quand le joueur a ce souvenir selectionn?
    public void SetOtherItemsAnimators(GameObject currentitem)
    {
        GameObject itemPanel;
        Animator itemAnimator;
        // Each slot's Objet node is compared by reference with currentitem, and that slot is
        // skipped only on a match. The activeSelf check means a panel hidden by a purchase stays
        // hidden.
        for (int i = 0; i < 3; i++)
        {
            itemPanel = GameObject.Find("SceneEchoppe/Etablit/Souvenir" + (i + 1) + "/Objet");
            if (itemPanel != currentitem)
            {
                itemAnimator = itemPanel.GetComponent<Animator>();
                itemAnimator.SetBool("isSelected", false);
                itemAnimator.SetBool("isDisapeared", false);
                if (itemPanel.transform.parent.Find("Panneauprix").gameObject.activeSelf)
                {
                    itemPanel.transform.parent.Find("Panneauprix").gameObject.SetActive(true);
                    itemPanel.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name").gameObject.SetActive(false);
                }
            }
        }
    }

    //gestion de l'achat dans l'echoppe donc update du gameplay du joueur, check de la liste des souvenirs cliqués en fonction des pièces du joueur, d'éventuels pouvoirs de personnage
    public bool AcheterEchoppeItem(CardClass c)
    {
        // saveEchoppeToggle is emptied on every purchase attempt. After a success it holds just
        // the card bought; after a failure it stays empty.
        saveEchoppeToggle.Clear();
        saveEchoppeToggle.TrimExcess();

        // There are three pricing paths: Sasayakko, ZenEmon and everyone else. Every success
        // removes c from selectedCards, so QuitEchoppe won't return it to the pile, and decrements
        // howManySouvenirToBuy. In both character branches, a value of 3 selects a separate rule.
        if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Sasayakko)
        {
            if (GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3)
            {
                // At howManySouvenirToBuy 3, Sasayakko is checked like any other player, but the
                // card is also recorded in shoppingList, the basket that the refund rule later
                // prices.
                if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
                {
                    saveEchoppeToggle.Add(c);
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    if (currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated)
                    {
                        DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), c);
                    }
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    return true;
                }
                else return false;
            }
            else //remboursement du prix de l'objet le moins cher
            {
                // This is the refund rule. soldePlayer adds the basket's current net price back to
                // the coins; the net price is the sum minus the cheapest card when there is more
                // than one. prixDuPanier is the net price with c included. Example: with 5 coins
                // and basket [4], soldePlayer = 5 + 4 = 9. The basket [4, 3] nets 7 − 3 = 4, and 9
                // ≥ 4, so the purchase goes ahead.
                int soldePlayer = currentPlayer.GetComponent<PlayerClass>().piece + SoldePieceSasayakkoPouvoir();
                int prixDuPanier = CalculerCoutPanierSasayakkoPouvoir(c);
                if (soldePlayer >= prixDuPanier)
                {
                    saveEchoppeToggle.Add(c);
                    currentPlayer.GetComponent<PlayerClass>().piece = soldePlayer + c.cout;
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    if (currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated)
                    {
                        DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), c);
                    }
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    // Final coins are soldePlayer minus the new basket's net price, now that c is
                    // in shoppingList. In the example, 9 − 4 = 5: the balance is unchanged because
                    // the cheaper of the two cards is refunded.
                    currentPlayer.GetComponent<PlayerClass>().piece = soldePlayer - SoldePieceSasayakkoPouvoir();
                    if (GameManager.gm.onlineGame)
                    {
                        // In online games the new coin count is pushed to the other clients by
                        // RPC. The default branch at the end does neither this nor
                        // RefreshPlayersInfos.
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }
                    RefreshPlayersInfos();
                    return true;
                }
                else return false;
            }
        }
        else if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon)
        {
            //toujours 3 carte d'un côté ou de l'autre
            if (GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3)
            {
                // At howManySouvenirToBuy 3, ZenEmon only needs at least one coin, not enough to
                // cover c.cout. Coins are raised by c.cout − 1 before AcheterSouvenir runs.
                // ZenEmon purchases are never added to shoppingList.
                if (currentPlayer.GetComponent<PlayerClass>().piece > 0)
                {
                    saveEchoppeToggle.Add(c);
                    currentPlayer.GetComponent<PlayerClass>().piece += (c.cout - 1);
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    if (currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated)
                    {
                        DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), c);
                    }
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    if (GameManager.gm.onlineGame)
                    {
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }
                    RefreshPlayersInfos();
                    return true;

                }
                else return false;
            }


            else
            {
                //normal
                if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
                {
                    // Otherwise ZenEmon is checked like the default branch, but still syncs coins
                    // online and refreshes the score panel.
                    saveEchoppeToggle.Add(c);
                    c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                    if (currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated)
                    {
                        DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), c);
                    }
                    GameManager.gm.selectedCards.Remove(c);
                    GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                    if (GameManager.gm.onlineGame)
                    {
                        PlayerManager.pmscript.photonView.RPC("ForcedSetPlayerCoins", PhotonTargets.Others, currentPlayer.GetComponent<PlayerClass>().id, currentPlayer.GetComponent<PlayerClass>().piece);
                    }
                    RefreshPlayersInfos();
                    return true;
                }
                else return false;
            }
        }
        else //tous les autres voyageurs ici
        {
            // Every other character can buy when the cost is less than or equal to their coins, so
            // an exact match is enough. This branch does no online sync and no refresh.
            if (c.cout <= currentPlayer.GetComponent<PlayerClass>().piece)
            {
                saveEchoppeToggle.Add(c);
                c.AcheterSouvenir(currentPlayer.GetComponent<PlayerClass>(), c);
                if (currentPlayer.GetComponent<PlayerClass>().isDevotionAmuletActivated)
                {
                    DevotionAmuletAction(currentPlayer.GetComponent<PlayerClass>(), c);
                }
                GameManager.gm.selectedCards.Remove(c);
                GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy -= 1;
                return true;
            }
            else return false;
        }
    }

    //prix du souvenir le moins cher du panier, rembourse si le panier contient plus d'un souvenir
    int RembourserLeMoinCherSasayakkoPouvoir()
    {
        // Returns the cost of the cheapest card in shoppingList when it holds two or more cards. A
        // single card returns 0, and an empty basket also returns 0 because the loop never runs.
        // Example: [5, 3, 4] returns 3.
        List<CardClass> pannier = GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList;
        if(pannier.Count == 1)
        {
            return 0;
        }

        int prixLeMoinsCher = 0;
        foreach (CardClass c in pannier)
        {
            if (prixLeMoinsCher == 0)
            {
                prixLeMoinsCher = c.cout;
            }
            else
            {
                if (c.cout <= prixLeMoinsCher)
                {
                    prixLeMoinsCher = c.cout;
                }
            }
        }
        return prixLeMoinsCher;
    }

    //solde en pièce du joueur selon le système de remboursement de Sasayakko
    int SoldePieceSasayakkoPouvoir()
    {
        // Computes the net basket price: the sum of costs, minus the cheapest card when there is
        // more than one. Examples: [5, 3, 4] gives 12 − 3 = 9, [4] gives 4, and an empty basket
        // gives 0.
        List<CardClass> pannier = GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList;
        int pannierPrix = 0;
        foreach(CardClass c in pannier)
        {
            pannierPrix += c.cout;
        }
        if (pannier.Count == 1)
        {
            return pannierPrix;
        }
        else return pannierPrix - RembourserLeMoinCherSasayakkoPouvoir();
    }

    //return le prix du panier si Sasayakko a choisi une carte
    int CalculerCoutPanierSasayakkoPouvoir(CardClass c)
    {
        // Prices the basket as if c were bought by adding it to the shared shoppingList, computing
        // the net price and removing it again. The list's contents are the same on return.
        int prixDuPanier = 0;
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Add(c);
        prixDuPanier = SoldePieceSasayakkoPouvoir();
        GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().shoppingList.Remove(c);
        return prixDuPanier;
    }


    //on revient dans la map. On repose toutes les cartes dans la pile des souvenirs en fonction des tags non spécifiés dans l'initialisation d'une partie (offline ou online)
    public void QuitEchoppe(GameObject bouton)
    {
        // The hide animation runs as a coroutine, while the rest of this method finishes in the
        // same call.
        StartCoroutine(CameraNewControlsScript.ccs.HideEchoppe());

        // Bought cards were already removed from selectedCards in AcheterEchoppeItem. Only the
        // unbought offers are shuffled and placed, in random order, at the bottom of the souvenirs
        // pile.
        GameManager.gm.selectedCards.Shuffle<CardClass>();
        foreach (CardClass c in GameManager.gm.selectedCards)
        {
            GameManager.gm.RemettreCarteEnDessousDeLaPioche(c, GameManager.gm.souvenirs);
        }
        saveEchoppeToggle.Clear();
        saveEchoppeToggle.TrimExcess();

        GameManager.gm.selectedCards.Clear();
        GameManager.gm.selectedCards.TrimExcess();
        // Online only: the turn timer is reset, and UpdateCardsDecks is called now that the pile
        // has changed.
        if (GameManager.gm.onlineGame)
        {
            TimerScript.tm.ResetTurnTimer();
            GameManager.gm.UpdateCardsDecks();
        }
    }

    public void CloseCharacterPouvoirPanel()
    {
        // Every child of Panel is deactivated and only the portrait is turned back on. The panel
        // therefore reopens showing just the portrait, whatever it showed last.
        foreach(Transform child in characterPouvoir_Panel.transform.Find("Panel"))
        {
            child.gameObject.SetActive(false);
        }
        characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").gameObject.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", false);
        characterPouvoir_Panel.SetActive(false);
    }

	public void CloseActionPanel()
	{
		MaskActionPanel();
	}

	public void CloseAnnaibitoPanel()
	{
		annaibito_Panel.SetActive(false);
	}

    public void CloseCollectionPanel()
    {
        if (collection_Panel.activeSelf)
        {
            // Closing takes two steps. If a zoomed card is open, this call only closes the zoom,
            // and the panel stays open until the next call.
            if (GameObject.Find("ZoomCard_Image") && GameObject.Find("ZoomCard_Image").GetComponent<Animator>().GetBool("isZoomed"))
                CloseZoomCard();
            else
            {
                // With the Crossroads option on, Background2_Image is swapped back for
                // Background_Image, so the panel reopens on the default background.
                if (PlayerPrefsScript.pps._playWithCrossroads == 1)
                {
                    collection_Panel.transform.Find("Background2_Image").gameObject.SetActive(false);
                    collection_Panel.transform.Find("Background_Image").gameObject.SetActive(true);
                }

                // Clears currentSelected on each "PlayerN_Infos" object that exists, with N
                // running from 1 to howManyPlayers.
                for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++)
                {
                    if (GameObject.Find("Player" + (i + 1) + "_Infos"))
                        GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().currentSelected = null;
                }
                collection_Panel.SetActive(false);
                // The first close during the tutorial hides the action panel and shows the
                // AI-turns guide. Setting tutoCollectionDone stops this from firing again.
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoCollectionDone)
                {
                    CloseActionPanel();
                    guideFirstInn_Panel.SetActive(true);
                    guideFirstInn_Panel.transform.Find("DialogueBox_AITurns").gameObject.SetActive(true);
                    CameraNewControlsScript.ccs.tutoCollectionDone = true;
                    guideIntro_Panel.GetComponent<Animator>().SetTrigger("Show");

                }
            }
        }
    }

    public void CloseClassementPanel()
    {
        // Empties PlayerManager's results list.
        PlayerManager.pmscript.resultats.Clear();
        PlayerManager.pmscript.resultats.TrimExcess();
    }

    public void CloseStartGamePanel()
	{
        // Resets the journey counter text to " 1/4". The start panel is then hidden only if its
        // reference is set.
        portraitJoueur_Panel.transform.Find("DayJourney_Image/Text").GetComponent<Text>().text = " 1/4";
        if (startgame_Panel)
			startgame_Panel.SetActive(false);
	}

    public void SaveToggle(Toggle tog)
    {
        //on check si le toggle envoyé est celui que l'on veut
        if (tog.isOn)
            for (int i = 0; i < GameManager.gm.selectedCards.Count; i++)
            {
                // Toggle "RepasN" maps to selectedCards[N − 1], so "Repas2" stores the second
                // card. If the name matches no index, saveRepasToggle is left unchanged.
                if (tog.name == "Repas" + (i + 1))
                    saveRepasToggle = GameManager.gm.selectedCards[i];
            }
        else
        {//modif du toggle principal si le joueur le désactive
            // Turning a toggle off whitens its label. The saved meal is cleared only when the
            // toggle's parent is Relais_Panel.
            tog.transform.Find("Label").GetComponent<Text>().color = Color.white;
            if(tog.transform.parent.name == "Relais_Panel")
                saveRepasToggle = null;
        }
    }

    //permet d'enlever tout ce qui est transmis au panel de collection en début de chaque tour (icons, compteurs, UI refresh)
    public void InitalizeCollectionPanel()
    {
        Transform collectionPanel = collection_Panel.transform.Find("Background_Image/Content_Panel").transform;
        // GetComponentsInChildren without includeInactive returns only active objects,
        // Content_Panel itself included. Anything inactive at this moment is not reset.
        Transform[] children = collectionPanel.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            // "Carte" images are hidden, "CarteItem" images are made fully transparent, and every
            // "Icon" counter is reset to "0".
            if (child.CompareTag("Carte"))
                child.GetComponent<Image>().enabled = false;
            if (child.CompareTag("CarteItem"))
                child.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            if (child.name == "Icon")
                child.Find("Image/Text").GetComponent<Text>().text = "0";
        }

        collection_Panel.transform.Find("Background_Image/Top_Panel/Pouvoir_Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.Find("Background_Image/Left_Panel/Coin_Image/Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.Find("Background_Image/Left_Panel/Temple_Image/Text").GetComponent<Text>().text = string.Empty;
        collection_Panel.transform.Find("Background_Image/Left_Panel/Point_Image/Text").GetComponent<Text>().text = string.Empty;
		collection_Panel.transform.Find("Background_Image/Left_Panel/Voyageur_Image/Text").GetComponent<Text>().text = string.Empty;
        // Clears the four meal labels, Card_Label0_Repas to Card_Label3_Repas: the name text is
        // emptied and the coin image made transparent.
        for (int i = 0; i < 4; i++)
        {
            collection_Panel.transform.Find("Background_Image/Content_Panel/Repas_Panel/RepasRelais_Panel/Card_Label" + i + "_Repas/Nom").GetComponent<Text>().text = string.Empty;
            collection_Panel.transform.Find("Background_Image/Content_Panel/Repas_Panel/RepasRelais_Panel/Card_Label" + i + "_Repas/Coin").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }

    public void ResetToggles()
    {
        // This only hides the power info panel; no toggle is changed.
        portraitJoueur_Panel.transform.Find("PouvoirInfos_Panel").gameObject.SetActive(false);
    }

    public CharacterClass FindVoyageurWithName(string name)
    {
        CharacterClass c = null;
        // Scans the list linearly, comparing the enum name as a string. With duplicate names the
        // last match wins, and null is returned when nothing matches.
        for (int i = 0; i < GameManager.gm.allvoyageurs.Count; i++)
        {
            if (GameManager.gm.allvoyageurs[i].nom.ToString() == name)
                c = GameManager.gm.allvoyageurs[i];
        }
        return c;
    }

    public void TapPouvoirCharacter(GameObject panel)
    {
        //permet de montrer le texte du pouvoir du perso et d'enlever l'image du pouvoir slmt si on a touché le panel juste avant
        if (panel.transform.Find("Pouvoir_Text").gameObject.activeSelf)
        {
            panel.transform.Find("Pouvoir_Text").gameObject.SetActive(false);
            panel.transform.Find("Pouvoir_Image").gameObject.SetActive(true);
        }
        else
        {
            panel.transform.Find("Pouvoir_Image").gameObject.SetActive(false);
            panel.transform.Find("Pouvoir_Text").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rechercher les points des joueurs, refreshs le panel des scores des joueurs et du joueur actif
    /// </summary>
    public void RefreshPlayersInfos()
    {
        // Neutral players are skipped. For everyone else, the "<name>_Infos" medallion, if found,
        // shows pointDeVictoire. pinfos is a shared field left pointing at the last panel found.
        for (int i = 0; i < PlayerManager.pmscript.players.Count; i++)
        {
            if (!PlayerManager.pmscript.players[i].GetComponent<PlayerClass>().isNeutre)
            {
                pinfos = GameObject.Find("" + PlayerManager.pmscript.players[i].name + "_Infos");
                if (pinfos)
                {
                    //Refresh Score
                    pinfos.transform.Find("Score/MedaillonScore_Text").GetComponent<Text>().text = PlayerManager.pmscript.players[i].GetComponent<PlayerClass>().pointDeVictoire.ToString();
                }
            }
        }
        // SetPortraitJoueur runs even when no medallion panel was found.
        SetPortraitJoueur();
    }

    public void SetMedaillonMap()
    {
        GameObject medaillonPosition = null;
        // The logo goes on the start relay point, or on the end point when isAidoToTokyo is set.
        if (!GameManager.gm.isAidoToTokyo)
        {
            medaillonPosition = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
            
        }
        else
        {
            medaillonPosition = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
        }

        // The logo's y position is 22 + 20 × howManyPlayers. With 4 players that is 102, above the
        // stacked medallions, which SetOrderMedaillon places up to y = 60 for 4 players.
        medaillonPosition.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 22f);
        medaillonPosition.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 20 * PlayerManager.pmscript.howManyPlayers);
    }

    public void SetSizeMedaillonPlayer()
    {
            // Offline only: every direct child of the medallion panel for the player whose id
            // equals yourPlayerIdOnNetwork is reset to scale 1. If no player matches, nothing is
            // rescaled. SetOrderMedaillon is called only from this offline branch.
            if (GameManager.gm.offlineGame)
            {
                GameObject currentOfflinePlayer = null;
                foreach (GameObject g in PlayerManager.pmscript.players)
                {
                    if (GameManager.gm.yourPlayerIdOnNetwork == g.GetComponent<PlayerClass>().id)
                    {
                        currentOfflinePlayer = g;
                    }
                }

                if (currentOfflinePlayer)
                {
                    GameObject infosPanel = GameObject.Find("" + currentOfflinePlayer.name + "_Infos");
                    if (GameManager.gm.yourPlayerIdOnNetwork == currentOfflinePlayer.GetComponent<PlayerClass>().id)
                    {
                        foreach (Transform position in infosPanel.transform)
                        {
                            position.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                }
                SetOrderMedaillon();
            }
    }

    public void SetOrderMedaillon()
    {
        foreach (GameObject g in PlayerManager.pmscript.players)
        {
            // All medallions are detached first so they can be re-parented in turn order below.
            GameObject.Find("" + g.name + "_Infos").transform.parent = null;
        }

        // For ordre from 1 to howManyPlayers, each matching player's medallion is parented to the
        // same relay point as the logo and stacked at y = 20 × ordre − 20. So ordre 1 sits at 0, 2
        // at 20 and 3 at 40. A player whose ordre is outside that range stays detached.
        for (int x = 1; x <=PlayerManager.pmscript.howManyPlayers; x++)
        {
            GameObject currentPlayerMedaillon = null;
            foreach (GameObject g in PlayerManager.pmscript.players)
            {
                if (g.GetComponent<PlayerClass>().ordre == x)
                {
                    currentPlayerMedaillon = GameObject.Find("" + g.name + "_Infos");      
                    if (!GameManager.gm.isAidoToTokyo)
                    {
                        currentPlayerMedaillon.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                    }
                    else
                    {
                        currentPlayerMedaillon.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                    }

                    // anchoredPosition is zeroed after SetParent(..., true), so the medallion's
                    // previous world position has no effect; only the offset on the next line
                    // counts.
                    currentPlayerMedaillon.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    currentPlayerMedaillon.GetComponent<RectTransform>().anchoredPosition += new Vector2(0f, 20 * g.GetComponent<PlayerClass>().ordre - 20);
                }
            }
        }
    }
}
