/*
 * Tests sound, music, mute settings, leaderboard posting, analytics events and the top panel by
 * running scripted commands through a Game and searching the log text it returns. Each test makes
 * a Game, may seed saved preferences with Save, calls Play, and checks slices of the log: the text
 * before a command's echoed "> command" line, taken with Split, or the pieces Game.Output and
 * Game.After return for a named command. A second Play on the same Game checks what a later launch
 * reads back from the first one's saved settings.
 */
using System.Text.RegularExpressions;

public class SoundAndServicesTests
{
    // Menu and world music, effects on actions; both mute switches silence, show their icons and are kept.
    [Fact]
    public void MusicAndSoundPlayAndMuteSwitchesAreSaved()
    {
        var g = new Game();
        string log = g.Play("click BtnPlay", "wait 1", "click BtnPlusLifes", "click BtnOutoflivesClose", "click Level1",
            "click BtnLevelPlay", "wait 1", "click BtnTutorialClose", "swipe 200 720 200 0", "wait 1", "click BtnPause",
            "show No", "click BtnSfx", "click BtnMusic", "show N", "click BtnResume", "swipe 520 720 0 -200", "wait 3", "prefs");
        // Index 0 of the split is everything printed before the first click, so the menu music
        // must start at launch without any input.
        Assert.Contains("[music] play MusicaMenuprincipal", log.Split("> click BtnPlay")[0]);
        Assert.Contains("[sound] botao", Game.Output(log, "click BtnPlusLifes"));
        Assert.Contains("[music] play MusicaGrama", Game.Output(log, "click BtnLevelPlay"));
        Assert.Contains("[sound] jogandoprolado", Game.Output(log, "swipe 200 720 200 0"));
        Assert.Contains("[music] mute true", Game.Output(log, "click BtnMusic"));
        // "show No" runs before either switch is clicked, so neither mute icon may be shown yet;
        // "show N" afterwards matches both NoFx and NoMusic by prefix.
        Assert.DoesNotContain("NoFx (", Game.Output(log, "show No"));
        Assert.DoesNotContain("NoMusic (", Game.Output(log, "show No"));
        Assert.Contains("NoFx (", Game.Output(log, "show N"));
        Assert.Contains("NoMusic (", Game.Output(log, "show N"));
        // The last swipe wins the level, and with effects muted the finish must come without any
        // sound line.
        Assert.Contains("FINISH", Game.After(log, "swipe 520 720 0 -200"));
        Assert.DoesNotContain("[sound]", Game.After(log, "swipe 520 720 0 -200"));
        Assert.Contains("i\tmusic-mute\t0", Game.Output(log, "prefs"));
        Assert.Contains("i\tsfx-mute\t0", Game.Output(log, "prefs"));

        // A second Play on the same Game acts as a new launch that reads the settings saved above.
        string again = g.Play("click BtnOptions", "show No", "click BtnPlay", "wait 1", "click BtnPlusLifes");
        // Music is reported muted before the first command, so the saved switch is applied at
        // start.
        Assert.Contains("[music] mute true", again.Split("> click BtnOptions")[0]);
        Assert.Contains("NoFx (", Game.Output(again, "show No"));
        Assert.Contains("NoMusic (", Game.Output(again, "show No"));
        Assert.DoesNotContain("[sound]", Game.Output(again, "click BtnPlusLifes"));
    }

    // MusicGame: the menu music goes on between Main and Map, restarts after a level; a world-2 level plays its own music.
    [Fact]
    public void MusicForMenusKeptBetweenThemAndWorldMusicByLevel()
    {
        var g = new Game();
        // World one is marked complete and its challenge bought, so Level21 of the second world
        // can be clicked on the map.
        g.Save("i\tCurrentWorld\t1", "i\tCurrentStep\t21", "i\tCurrentLevelWRL01\t20", "s\tWorldCompletedWRL01\tTRUE",
            "i\tChallengePurchasedCHA01\t1");
        string log = g.Play("click BtnPlay", "wait 1", "click BtnHome", "wait 1", "click BtnPlay", "wait 1", "click Level21",
            "click BtnLevelPlay", "wait 1", "click BtnPause", "click BtnExit", "click BtnExitConfirm", "wait 1");
        // Exactly one play line before BtnLevelPlay, although the script goes Map, Home and Map
        // again, so the menu music is not restarted between those screens.
        Assert.Single(Regex.Matches(log.Split("> click BtnLevelPlay")[0], @"\[music\] play"));
        // Level21 gets MusicaNeve, where Level1 in the first test gets MusicaGrama.
        Assert.Contains("[music] play MusicaNeve", Game.Output(log, "click BtnLevelPlay"));
        Assert.Contains("[music] play MusicaMenuprincipal", Game.Output(log, "click BtnExitConfirm"));
    }

    // Sign-in at start, a new best level posted, the board shows it; signed out, the board asks to sign in again.
    [Fact]
    public void LeaderboardSignsInPostsBestLevelAndShowsBoard()
    {
        var g = new Game();
        // The saved best is level 1, so winning Level2 is a new best and must be posted.
        g.Save("i\tCurrentLevelWRL01\t1", "i\tCurrentStep\t1");
        string log = g.Play("click BtnPlay", "wait 1", "click Level2", "click BtnLevelPlay", "wait 1",
            "swipe 520 800 -200 0", "wait 1", "swipe 200 800 0 -200", "wait 3", "click BtnNext", "wait 1", "click BtnHome",
            "wait 1", "click BtnLeaderboard");
        Assert.Contains("[social] signed in", log.Split("> click BtnPlay")[0]);
        Assert.Contains("[social] score 2 -> LEADERBOARD_ID_PLACEHOLDER", Game.Output(log, "wait 3"));
        Assert.Contains("[social] leaderboard LEADERBOARD_ID_PLACEHOLDER: 2", Game.Output(log, "click BtnLeaderboard"));

        var off = new Game();
        // This variable makes sign-in fail; clicking the leaderboard then retries, fails again and
        // shows no board.
        off.Env["SOCIAL_SIGNED_OUT"] = "1";
        string signedOut = off.Play("click BtnLeaderboard");
        Assert.Contains("[social] sign-in failed", signedOut.Split("> click BtnLeaderboard")[0]);
        Assert.Contains("[social] sign-in failed", Game.Output(signedOut, "click BtnLeaderboard"));
        Assert.DoesNotContain("[social] leaderboard", signedOut);
    }

    // SocialController.PostLevel: replaying a level does not post a best level that is not higher than the saved one.
    [Fact]
    public void LeaderboardNotPostedWhenLevelDoesNotImprove()
    {
        var g = new Game();
        // MaxLevel is already 2, so winning Level2 again gives 2, which is not higher, and nothing
        // may be posted.
        g.Save("i\tCurrentLevelWRL01\t2", "i\tCurrentStep\t2", "i\tMaxLevel\t2", "i\tLevelStars1_WRL01\t3",
            "i\tLevelTime1_WRL01\t2", "i\tLevelScore1_WRL01\t300");
        string log = g.Play("click BtnPlay", "wait 1", "click Level2", "click BtnLevelPlay", "wait 1",
            "swipe 520 800 -200 0", "wait 1", "swipe 200 800 0 -200", "wait 3");
        // The completion event proves the level was won, so the missing score line comes from the
        // level check and not from a lost game.
        Assert.Contains("[analytics] LevelCompleted", Game.Output(log, "wait 3"));
        Assert.DoesNotContain("[social] score", log);
    }

    // Restarting, exiting and completing a level send their events with level, lives, stars and time (the win panel's).
    [Fact]
    public void AnalyticsLevelRestartedExitedAndCompletedEvents()
    {
        string log = new Game().Play("click BtnPlay", "wait 1", "click Level1", "click BtnLevelPlay", "wait 1",
            "click BtnTutorialClose", "wait 2", "click BtnRestart", "wait 1", "click BtnPause", "click BtnExit",
            "click BtnExitConfirm", "wait 1", "click Level1", "click BtnLevelPlay", "wait 1", "swipe 200 720 200 0",
            "wait 1", "swipe 520 720 0 -200", "wait 3", "show LevelTime");
        // Time must be at least 1 after "wait 2"; lives drop by one per start, 4 at the restart
        // and 3 at the exit.
        Assert.Matches(@"\[analytics\] RestartLevel Level=Level\d+ Lives=4 Time=[1-9]\d*\n", Game.Output(log, "click BtnRestart"));
        Assert.Matches(@"\[analytics\] ExitLevel Level=Level\d+ Lives=3 Time=\d+\n", Game.Output(log, "click BtnExitConfirm"));
        // The event's Time must match the win panel: a panel reading "00:05" gives 5, so Time=5 is
        // expected.
        int seconds = int.Parse(Regex.Match(Game.Output(log, "show LevelTime"), "\"00:(\\d\\d)\"").Groups[1].Value);
        Assert.Matches(@"\[analytics\] LevelCompleted Level=Level\d+ Stars=3 Time=" + seconds + "\n", Game.Output(log, "wait 3"));
    }

    // The top panel shows on the map only; leaving the map clears its plus-button handlers.
    [Fact]
    public void SceneFlowTopPanelOnMapOnlyAndHandlersCleared()
    {
        // The first "show PanelTop" runs on the main screen, before the map has ever opened.
        string log = new Game().Play("show PanelTop", "click BtnPlay", "wait 1", "show Lifes", "click BtnHome",
            "wait 1", "show Coins", "click BtnPlay", "wait 1", "click BtnPlusCoins", "click Level1",
            "click BtnLevelPlay", "wait 1", "show TimeNewSpin", "prefs");
        Assert.DoesNotContain("PanelTop (", Game.Output(log, "show PanelTop"));
        Assert.Contains("Lifes (60,1230) \"5\"", Game.Output(log, "show Lifes"));
        Assert.DoesNotContain("Coins (", Game.Output(log, "show Coins"));
        // A single store update after two map visits shows the first visit's plus-button handler
        // was removed and not added twice.
        Assert.Single(Regex.Matches(Game.Output(log, "click BtnPlusCoins"), "update store"));
        Assert.DoesNotContain("TimeNewSpin (", Game.Output(log, "show TimeNewSpin"));
        // Entering the level from the map saves Map as the previous scene.
        Assert.Contains("s\tPreviousScene\tMap", Game.Output(log, "prefs"));
    }
}
