using UnityEngine;

/// <summary>
/// The levels' tutorial panels: a level's panel shows the first time it is played and counts as
/// passed once closed; the help button opens it again.
/// </summary>
public class TutorialController : MonoBehaviour {

    protected static TutorialController _Instance;

    public static TutorialController Instance {
        get {
            return _Instance;
        }
    }

    // Indexed by the global level number; null for levels without a tutorial.
    public GameObject[] tutorials;

    void Awake () {
        _Instance = this;
    }

    void Start () {
        if (!HasPastTutorial(LevelManager.instance.LevelToLoad())) {
            Open(true);
        }
    }

    public bool HasPastTutorial(int level) {
        return Panel(level) != null && PlayerPrefs.GetInt("Tutorial" + level) == 1;
    }

    public void Open(bool show) {
        GameObject panel = Panel(LevelManager.instance.LevelToLoad());

        if (panel != null) {
            panel.SetActive(show);
        }
    }

    /// <summary>
    /// The panel's close button: the tutorial is passed and the help button shows.
    /// </summary>
    public void Close() {
        Open(false);

        PlayerPrefs.SetInt("Tutorial" + LevelManager.instance.LevelToLoad(), 1);
        PlayerPrefs.Save();

        GameController.instance.HelpButton.SetActive(true);
    }

    GameObject Panel(int level) {
        if (level < tutorials.Length) {
            return tutorials[level];
        }
        return null;
    }
}
