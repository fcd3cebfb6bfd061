using UnityEngine;

/// <summary>
/// The rate prompt. Each occasion shows it once; the occasion is saved as asked.
/// </summary>
public class RateController : MonoBehaviour {

    public static RateController instance;

    public GameObject panelRate;

    void Awake () {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        panelRate.SetActive(false);
    }

    public void ShowRate(int occasion) {
        string key = "RateAsked" + occasion;
        if (PlayerPrefs.GetInt(key, 0) == 1) {
            return;
        }
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
        panelRate.SetActive(true);
    }
}
