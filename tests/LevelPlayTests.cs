public class LevelPlayTests
{
    static readonly string[] OpenLevel2 = { "click BtnPlay", "wait 1", "click Level2", "click BtnLevelPlay", "wait 1" };

    // The map loads, a swipe slides to the wall, a blocked swipe only plays feedback, the win scores, saves and opens the next level.
    [Fact]
    public void PlayLevelSlidesToWallWinsAndOpensNextLevel()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t1", "i\tCurrentLevelWRL01\t1", "i\tLevelStars0_WRL01\t3");
        string log = g.Play(OpenLevel2.Concat(new[] { "swipe 520 800 0 200", "wait 1", "show Monster(",
            "swipe 520 800 -200 0", "wait 1", "show Monster(", "swipe 200 800 0 -200", "wait 2", "show LevelPoints", "prefs" }).ToArray());
        Assert.Contains("[map] 35 objects", log);
        string blocked = Game.Outputs(log, "swipe 520 800 0 200")[0];
        Assert.Contains("[sound] movimentonaopode", blocked);
        Assert.DoesNotContain("MOVE MONSTER", blocked);
        Assert.Contains("Monster(Clone) (520,800)", Game.Outputs(log, "show Monster(")[0]);
        Assert.Contains("Monster(Clone) (200,800)", Game.Outputs(log, "show Monster(")[1]);
        Assert.Contains("[anim] Stars: 3star", log);
        Assert.Contains("LevelPoints (360,680) \"+300\"", log);
        Assert.Contains("[social] score 2 -> ", log);
        string prefs = Game.After(log, "prefs");
        foreach (string kept in new[] { "LevelStars1_WRL01\t3", "LevelScore1_WRL01\t300", "CurrentLevelWRL01\t2", "CurrentStep\t2" })
            Assert.Contains("i\t" + kept + "\n", prefs);
    }

    // A hole drops the monster (shake, lose panel); a breakable box breaks; a teleporter sends it across; goo stops it at once and is used up.
    [Fact]
    public void LevelTilesHoleBreakableBoxTeleporterAndGoo()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t2", "i\tCurrentLevelWRL01\t2", "i\tTutorial3\t1");
        string log = g.Play("click BtnPlay", "wait 1", "click Level3", "click BtnLevelPlay", "wait 1",
            "swipe 200 800 0 -200", "wait 0.5", "show Finish", "wait 1", "show Monster(", "show PanelLose",
            "click BtnLoseRestart", "wait 1", "swipe 200 800 200 0", "wait 1", "swipe 360 800 200 0", "wait 1", "show Monster(");
        Assert.Contains("[sound] caindo", log);
        Assert.DoesNotContain("Finish(Clone) (520,480)", Game.Outputs(log, "show Finish")[0]);
        Assert.DoesNotContain("Monster(Clone)", Game.Outputs(log, "show Monster(")[0]);
        Assert.Contains("PanelLose (360,640)", log);
        Assert.Contains("[anim] BreakBox(Clone): break", log);
        Assert.Contains("Monster(Clone) (520,800)", Game.Outputs(log, "show Monster(")[1]);

        g.Save("i\tCurrentStep\t3", "i\tCurrentLevelWRL01\t3");
        log = g.Play("click BtnPlay", "wait 1", "click Level4", "click BtnLevelPlay", "wait 1", "show Gosma(",
            "swipe 200 880 200 0", "wait 2", "show Monster(", "swipe 200 720 0 -200", "wait 1",
            "swipe 200 400 200 0", "wait 1", "show Monster(", "show Gosma(");
        Assert.Contains("[sound] teletransporte", log);
        Assert.Contains("Monster(Clone) (200,720)", Game.Outputs(log, "show Monster(")[0]);
        Assert.Contains("\nGosma(Clone) (360,400)", Game.Outputs(log, "show Gosma(")[0]);
        Assert.Contains("Monster(Clone) (360,400)", Game.Outputs(log, "show Monster(")[1]);
        Assert.DoesNotContain("\nGosma(Clone)", Game.Outputs(log, "show Gosma(")[1]);
    }

    // Pause ignores swipes, resume, restart takes a life, next level gives one back and opens the next window; restart with no life opens the life store, exit goes to the map.
    [Fact]
    public void LevelControlsPauseRestartNextAndExit()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t1", "i\tCurrentLevelWRL01\t1", "i\tLevelStars0_WRL01\t3", "i\tPlayerLifes\t3", "i\tFirstTimeOutOfLives\t1");
        string log = g.Play(OpenLevel2.Concat(new[] { "click BtnPause", "show PanelPause", "swipe 520 800 -200 0", "wait 1",
            "show Monster(", "click BtnResume", "swipe 520 800 -200 0", "wait 1", "show Monster(", "click BtnRestart", "wait 1",
            "show Monster(", "swipe 520 800 -200 0", "wait 1", "swipe 200 800 0 -200", "wait 2", "prefs",
            "click BtnNext", "wait 3", "show LevelName", "show Lifes" }).ToArray());
        string[] monster = Game.Outputs(log, "show Monster(");
        Assert.Contains("PanelPause (360,640)", log);
        Assert.Contains("Monster(Clone) (520,800)", monster[0]);
        Assert.Contains("Monster(Clone) (200,800)", monster[1]);
        Assert.Contains("Monster(Clone) (520,800)", monster[2]);
        Assert.Contains("i\tPlayerLifes\t1\n", Game.After(log, "prefs"));
        Assert.Contains("LevelName (360,960) \"Level 3\"", log);
        Assert.Contains("Lifes (60,1230) \"2\"", log);

        g.Save("i\tPlayerLifes\t1");
        log = g.Play(OpenLevel2.Concat(new[] { "click BtnRestart", "show PanelLifeStore",
            "click BtnPause", "click BtnExit", "click BtnExitConfirm", "wait 1", "show BtnHome" }).ToArray());
        Assert.Contains("PanelLifeStore (360,640)", log);
        Assert.Contains("BtnHome (80,80) [on]", log);
    }

    // The tutorial shows the first time, the help button appears once passed and reopens it; a hint spends one Hints and only the hinted swipe moves.
    [Fact]
    public void TutorialOnceThenHelpAndHintGuidesSwipe()
    {
        var g = new Game();
        string[] open = { "click BtnPlay", "wait 1", "click Level1", "click BtnLevelPlay", "wait 1", "show PanelTutorial0", "show BtnHelp" };
        string log = g.Play(open.Concat(new[] { "click BtnTutorialClose", "show BtnHelp", "click BtnHelp", "show PanelTutorial0",
            "click BtnTutorialClose", "click BtnHint", "show Hint", "swipe 200 720 0 -200", "wait 1", "show Monster(",
            "swipe 200 720 200 0", "wait 1", "show Monster(", "prefs" }).ToArray());
        Assert.Contains("PanelTutorial0 (360,640)", Game.Outputs(log, "show PanelTutorial0")[0]);
        Assert.DoesNotContain("BtnHelp (", Game.Outputs(log, "show BtnHelp")[0]);
        Assert.Contains("BtnHelp (640,1200) [on]", Game.Outputs(log, "show BtnHelp")[1]);
        Assert.Contains("PanelTutorial0 (360,640)", Game.Outputs(log, "show PanelTutorial0")[1]);
        Assert.Contains("HintRight (", Game.After(log, "show Hint"));
        Assert.Contains("Monster(Clone) (200,720)", Game.Outputs(log, "show Monster(")[0]);
        Assert.Contains("Monster(Clone) (520,720)", Game.Outputs(log, "show Monster(")[1]);
        Assert.Contains("i\thints\t2\n", Game.After(log, "prefs"));

        log = g.Play(open);
        Assert.DoesNotContain("PanelTutorial0 (", log);
        Assert.Contains("BtnHelp (640,1200) [on]", log);
    }

    // The goo button opens placing mode, a tap on a goo tile places goo and uses one; with none left the store opens; off in the first steps.
    [Fact]
    public void GooPlacedOnTappedTileAndUsedUp()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t3", "i\tCurrentLevelWRL01\t3", "i\tgoo\t1");
        string log = g.Play(OpenLevel2.Concat(new[] { "click BtnGoo", "show BtnGoo", "show PanelGoo", "show BtnHint",
            "tap 200 800", "tap 390 735", "wait 0.1", "show Gosma(", "wait 3", "tap 390 735", "wait 0.1", "show Gosma(", "show GooLeft",
            "click BtnGoo", "wait 0.5", "show PanelStore", "show PanelGoo", "prefs" }).ToArray());
        Assert.Contains("BtnGoo (200,80) [on] sprite=cancel", log);
        Assert.Contains("PanelGoo (360,160)", Game.Outputs(log, "show PanelGoo")[0]);
        Assert.Contains("BtnHint (520,80) [off]", log);
        // A tap that missed holds touches back for 3 s; the goo then goes on the tapped tile's centre, which stays put.
        Assert.DoesNotContain("\nGosma(Clone)", Game.Outputs(log, "show Gosma(")[0]);
        Assert.Contains("\nGosma(Clone) (360,720)", Game.Outputs(log, "show Gosma(")[1]);
        Assert.Contains("TileGosma(Clone) (360,720)", Game.Outputs(log, "show Gosma(")[1]);
        Assert.Contains("GooLeft (240,60) \"0\"", log);
        Assert.Contains("PanelStore (360,640)", log);
        Assert.DoesNotContain("PanelGoo (", Game.Outputs(log, "show PanelGoo")[1]);
        Assert.Contains("i\tgoo\t0\n", Game.After(log, "prefs"));

        g = new Game();
        g.Save("i\tCurrentStep\t1", "i\tCurrentLevelWRL01\t1", "i\tLevelStars0_WRL01\t3");
        Assert.Contains("BtnGoo is not interactable", g.Play(OpenLevel2.Append("click BtnGoo").ToArray()));
    }

    // On a replay, stars come from whole seconds per move (<= 5: 3, <= 10: 2, else 1), the better record is kept and only the points gained are given.
    [Fact]
    public void ReplayStarsBySecondsPerMoveKeepBestRecord()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t3", "i\tCurrentLevelWRL01\t3", "i\tLevelStars0_WRL01\t3", "i\tLevelStars1_WRL01\t3",
            "i\tLevelStars2_WRL01\t1", "i\tLevelTime2_WRL01\t50", "i\tLevelScore2_WRL01\t100");
        foreach (var (wait, stars, points, record) in new[] { (29, 2, 100, "2 31 200"), (32, 1, 0, "2 31 200"), (14, 3, 100, "3 16 300") })
        {
            string log = g.Play("click BtnPlay", "wait 1", "click Level3", "click BtnLevelPlay", "wait " + wait, "swipe 200 800 200 0",
                "wait 1", "swipe 360 800 200 0", "wait 1", "swipe 520 800 0 -200", "wait 2", "show LevelPoints", "prefs");
            Assert.Contains("[anim] Stars: " + stars + "star", log);
            Assert.Contains("LevelPoints (360,680) \"+" + points + "\"", log);
            string[] r = record.Split(' '), prefs = Game.After(log, "prefs").Split('\n');
            Assert.Equal(r, new[] { "Stars", "Time", "Score" }.Select(k => prefs.First(l => l.Contains("\tLevel" + k + "2_WRL01\t")).Split('\t')[2]));
        }
    }

    // A first clear gives full stars up to step 2 however slow; from step 3 the newest level counts the time kept from earlier sessions.
    [Fact]
    public void FirstClearFullStarsInFirstStepsThenSavedTimeCounts()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t2", "i\tCurrentLevelWRL01\t2", "i\tTutorial3\t1");
        string log = g.Play("click BtnPlay", "wait 1", "click Level3", "click BtnLevelPlay", "wait 40", "swipe 200 800 200 0",
            "wait 1", "swipe 360 800 200 0", "wait 1", "swipe 520 800 0 -200", "wait 2", "show LevelPoints");
        Assert.Contains("[anim] Stars: 3star", log);
        Assert.Contains("LevelPoints (360,680) \"+300\"", log);

        g.Save("i\tOpenedLastLevel\t1", "f\tCurrentLevelTime\t100");
        log = g.Play("click BtnPlay", "wait 1", "click Level4", "click BtnLevelPlay", "wait 1", "swipe 200 880 200 0", "wait 2",
            "swipe 200 720 0 -200", "wait 1", "swipe 200 400 200 0", "wait 2", "swipe 360 400 0 200", "wait 2", "show LevelPoints", "prefs");
        Assert.Contains("[anim] Stars: 1star", log);
        Assert.Contains("LevelPoints (360,680) \"+100\"", log);
        Assert.Contains("i\tLevelTime3_WRL01\t106\n", Game.After(log, "prefs"));
    }

    // A paid hint guides the rest of the solution for free and a second press spends nothing; with no Hints item the store opens.
    [Fact]
    public void HintsSpendOnceAndOpenStoreWhenNone()
    {
        var g = new Game();
        g.Save("i\tTutorial0\t1", "i\thints\t1");
        string log = g.Play("click BtnPlay", "wait 1", "click Level1", "click BtnLevelPlay", "wait 1", "click BtnHint", "click BtnHint",
            "wait 0.5", "show PanelStore", "swipe 200 720 200 0", "wait 1", "show Hint", "swipe 520 720 0 -200", "wait 2", "prefs",
            "click BtnNext", "wait 3", "click BtnLevelPlay", "wait 1", "click BtnHint", "wait 0.5", "show PanelStore", "show Hint");
        Assert.DoesNotContain("PanelStore (", Game.Outputs(log, "show PanelStore")[0]);
        Assert.Contains("HintDown (", Game.Outputs(log, "show Hint")[0]);
        Assert.Equal(2, Game.Output(log, "swipe 520 720 0 -200").Split("MOVE MONSTER").Length);
        Assert.Contains("[anim] Stars: 3star", log);
        Assert.Contains("i\thints\t0\n", Game.After(log, "prefs"));
        Assert.Contains("PanelStore (360,640)", Game.Outputs(log, "show PanelStore")[1]);
        Assert.DoesNotContain("\nHint", Game.Outputs(log, "show Hint")[1]);
    }
}
