using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's saved state: lives and their refill countdown, the roulette countdown, options,
/// level timing and gifts. Kept in PlayerPrefs and read back at launch.
/// </summary>
public class SaveGame : MonoBehaviour {
    public static SaveGame instance;

    public int lifes;
    public int maxLifes = 5;
    // Seconds to the next life, and the length of one refill.
    public float timeNewLife;
    public float secondsPerLife = 1800;
    public int timeNewRoulette;
    public bool notificationsActive = true;
    public bool openedLastLevel;
    public float currentLevelTime;
    public string previousScene = "";
    public int[] gifts = new int[4];

    void Awake ()
    {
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

        // A first launch starts with full lives.
        lifes = PlayerPrefs.GetInt("PlayerLifes", maxLifes);
        timeNewLife = PlayerPrefs.GetFloat("TimeNewLife", secondsPerLife);
        timeNewRoulette = PlayerPrefs.GetInt("TimeNewRoulette", 0);
        notificationsActive = PlayerPrefs.GetInt("NotificationsActive", 1) == 1;
        openedLastLevel = PlayerPrefs.GetInt("OpenedLastLevel", 0) == 1;
        currentLevelTime = PlayerPrefs.GetFloat("CurrentLevelTime", 0);
        previousScene = PlayerPrefs.GetString("PreviousScene", "");
        for (int i = 0; i < gifts.Length; i++)
        {
            gifts[i] = PlayerPrefs.GetInt("Gift" + i, 0);
        }

        // The real time passed since the last save counts both countdowns down, so lives
        // also refill while the game is closed.
        if (PlayerPrefs.HasKey("SaveTime"))
        {
            long ticks = DateTime.UtcNow.Ticks - long.Parse(PlayerPrefs.GetString("SaveTime"));
            float passed = (float)TimeSpan.FromTicks(ticks).TotalSeconds;
            timeNewRoulette = Mathf.Max(0, timeNewRoulette - (int)passed);
            CountDown(passed);
        }
    }

    void Update ()
    {
        CountDown(Time.deltaTime);

        if (SceneController.Instance.IsLevel())
        {
            currentLevelTime += Time.deltaTime;
        }
    }

    void CountDown(float seconds)
    {
        // With full lives the countdown waits at a whole period, to start when a life is taken.
        if (lifes >= maxLifes)
        {
            timeNewLife = secondsPerLife;
            return;
        }

        timeNewLife -= seconds;
        while (timeNewLife <= 0 && lifes < maxLifes)
        {
            NewLife(1, true);
        }
    }

    public void TakeLife()
    {
        lifes--;
        SaveGameData();
    }

    /// <summary>
    /// Adds lives. A life from the countdown starts the next period; others leave it running.
    /// </summary>
    public void NewLife(int amount, bool fromCountdown)
    {
        lifes += amount;
        if (fromCountdown)
        {
            timeNewLife += secondsPerLife;
        }
        SaveGameData();
    }

    public void CompleteGift(int i)
    {
        gifts[i] = 1;
        SaveGameData();
    }

    public void ResetLevelTime()
    {
        currentLevelTime = 0;
    }

    // Called before each scene change, which also makes it a save point.
    public void SavePreviousScene()
    {
        previousScene = SceneManager.GetActiveScene().name;
        SaveGameData();
    }

    /// <summary>
    /// True while the current world's levels are all cleared and its challenge is neither
    /// completed nor purchased.
    /// </summary>
    public bool StillOnChallenge()
    {
        World w = LevelManager.instance.worlds[LevelManager.instance.currentWorld];
        return w.completed && !w.challenge.IsCompleted() && !w.challenge.IsPurchased();
    }

    public void SaveGameData()
    {
        PlayerPrefs.SetInt("PlayerLifes", lifes);
        PlayerPrefs.SetFloat("TimeNewLife", timeNewLife);
        PlayerPrefs.SetInt("TimeNewRoulette", timeNewRoulette);
        PlayerPrefs.SetInt("NotificationsActive", notificationsActive ? 1 : 0);
        PlayerPrefs.SetInt("OpenedLastLevel", openedLastLevel ? 1 : 0);
        PlayerPrefs.SetFloat("CurrentLevelTime", currentLevelTime);
        PlayerPrefs.SetString("PreviousScene", previousScene);
        for (int i = 0; i < gifts.Length; i++)
        {
            PlayerPrefs.SetInt("Gift" + i, gifts[i]);
        }
        // The moment of saving, for the countdowns at the next launch.
        PlayerPrefs.SetString("SaveTime", DateTime.UtcNow.Ticks.ToString());
        PlayerPrefs.Save();
    }
}
