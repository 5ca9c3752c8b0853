/*
 * Keeps one UI Text showing the localized string for baliseLocalizationName. Start sets it and
 * subscribes to language changes, and OnChangeLanguage rewrites it with each new language.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ChangeTextDynamicScript : MonoBehaviour {

    public Text emplacementText;
    public string baliseLocalizationName;

    void Start()
    {
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;
        emplacementText.text = languageManager.GetTextValue(baliseLocalizationName);
    }

    void OnDestroy()
    {
        // The HasInstance check keeps teardown from calling LanguageManager.Instance when no
        // manager exists.
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        emplacementText.text = thisLanguageManager.GetTextValue(baliseLocalizationName);
    }
}
