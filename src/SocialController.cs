/*
 * Sets up Google Play Games at start, signs the player in and reports the highest level reached to
 * one leaderboard. The best level is held in maxLevel and in the MaxLevel preference, so PostLevel
 * sends a score only when a level beats that record. The object is kept across scene loads.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class SocialController : MonoBehaviour {

    public static SocialController instance;

    string leaderboardId = "LEADERBOARD_ID_PLACEHOLDER";

    int maxLevel = 1;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
        StartGooglePlayGames();

        // A missing or zero MaxLevel is written as 1, so the first score sent needs a level of at
        // least 2.
        if (PlayerPrefs.GetInt("MaxLevel", 0) == 0)
        {
            PlayerPrefs.SetInt("MaxLevel", 1);
            maxLevel = 1;
        }
        else
        {
            maxLevel = PlayerPrefs.GetInt("MaxLevel");
        }

        DontDestroyOnLoad(gameObject);
    }

    public void ShowLeaderboard() {
        ShowLeaderboardGooglePlayGames();
        EventsController.instance.LogEvent("EnteredLeaderboard", 1);
    }

    public void PostLevel(int level) {
        // Levels at or below the record return early. For example, with maxLevel at 7, posting 7
        // does nothing, while posting 8 saves and reports 8.
        if (level <= maxLevel)
        {
            return;
        }
        
        maxLevel = level;
        PlayerPrefs.SetInt("MaxLevel", level);
        PostLevelGooglePlayGames(level);
    }

    private void ProcessAuthentication(bool success) {
        if (success) {
            Debug.Log("Authenticated, checking achievements");
        } else {
            Debug.Log("Failed to authenticate");
        }
    }

    void StartGooglePlayGames() {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public void PostLevelGooglePlayGames(int level) {
        // push leaderboard score
        Social.ReportScore(level, leaderboardId, (bool success) => { });
    }

    public void ShowLeaderboardGooglePlayGames() {
        // When the player is not signed in, this only starts sign-in and returns; the leaderboard
        // opens on a later call.
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate(ProcessAuthentication);
            return;
        }

        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }

}
