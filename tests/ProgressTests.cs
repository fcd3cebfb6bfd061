public class ProgressTests
{
    static readonly string[] AtChallenge1 = { "i\tCurrentStep\t20", "i\tCurrentLevelWRL01\t20", "s\tWorldCompletedWRL01\tTRUE", "i\tGift0\t1" };

    static string Ago(int seconds) => "s\tSaveTime\t" + DateTime.UtcNow.AddSeconds(-seconds).Ticks;

    // The challenge opens after world 1; its first level costs a life and, won, leads to the second.
    [Fact]
    public void ChallengeLevelsPlayInOrder()
    {
        var g = new Game();
        g.Save(AtChallenge1);
        var s = g.Play("click BtnPlay", "wait 1", "show Challenge1", "click Challenge1", "click BtnChallengePlay", "wait 1", "prefs",
            "swipe 280 720 150 0", "wait 1", "swipe 440 720 0 -150", "wait 3", "show ChallengeMarker").Split("\n> ");
        Assert.Contains("Challenge1 (360,2350) [on]", s[3]);
        Assert.Contains("i\tPlayerLifes\t4", s[7]);
        Assert.Contains("ChallengeMarker2", s[12]);
        Assert.DoesNotContain("ChallengeMarker1", s[12]);
    }

    // The button stays shut before the world is completed; the last challenge level opens the next world, whose first level is won.
    [Fact]
    public void ChallengeLastLevelOpensNextWorld()
    {
        Assert.Contains("Challenge1 (360,2350) [off]", new Game().Play("click BtnPlay", "show Challenge1"));
        var g = new Game();
        g.Save(AtChallenge1);
        g.Save("i\tCurrentChaLevelCHA01\t3");
        var log = g.Play("click BtnPlay", "wait 1", "click Challenge1", "click BtnChallengePlay", "wait 1",
            "swipe 200 720 0 -150", "wait 1", "swipe 200 560 150 0", "wait 4", "show L", "prefs",
            "click BtnLevelPlay", "wait 1", "swipe 320 640 200 0", "wait 2", "show LevelPoints");
        Assert.Contains("Challenge completed CHA01", log);
        Assert.Contains("Level21 (160,2460) [on]", log);
        Assert.Contains("Level22 (290,2570) [off]", log);
        Assert.Contains("LevelName (360,960) \"Level 21\"", log);
        Assert.Contains("i\tCurrentWorld\t1", Game.Output(log, "prefs"));
        Assert.Contains("LevelPoints (360,680) \"+300\"", Game.Output(log, "show LevelPoints"));
        Assert.Contains("Challenge1 (360,2350) [off]", g.Play("click BtnPlay", "show Challenge1"));
    }

    // Paying 2000 coins skips the challenge from either button; short of coins neither button does anything.
    [Fact]
    public void ChallengeBoughtWithCoins()
    {
        foreach (var (button, coins, left, skipped) in new[] { ("BtnChallengeBuy", 200, "200", false),
            ("BtnChallengeBuy", 2500, "500", true), ("BtnBuyChallenge", 200, "200", false), ("BtnBuyChallenge", 2500, "500", true) })
        {
            var g = new Game();
            g.Save(AtChallenge1);
            g.Save("i\tPlayerCoins\t" + coins);
            var log = g.Play("click BtnPlay", "wait 1", "click Challenge1", "click " + button, "wait 3", "show Coins", "show Level21");
            Assert.Contains("Coins (330,1230) \"" + left + "\"", log);
            Assert.Contains("Level21 (160,2460) " + (skipped ? "[on]" : "[off]"), log);
        }
    }

    // The life count and its countdown; a life refills when the countdown ends, up to "MAX".
    [Fact]
    public void LivesCountDownAndRefill()
    {
        var g = new Game();
        g.Save("i\tPlayerLifes\t4", "f\tTimeNewLife\t3");
        var s = g.Play("click BtnPlay", "wait 0.5", "show Lif", "wait 3", "show Lif").Split("\n> ");
        Assert.Contains("Lifes (60,1230) \"4\"", s[3]);
        Assert.Matches("TimeNewLife \\(130,1230\\) \"00:0[12]\"", s[3]);
        Assert.Contains("Lifes (60,1230) \"5\"", s[5]);
        Assert.Contains("TimeNewLife (130,1230) \"MAX\"", s[5]);
    }

    // Time passed while the game was closed refills lives and runs the countdown, never beyond the maximum.
    [Fact]
    public void LivesRefillAcrossRestart()
    {
        var g = new Game();
        g.Save("i\tPlayerLifes\t2", "f\tTimeNewLife\t100", Ago(200));
        var log = g.Play("click BtnPlay", "show Lif");
        Assert.Contains("Lifes (60,1230) \"3\"", log);
        Assert.Matches("TimeNewLife \\(130,1230\\) \"28:1\\d\"", log);
        g.Save("i\tPlayerLifes\t2", Ago(20000));
        log = g.Play("click BtnPlay", "show Lif");
        Assert.Contains("Lifes (60,1230) \"5\"", log);
        Assert.Contains("TimeNewLife (130,1230) \"MAX\"", log);
    }

    // Lives can be bought only at zero (the life store adds one); the free-lives offer (a restart at zero) gives five.
    [Fact]
    public void BuyLivesOnlyAtZeroAndFreeLives()
    {
        var g = new Game();
        g.Save("i\tPlayerLifes\t0", "i\tFirstTimeOutOfLives\t1");
        var s = g.Play("click BtnPlay", "click BtnPlusLifes", "wait 1", "show BtnBuyLives", "click BtnBuyLives",
            "click BtnAddLife", "wait 1", "show Lifes", "show BtnBuyLives").Split("\n> ");
        Assert.Contains("BtnBuyLives (360,560) [on]", s[4]);
        Assert.Contains("Lifes (60,1230) \"1\"", s[8]);
        Assert.Contains("BtnBuyLives (360,560) [off]", s[9]);
        g = new Game();
        g.Save("i\tPlayerLifes\t1");
        var log = g.Play("click BtnPlay", "click Level1", "click BtnLevelPlay", "wait 1", "click BtnRestart", "click BtnFreeLives", "prefs");
        Assert.Contains("i\tPlayerLifes\t5", log);
    }

    // At level 20 a gift gives one monster of its tier once; Facebook and video give theirs; closing asks a rating.
    [Fact]
    public void GiftAtLevel20GivesMonsterOfItsTierOnce()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t20", "i\tCurrentLevelWRL01\t20", "s\tWorldCompletedWRL01\tTRUE");
        var log = g.Play("wait 5", "click BtnPlay", "click BtnGift2", "click BtnGiftFacebook", "click BtnGiftVideo", "show BtnGift",
            "click BtnGiftClose", "show PanelRate", "click BtnStore", "wait 1", "show Price");
        var tier = new[] { ("diabinho", "940"), ("gelo", "790"), ("rosa", "290") }.Single(t => log.Contains("MonsterGift2: monster_" + t.Item1));
        Assert.Contains("BtnGift1 (200,640) [off]", log);
        Assert.Contains("PanelRate (", Game.After(log, "show PanelRate"));
        var prices = Game.After(log, "show Price");
        Assert.Contains("Price (540," + tier.Item2 + ") \"Owned\"", prices);
        Assert.Contains("Price (540,590) \"Owned\"", prices);
        Assert.Contains("Price (540,640) \"Owned\"", prices);
        Assert.Equal(4, prices.Split("\"Owned\"").Length - 1);
        Assert.DoesNotContain("PanelGift (", g.Play("click BtnPlay", "show PanelGift"));
    }

    // Levels 40, 60 and 80 each give a monster of their own tier and mark their gift; only 40 also asks a rating.
    [Fact]
    public void GiftsByLevel()
    {
        foreach (var (world, gift, ids, rate) in new[] { (2, 1, "mumia|pirata|reilouco", true),
            (3, 2, "ghost|unicornio|zumbi", false), (4, 3, "et|rapper|robo", false) })
        {
            var g = new Game();
            g.Save("i\tCurrentWorld\t" + world, "i\tCurrentStep\t" + world * 21);
            var log = g.Play("click BtnPlay", "click BtnGift1", "click BtnGiftClose", "show PanelRate", "prefs");
            Assert.Matches("MonsterGift1: monster_(" + ids + ")\n", log);
            Assert.Contains("i\tGift" + gift + "\t1", log);
            Assert.Equal(rate, Game.After(log, "show PanelRate").Contains("PanelRate ("));
        }
    }

    // The first spin opens the free roulette, the next the video one; the countdown ends in "SPIN!".
    [Fact]
    public void RouletteFreeSpinThenVideoAndCountdown()
    {
        var g = new Game();
        g.Save("i\tTimeNewRoulette\t3");
        var s = g.Play("click BtnPlay", "wait 0.5", "show TimeNewSpin", "click BtnSpin", "show Roulette", "click BtnRouletteClose",
            "click BtnSpin", "show PanelVideoRoulette", "wait 3", "show TimeNewSpin").Split("\n> ");
        Assert.Matches("TimeNewSpin \\(600,1230\\) \"00:0[12]\"", s[3]);
        Assert.Contains("PanelRoulette (360,640)", s[5]);
        Assert.DoesNotContain("PanelVideoRoulette (", s[5]);
        Assert.Contains("PanelVideoRoulette (360,640)", s[8]);
        Assert.Contains("TimeNewSpin (600,1230) \"SPIN!\"", s[10]);
    }

    // The roulette countdown runs while the game is closed and shows hours from one hour on.
    [Fact]
    public void RouletteCountdownAcrossRestart()
    {
        var g = new Game();
        g.Save("i\tTimeNewRoulette\t7325", Ago(3600));
        Assert.Matches("TimeNewSpin \\(600,1230\\) \"1:0[12]:\\d\\d\"", g.Play("click BtnPlay", "show TimeNewSpin"));
        g = new Game();
        g.Save("i\tTimeNewRoulette\t3602");
        Assert.Contains("TimeNewSpin (600,1230) \"1:00:00\"", g.Play("click BtnPlay", "show TimeNewSpin"));
    }
}
