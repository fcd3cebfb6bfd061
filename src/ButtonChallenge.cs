/*
 * Controls the button that opens one world's challenge. Awake caches the Button and the
 * LevelManager, and Start finds the MapController. Check runs at start and then every frame to
 * decide whether the button can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChallenge : MonoBehaviour {

    private LevelManager levelMng;
    public int world;
    private MapController mc;
    private Button btn;

	// Use this for initialization
	void Start () {
        mc = FindObjectOfType<MapController>();
        Check();
	}

    private void Awake()
    {
        btn = GetComponent<Button>();
        levelMng = FindObjectOfType<LevelManager>();
    }

    private void Check()
    {

        World w = levelMng.GetWorld(world);
        Challenge ch = w.challenge;
        // Clickable only once the world is completed and its challenge is neither completed nor
        // purchased.
        btn.interactable = w.completed && (!ch.completed && !ch.IsPurchased());
    }

    // Update is called once per frame
    void Update () {
        Check();
	}

    public void OpenChallenge()
    {
        if (SaveGame.instance.lifes > 0)
        { 
            LevelManager.instance.SelectChallenge(world);
            mc.OpenChallengeWindow();
        } else
        {
            mc.OpenOutoflivesWindow();
        }
    }
}
