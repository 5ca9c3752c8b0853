/*
 * Fills several Text fields with localized strings, pairing each emplacementsTextes entry with the
 * key at the same index in balisesLocalizationNames, and refills them whenever the language
 * changes. In the mainLocal scene, while the character-choice screen is shown, the first text is
 * then replaced by a character's power description.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class SetLocalizationTextScript : MonoBehaviour {

    public Text[] emplacementsTextes;
    public string[] balisesLocalizationNames;

    void Start()                                                              
    {
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;

        for (int i = 0; i < emplacementsTextes.Length; i++)
        {
            if(emplacementsTextes[i] != null && balisesLocalizationNames.Length > 0) {
                emplacementsTextes[i].text = languageManager.GetTextValue(balisesLocalizationNames[i]);
            }
        }
    }

    /// <summary>
    /// Unsubscribes so the manager stops calling a destroyed component, and does so only when a
    /// manager exists.
    /// </summary>
    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    /// <summary>
    /// Runs on each language change. It first refills every text from its key, so the power
    /// description below has to come after this loop to take its place.
    /// </summary>
    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        for (int i = 0; i < emplacementsTextes.Length; i++)
        {
            if (emplacementsTextes[i] != null && balisesLocalizationNames.Length > 0) {
                emplacementsTextes[i].text = thisLanguageManager.GetTextValue(balisesLocalizationNames[i]);
            }
        }

        if (SceneManager.GetActiveScene().name == "mainLocal" && UIManager.uim.sceneChoixPersonnage.activeSelf)
        {
            //CHANGE LOCK VALUE TO CHARACTER POWER
            if (gameObject.transform.parent.parent.name == "ChoixDroite")
            {     
                // The grandparent's name picks the side: ChoixDroite shows the power of
                // saveCharacter[1], and ChoixGauche shows the power of saveCharacter[0].
                emplacementsTextes[0].text = LanguageManager.Instance.GetTextValue(UIManager.uim.saveCharacter[1].pouvoirDescription);
            }
            else if (gameObject.transform.parent.parent.name == "ChoixGauche")
            {
                emplacementsTextes[0].text = LanguageManager.Instance.GetTextValue(UIManager.uim.saveCharacter[0].pouvoirDescription);
            }
        }
    }
}
