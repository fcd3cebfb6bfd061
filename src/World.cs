using UnityEngine;

/// <summary>
/// One world of the map: its levels, its challenge and the progress through them.
/// </summary>
public class World : MonoBehaviour {
    public Level[] levels;
    public Challenge challenge;

    public string id = "WRL01";
    // Equals levels.Length once every level is cleared, so the global CurrentLevel is then
    // the next world's first level.
    public int currentLevel;
    public bool completed;

    void Awake () {
        // Read in Awake, so the progress is known before any Start asks for the current level.
        // Every saved key ends with id, as the challenge's do.
        if (PlayerPrefs.HasKey("CurrentLevel" + id))
        {
            currentLevel = PlayerPrefs.GetInt("CurrentLevel" + id);
        }

        completed = PlayerPrefs.HasKey("WorldCompleted" + id);

        // Only cleared levels have a saved record.
        for (int i = 0; i < levels.Length; i++)
        {
            if (PlayerPrefs.HasKey("LevelStars" + i + "_" + id))
            {
                levels[i].completed = true;
                levels[i].time = PlayerPrefs.GetInt("LevelTime" + i + "_" + id);
                levels[i].stars = PlayerPrefs.GetInt("LevelStars" + i + "_" + id);
                levels[i].score = PlayerPrefs.GetInt("LevelScore" + i + "_" + id);
            }
        }
    }

    /// <summary>
    /// First clear of the current level: records it and moves on. Every first clear is a step
    /// on the map, so it always returns true.
    /// </summary>
    public bool CompleteLevel(int seconds, int stars, int score)
    {
        Level l = levels[currentLevel];
        l.completed = true;
        l.time = seconds;
        l.stars = stars;
        l.score = score;
        SaveLevel(currentLevel);

        currentLevel++;
        PlayerPrefs.SetInt("CurrentLevel" + id, currentLevel);

        if (currentLevel >= levels.Length)
        {
            Debug.Log("World completed " + id);
            completed = true;
            PlayerPrefs.SetString("WorldCompleted" + id, "TRUE");
        }

        PlayerPrefs.Save();
        return true;
    }

    /// <summary>
    /// A replay keeps the better stars, time and score, and returns the points gained.
    /// </summary>
    public int UpdateLevel(int level, int seconds, int stars, int score)
    {
        Level l = levels[level];
        int gained = Mathf.Max(0, score - l.score);

        if (stars > l.stars)
        {
            l.stars = stars;
        }

        if (seconds < l.time)
        {
            l.time = seconds;
        }

        if (score > l.score)
        {
            l.score = score;
        }

        SaveLevel(level);
        PlayerPrefs.Save();
        return gained;
    }

    private void SaveLevel(int i)
    {
        PlayerPrefs.SetInt("LevelTime" + i + "_" + id, levels[i].time);
        PlayerPrefs.SetInt("LevelStars" + i + "_" + id, levels[i].stars);
        PlayerPrefs.SetInt("LevelScore" + i + "_" + id, levels[i].score);
    }
}
