/*
 * Handles a menu screen's buttons: it loads a named scene and logs it, toggles the options,
 * languages and credits panels, restores purchases and flips the notification setting. The two
 * notification icons mirror SaveGame.instance.notificationsActive. They are set once in Start and
 * again on each switch, and each switch also saves the change.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {


	public string scene;

    public GameObject panelOptions, panelLanguages, panelCredits, panelLoading;
    public GameObject notificationsOn, notificationsOff;

    void Start()
    {
        notificationsOn.SetActive(SaveGame.instance.notificationsActive);
        notificationsOff.SetActive(!SaveGame.instance.notificationsActive);
    }

    public void LoadLevel()
    {
        panelLoading.SetActive(true);
        // This is called before Application.LoadLevel, so the previous-scene record is saved while
        // this scene is still the active one.
        SaveGame.instance.SavePreviousScene();
        Application.LoadLevel(scene);
        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogScreen(scene);
        }
        // Only the TiledLevels and ChallengeLevels scenes log an EnteredLevel event, which carries
        // LevelManager's current level. Both analytics singletons are null-checked, so logging is
        // skipped when either controller is absent.
        if (scene == "TiledLevels" || scene == "ChallengeLevels")
        {
            if (EventsController.instance != null)
            {
                EventsController.instance.LogEvent("EnteredLevel", LevelManager.instance.CurrentLevel());
            }
        }
    }

    public void SwitchPanelOptions()
    {
        panelOptions.SetActive(!panelOptions.activeInHierarchy);
    }

    public void SwitchPanelLanguages()
    {
        panelLanguages.SetActive(!panelLanguages.activeInHierarchy);
        // activeInHierarchy is read after the toggle, so the icons are hidden only when the panel
        // has just been opened. FindGameObjectsWithTag returns only active objects.
        if (panelLanguages.activeInHierarchy)
        {
            HideIconLang();
        }
    }

    public void SwitchPanelCredist()
    {
        panelCredits.SetActive(!panelCredits.activeInHierarchy);
    }

    void HideIconLang()
    {
        GameObject[] iconLangs = GameObject.FindGameObjectsWithTag("iconLangSelected");
        foreach (GameObject iconLang in iconLangs)
        {
            iconLang.SetActive(false);
        }
    }

    public void RestorePurchases()
    {
        GoofyStore.instance.RestoreTransactions();
    }

    public void SwitchNotifications()
    {
        // Flips the stored flag, redraws both icons from the new value, then saves so the choice
        // persists.
        SaveGame.instance.notificationsActive = !SaveGame.instance.notificationsActive;
        notificationsOn.SetActive(SaveGame.instance.notificationsActive);
        notificationsOff.SetActive(!SaveGame.instance.notificationsActive);
        SaveGame.instance.SaveGameData();
    }
}
