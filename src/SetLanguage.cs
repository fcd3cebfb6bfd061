/*
 * Chooses the UI language at start, using the saved language preference or else the device
 * language. It applies the choice through LanguageManager and keeps the selected-language icons in
 * step. SetLang switches the language at runtime and saves the choice for the next launch.
 */
using UnityEngine;
using SmartLocalization;

public class SetLanguage : MonoBehaviour {

    public string keyName;
    public GameObject[] activeLangIcon;

    string activeLang = "en";

    void Start()
    {
        if (PlayerPrefs.HasKey("language"))
        {
            activeLang = PlayerPrefs.GetString("language");
        }
        else
        {
            Debug.Log("SYSTEM LANGUAGE: " + Application.systemLanguage.ToString());
            // Only Portuguese, French, Italian, Spanish and German map to their own codes. English
            // and every other system language fall back to en.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Portuguese:
                    activeLang = "pt-BR";
                    break;

                case SystemLanguage.French:
                    activeLang = "fr";
                    break;

                case SystemLanguage.Italian:
                    activeLang = "it";
                    break;

                case SystemLanguage.Spanish:
                    activeLang = "es";
                    break;

                case SystemLanguage.German:
                    activeLang = "de";
                    break;

                case SystemLanguage.English:
                    activeLang = "en";
                    break;

                default:
                    activeLang = "en";
                    break;
            }
            
        }
        LanguageManager.Instance.ChangeLanguage(activeLang);
        // After 0.05 s, the icons are re-synced every 0.1 s, so they keep matching activeLang for
        // as long as this component runs.
        InvokeRepeating("ToggleIcons", 0.05f, 0.1f);
    }

    public void SetLang(string langId)
    {
        activeLang = langId;
        ToggleIcons();
        LanguageManager.Instance.ChangeLanguage(langId);
        // Start reads this saved key on the next launch, in place of the system language.
        PlayerPrefs.SetString("language", langId);
    }

    public void ToggleIcons()
    {
        foreach (GameObject icon in activeLangIcon)
        {
            // An icon stays on only when its name exactly equals Image Selected followed by a
            // space and the code, for example Image Selected fr.
            icon.SetActive(icon.name == "Image Selected " + activeLang);
        }
    }

}
