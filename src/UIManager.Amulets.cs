/*
 * Runs the amulet panel and the crossroads collection panel of the UI manager.
 * InitAmuletsPlayerPanel builds one button for each amulet card of the active player, SelectAmulet
 * stores the clicked amulet's name in amuletSelected, and UtiliserAmulette then spends that card:
 * it sets the player's matching activation flag, moves the card to GameManager.gm.amulets and
 * rebuilds the panel. Each *AmuletAction method clears its flag once the effect is used.
 * SetCollectionCrossroads clears three content panels and fills them with clones of cached
 * template items for one player's legendary, amulet and calligraphy cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {

    //AMULET PASSEPORT ZONE
    public GameObject myAmulets_Panel;
    public GameObject amuletButton;
    /// <summary>
    /// Name of the amulet last picked in SelectAmulet; UtiliserAmulette looks this name up in the
    /// active player's collection.
    /// </summary>
    private string amuletSelected;


    //CROSSROADS PASSPORT ZONE
    public GameObject crossroadsCollectionPanel;
    /// <summary>
    /// Template children named Item, cached by InitCollectionCrossroads and cloned once per card;
    /// the templates themselves stay inactive.
    /// </summary>
    private GameObject itemLegendaryShop;
    private GameObject itemAmulet;
    private GameObject itemCalligraphy;


    public void InitAmuletsPlayerPanel() {
        
        PlayerClass player = WhoIsActivePlayer();
        if (player) {
            int numberAmulets = 0;

            // Clears buttons from an earlier build but keeps any child named Amulet_Button.
            foreach (Transform child in myAmulets_Panel.transform.Find("Background_Image/Panel")) {
                if (child.name != "Amulet_Button") {
                    Destroy(child.gameObject);
                }
            }

            foreach (CardClass card in player.collection) {
                if (card.amulet != CardClass.Amulet.None) {
                    numberAmulets++;
                    GameObject button = Instantiate(this.amuletButton, Vector3.zero, Quaternion.identity);
                    button.transform.SetParent(myAmulets_Panel.transform.Find("Background_Image/Panel"));
                    button.transform.localPosition = Vector3.zero;
                    // The button is named after its card so that SelectAmulet and UtiliserAmulette
                    // can match it back by card name.
                    button.name = card.nom;
                    button.transform.Find("Text").GetComponent<Text>().text = card.nom;
                    button.SetActive(true);
                }
            }

            // Empties the description and hides the validate button until an amulet is selected
            // again.
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Text").GetComponent<Text>().text = string.Empty;
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(false);
            myAmulets_Panel.SetActive(true);

        }
    }

    public void SelectAmulet(GameObject button) {

        PlayerClass player = WhoIsActivePlayer();

        CardClass amulet = null;
        // Takes the first card in the collection whose name matches the clicked button.
        foreach (CardClass card in player.collection) {
            if (card.nom == button.name) {
                amulet = card;
                break;
            }
        }


        // Shows the clicked button's image in white and makes every other button's image fully
        // transparent. Only the matching button fills the description, stores amuletSelected and
        // shows the validate button.
        foreach (Transform child in myAmulets_Panel.transform.Find("Background_Image/Panel")) {
            if (child.name != button.name) {
                child.transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            } else {
                child.transform.Find("Image").GetComponent<Image>().color = Color.white;

                myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Text").GetComponent<Text>().text = amulet.description;
                amuletSelected = amulet.nom;
                myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(true);
            }
        }
    }

    public void UtiliserAmulette() {

        PlayerClass player = WhoIsActivePlayer();

        CardClass amuletSelectedObject = null;
        bool cardFound = false;
        // The loop has no break, so the last matching card not bought this turn is used. A card
        // bought this turn is skipped, and then nothing is spent.
        foreach (CardClass card in player.collection) {
            if (card.nom == amuletSelected) {
                if (!card.isPurchasedThisTurn) {
                    cardFound = true;
                    amuletSelectedObject = card;
                }
            }
        }

        if (cardFound) {
            // A name outside these six still removes the card but sets no flag.
            switch (amuletSelected) {
                case "Devotion":
                    player.isDevotionAmuletActivated = true;
                    break;

                case "Fortune":
                    player.isFortuneAmuletActivated = true;
                    // Fortune takes effect at once; the other flags wait for their *AmuletAction
                    // call.
                    FortuneAmuletAction(player);
                    break;

                case "Friendship":
                    player.isFriendshipAmuletActivated = true;
                    break;

                case "Health":
                    player.isHealthAmuletActivated = true;
                    break;

                case "Hospitality":
                    player.isHospitalityAmuletActivated = true;
                    break;

                case "Vitality":
                    player.isVitalityAmuletActivated = true;
                    break;
            }

            // Moves the spent card out of the player's collection into the game manager's amulets
            // list.
            player.collection.Remove(amuletSelectedObject);
            GameManager.gm.amulets.Add(amuletSelectedObject);
            myAmulets_Panel.transform.Find("Background_Image/Fond_Description/Valid_Button").gameObject.SetActive(false);
        }

        // Rebuilds the panel even when nothing was used, which also clears the description and
        // hides the validate button.
        InitAmuletsPlayerPanel();
    }

    /// <summary>
    /// PERMANENT ZONE
    /// </summary>
    public void DevotionAmuletAction(PlayerClass player, CardClass purchase) {
        // Sends the purchase cost to the temple. Kinko gives the cost minus one, so a cost of 3
        // gives 2. ZenEmon gives 1 when standing on an Echoppe station whose Etablit component has
        // howManySouvenirToBuy at 3. Anyone else gives the full cost.
        if (player.personnage.nom == CharacterClass.CharacterName.Kinko) {
            PlayerManager.pmscript.AddCoinsToTemple(player, (purchase.cout - 1));
        } else if (player.personnage.nom == CharacterClass.CharacterName.ZenEmon && player.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Echoppe && GameObject.Find("SceneEchoppe/Etablit") && GameObject.Find("SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript>().howManySouvenirToBuy == 3) {
            PlayerManager.pmscript.AddCoinsToTemple(player, 1);
        } else {
            PlayerManager.pmscript.AddCoinsToTemple(player, purchase.cout);
        }
        // Clearing the flag makes the amulet apply to one purchase only.
        player.isDevotionAmuletActivated = false;
    }


    /// <summary>
    /// TEMPORARY ZONE
    /// </summary>
    public void FortuneAmuletAction(PlayerClass player) {
        // Random.Range with int arguments excludes the upper bound, so the draw is a valid index
        // into gamingRoomDice.
        int random = Random.Range(0, GameManager.gm.gamingRoomDice.Length);

        // Face values 1 to 4 add that many coins; 0 or any other value adds none.
        switch (GameManager.gm.gamingRoomDice[random]) {
            case 0:
                break;

            case 1:
                PlayerManager.pmscript.AddCoins(player, 1);
                break;

            case 2:
                PlayerManager.pmscript.AddCoins(player, 2);
                break;

            case 3:
                PlayerManager.pmscript.AddCoins(player, 3);
                break;

            case 4:
                PlayerManager.pmscript.AddCoins(player, 4);
                break;
        }

        player.isFortuneAmuletActivated = false;
    }

    public void FriendshipAmuletAction(PlayerClass player) {
        // The remaining actions only clear their flag, which ends the amulet's effect.
        player.isFriendshipAmuletActivated = false;
    }

    public void HealthAmuletAction(PlayerClass player) {
        player.isHealthAmuletActivated = false;
    }

    public void HospitalityAmuletAction(PlayerClass player) {
        player.isHospitalityAmuletActivated = false;
    }

    public void VitalityAmuletAction(PlayerClass player) {
        player.isVitalityAmuletActivated = false;
    }


    //CROSSROADS PASSPORT ZONE
    private void InitCollectionCrossroads() {

        // Hides every child, destroys each one not named Item, and keeps the first Item as the
        // template for clones.
        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_LegendaryShop/Content_Panel")) {
            child.gameObject.SetActive(false);
            if (child.name != "Item") {
                Destroy(child.gameObject);
            } else {
                // The template is cached only once, so later calls reuse the same object.
                if(!itemLegendaryShop) {
                    itemLegendaryShop = child.gameObject;
                }
            }
        }

        // Same clearing for the amulet panel, then for the calligraphy panel.
        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_Amulet/Content_Panel")) {
            child.gameObject.SetActive(false);
            if (child.name != "Item") {
                Destroy(child.gameObject);
            } else {
                if (!itemAmulet) {
                    itemAmulet = child.gameObject;
                }
            }
        }


        foreach (Transform child in crossroadsCollectionPanel.transform.Find("Panel_Calligraphy/Content_Panel")) {
            child.gameObject.SetActive(false);
            if (child.name != "Item") {
                Destroy(child.gameObject);
            } else {
                if (!itemCalligraphy) {
                    itemCalligraphy = child.gameObject;
                }
            }
        }
    }

    public void SetCollectionCrossroads(string id) {
        InitCollectionCrossroads();
        PlayerClass player = null;
        // Maps a panel id such as Player3_Infos to the scene object Player3; ids for players 1 to
        // 5 are handled.
        switch (id) {
            case "Player1_Infos":
                player = GameObject.Find("Player1").GetComponent<PlayerClass>();
                break;

            case "Player2_Infos":
                player = GameObject.Find("Player2").GetComponent<PlayerClass>();
                break;

            case "Player3_Infos":
                player = GameObject.Find("Player3").GetComponent<PlayerClass>();
                break;

            case "Player4_Infos":
                player = GameObject.Find("Player4").GetComponent<PlayerClass>();
                break;

            case "Player5_Infos":
                player = GameObject.Find("Player5").GetComponent<PlayerClass>();
                break;
        }
        // Items are listed only for a player who has a character.
        if(player.personnage) {
            foreach(CardClass card in player.collection) {
                // The branches are exclusive and checked in order: a legendary card goes only to
                // the legendary panel, even if it also has an amulet or calligraphy value.
                if (card.isLegendary) {
                    // A clone starts at the template's position, is then parented to the content
                    // panel, and is activated because the template is inactive.
                    GameObject item = Instantiate(itemLegendaryShop, itemLegendaryShop.transform.position, Quaternion.identity);
                    item.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_LegendaryShop/Content_Panel").transform);
                    item.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    item.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    item.SetActive(true);
                }else if(card.amulet != CardClass.Amulet.None) {
                    GameObject item = Instantiate(itemAmulet, itemAmulet.transform.position, Quaternion.identity);
                    item.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_Amulet/Content_Panel").transform);
                    item.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    item.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    item.SetActive(true);
                } else if(card.callygraphy != CardClass.Callygraphy.None) {
                    GameObject item = Instantiate(itemCalligraphy, itemCalligraphy.transform.position, Quaternion.identity);
                    item.transform.SetParent(crossroadsCollectionPanel.transform.Find("Panel_Calligraphy/Content_Panel").transform);
                    item.transform.Find("Image").GetComponent<Image>().sprite = card.sprite;
                    item.transform.Find("Image/Text").GetComponent<Text>().text = card.nom;
                    item.SetActive(true);
                }
            }
        }
    }
} 
