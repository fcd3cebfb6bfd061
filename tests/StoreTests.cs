public class StoreTests
{
    // The store sells with coins: prices, Owned and Unavailable, buttons on only when affordable; leaving asks a rating once.
    [Fact]
    public void StoreBuysWithCoins()
    {
        var g = new Game();
        g.Save("i\tPlayerCoins\t700");
        var s = g.Play("wait 5", "click BtnPlay", "click BtnStore", "wait 1", "show", "click BtnBuyCoelho", "click BtnBuyGoo", "wait 1", "show",
            "click BtnStoreBack", "show Panel", "click BtnRateLater", "click BtnStore", "wait 1", "click BtnStoreBack", "show PanelRate").Split("\n> ");
        Assert.Contains("BtnBuyCoelho (560,990) [on]\nPrice (540,990) \"500\"", s[5]);
        Assert.Contains("BtnBuyGangster (560,840) [off]\nPrice (540,840) \"1000\"", s[5]);
        Assert.Contains("BtnBuyDiabinho (560,940) [off]\nPrice (540,940) \"Unavailable\"", s[5]);
        Assert.Contains("BtnBuyTricornio (560,190) [off]\nPrice (540,190) \"Owned\"", s[5]);
        Assert.Contains("Coins (330,1230) \"100\"", s[9]);
        Assert.Contains("BtnBuyCoelho (560,990) [off]\nPrice (540,990) \"Owned\"", s[9]);
        Assert.Contains("BtnBuyGoo (560,1100) [on]", s[9]);
        Assert.Contains("BtnBuyBaby (560,1040) [off]\nPrice (540,1040) \"150\"", s[9]);
        Assert.DoesNotContain("PanelStore (", s[11]);
        Assert.Contains("PanelRate (360,640)", s[11]);
        Assert.DoesNotContain("PanelRate (", s[16]);
    }

    // Coins, goo and bought monsters are saved and come back at the next launch.
    [Fact]
    public void StoreBalancesRestoredAtNextLaunch()
    {
        var g = new Game();
        g.Save("i\tPlayerCoins\t700");
        g.Play("wait 5", "click BtnPlay", "click BtnStore", "wait 1", "click BtnBuyBaby", "click BtnBuyGoo");
        var log = g.Play("wait 5", "click BtnPlay", "click BtnStore", "wait 1", "show", "click Level1", "click BtnLevelPlay", "wait 1", "show GooLeft");
        Assert.Contains("Coins (330,1230) \"450\"", log);
        Assert.Contains("Price (540,1040) \"Owned\"", log);
        Assert.Contains("GooLeft (240,60) \"6\"", log);
    }

    // The starter monster is owned; the level unlocks its own tier (45: Mumia, Pirata, Reilouco), not the next.
    [Fact]
    public void StoreUnlockTierByLevel()
    {
        var g = new Game();
        g.Save("i\tCurrentWorld\t2", "i\tCurrentStep\t47", "i\tCurrentLevelWRL03\t5", "i\tPlayerCoins\t1000");
        var log = g.Play("wait 5", "click BtnPlay", "click BtnStore", "wait 1", "show");
        foreach (var y in new[] { 690, 540, 440 })
            Assert.Contains($"[on]\nPrice (540,{y}) \"1000\"", log);
        Assert.Contains("Price (540,240) \"Unavailable\"", log);
        Assert.Contains("Price (540,190) \"Owned\"", log);
    }

    // The equipped monster is centred; a centred owned one is equipped with Play on, a locked one turns Play off.
    [Fact]
    public void MonsterPickerEquipsOwnedAndLockedTurnsPlayOff()
    {
        var g = new Game();
        g.Save("i\tmonster_baby\t1");
        var s = g.Play("click BtnPlay", "click Level1", "wait 1", "show Pick", "show MonsterMain", "click PickBaby", "wait 1",
            "show BtnLevelPlay", "click PickCoelho", "wait 1", "show MonsterMain", "show BtnLevelPlay",
            "click BtnLevelClose", "click Level1", "wait 1", "show PickBaby", "show BtnLevelPlay").Split("\n> ");
        Assert.Contains("PickTricornio (360,600)", s[4]);
        Assert.Contains("sprite=monster_tricornio", s[5]);
        Assert.Contains("BtnLevelPlay (360,380) [on]", s[8]);
        Assert.Contains("sprite=monster_coelho", s[11]);
        Assert.Contains("BtnLevelPlay (360,380) [off]", s[12]);
        Assert.Contains("PickBaby (360,600)", s[16]);
        Assert.Contains("BtnLevelPlay (360,380) [on]", s[17]);
    }

    // The coin counter follows the balance; 100 free coins are given; its plus button opens the store.
    [Fact]
    public void CoinCounterFollowsBalanceFreeCoinsAndPlusButton()
    {
        var g = new Game();
        g.Save("i\tPlayerCoins\t250");
        var s = g.Play("wait 5", "click BtnPlay", "show Coins", "click BtnFree100Coins", "wait 1", "show Coins",
            "click BtnPlusCoins", "wait 1", "show PanelStore", "click BtnStoreBack", "click BtnFree100Coins", "wait 0.2", "click BtnHome",
            "wait 1", "click BtnPlay", "wait 1", "show Coins").Split("\n> ");
        Assert.Contains("Coins (330,1230) \"250\"", s[3]);
        Assert.Contains("Coins (330,1230) \"350\"", s[6]);
        Assert.Contains("PanelStore (360,640)", s[9]);
        // The counter hidden while it counts shows the whole amount when it is back.
        Assert.Contains("Coins (330,1230) \"450\"", s[17]);
        Assert.Contains("i\tPlayerCoins\t450", g.Play("prefs"));
    }
}
