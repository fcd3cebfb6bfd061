/*
 * Holds the worlds and the player's place on the map, shared through a static instance that
 * survives scene loads. Progress is kept in two counters saved in PlayerPrefs: currentWorld
 * indexes the world being played, and currentStep counts map milestones. NextStep advances
 * currentStep when World.CompleteLevel reports true, and again when a challenge is completed or
 * purchased. Map buttons call SelectLevel or SelectChallenge to record what to load. The getters
 * without arguments read that selection back, and FinishedLoadedLevel reports the result for it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
    public static LevelManager instance;

    public World[] worlds;
    public int currentStep;
    public int currentWorld;
    private bool gameCompleted;
    public bool updated;
    public bool deleteOnStart;

    /// <summary>
    /// The selection made on the map: the world and level index to load, and the name of the
    /// challenge level to load.
    /// </summary>
    public int worldToLoad;
    public int levelToLoad;
    public string challengeToLoad;

    public void SelectLevel(int wrld, int lvl)
    {
        worldToLoad = wrld;
        levelToLoad = lvl;

        if (AnalyticsController.instance != null)
        {
            AnalyticsController.instance.LogScreen("World " + wrld.ToString() + " - Level " + lvl.ToString());
        }
    }

    public void SelectNewLevel()
    {
        worldToLoad = currentWorld;
        levelToLoad = worlds[currentWorld].currentLevel;
    }

    public void SelectProxLevel()
    {
        levelToLoad++;

        // Assumes 20 levels per world: after level 19 of world 1, the selection becomes level 0 of
        // world 2.
        if(levelToLoad >= 20){
            levelToLoad = 0;
            worldToLoad++;
        }
    }

    public void SelectChallenge(int wrld)
    {
        // Stores the name of the challenge's current level, not the world index.
        challengeToLoad = worlds[wrld].challenge.CurrentLevelName();
    }

    void Awake ()
    {

        // The first instance becomes the static instance. The object survives scene loads; a later
        // copy destroys itself before it reads or wipes the saved progress.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

        // Clearing happens before the reads below, so progress falls back to the values set in the
        // inspector.
        if (deleteOnStart)
        {
            PlayerPrefs.DeleteAll();
        }

        if (PlayerPrefs.HasKey("CurrentStep"))
        {
            currentStep = PlayerPrefs.GetInt("CurrentStep");
        }

        if (PlayerPrefs.HasKey("CurrentWorld"))
        {
            currentWorld = PlayerPrefs.GetInt("CurrentWorld");

        }


    }
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// True once NextWorld has moved currentWorld past the last world.
    /// </summary>
    public bool MapCompleted()
    {
        return currentWorld >= worlds.Length;
    }


    public World GetWorld(int worldIndex)
    {
        return worlds[worldIndex];
    }

    /// <summary>
    /// Applies results to the current level of currentWorld, whatever level was selected. A
    /// completed world advances the step but not currentWorld.
    /// </summary>
    public void CompleteLevel(int seconds, int stars, int score)
    {

        World w = worlds[currentWorld];
        bool worldCompleted = w.CompleteLevel(seconds, stars, score);

        if (worldCompleted)
        {
            NextStep();

        }
    }

    /// <summary>
    /// A level that was already completed goes through World.UpdateLevel and returns that value. A
    /// first completion counts toward the world and returns the given score unchanged.
    /// </summary>
    public int FinishedLoadedLevel(int seconds, int stars, int score)
    {
        World w = worlds[worldToLoad];
        if (w.levels[levelToLoad].completed)
        {
            return w.UpdateLevel(levelToLoad, seconds, stars, score);
        }else
        {
            bool worldCompleted = w.CompleteLevel(seconds, stars, score);

            if (worldCompleted)
            {
                NextStep();

            }

            return score;
        }
    }

    public void CompleteChallengeLevel()
    {
        World w = worlds[currentWorld];
        w.challenge.CompleteLevel();
        // When this completes the challenge, the world and the step each advance once.
        if (w.challenge.completed)
        {
            
            NextWorld();
            NextStep();

        }
    }

    /// <summary>
    /// Buying the challenge advances world and step just as completing it does, and also sets
    /// updated.
    /// </summary>
    public void PurchaseChallenge()
    {
        updated = true;
        World w = worlds[currentWorld];
        w.challenge.Purchase();
        NextWorld();
        NextStep();
    }

    public void NextWorld()
    {
        currentWorld++;
        // Written to disk by the PlayerPrefs.Save in NextStep, which every caller here calls right
        // after.
        PlayerPrefs.SetInt("CurrentWorld", currentWorld);
    }

    private void NextStep()
    {
        currentStep++;
        PlayerPrefs.SetInt("CurrentStep", currentStep);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Global level index, assuming each world has as many levels as the current one: with 20
    /// levels, level 3 of world 2 gives 43.
    /// </summary>
    public int CurrentLevel()
    {
        World w = worlds[currentWorld];
        return w.currentLevel + currentWorld * w.levels.Length;
    }

    public int LevelToLoad()
    {
        World w = worlds[worldToLoad];
        return levelToLoad + worldToLoad * w.levels.Length;
    }

    public int LevelStars(int wrld, int lvl)
    {
        World w = worlds[wrld];
        return w.levels[lvl].stars;
    }

    /// <summary>
    /// Returns 0 instead of indexing past the world's last level; LevelTime() does the same.
    /// </summary>
    public int LevelStars()
    {
        World w = worlds[worldToLoad];

        if (levelToLoad < w.levels.Length)
        {
            return w.levels[levelToLoad].stars;
        }
        else
        {
            return 0;
        }

    }

    public int LevelTime(int wrld, int lvl)
    {
        World w = worlds[wrld];
        return w.levels[lvl].time;
    }

    public int LevelTime()
    {
        World w = worlds[worldToLoad];

        if (levelToLoad < w.levels.Length)
        {
            return w.levels[levelToLoad].time;
        }

        else
        {
            return 0;
        }
    }

    public string LevelTmx(int wrld, int lvl)
    {
        World w = worlds[wrld];
        return w.levels[lvl].tmxFilename;
    }

    public string LevelTmx()
    {
        World w = worlds[worldToLoad];
        return w.levels[levelToLoad].tmxFilename;
    }

    public int Scores()
    {
        World w = worlds[worldToLoad];
        return w.levels[levelToLoad].score;
    }

    public int CurrentChallengeLevel()
    {
        World w = worlds[currentWorld];

        return w.challenge.currentLevel;
    }

    /// <summary>
    /// The challenge is identified by its world index.
    /// </summary>
    public int CurrentChallenge()
    {

        return currentWorld;
    }
}
