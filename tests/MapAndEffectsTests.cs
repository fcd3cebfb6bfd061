public class MapAndEffectsTests
{
    // Level buttons show the global number and stars and open when reached or completed; the window shows the level, time and stars; Play takes a life; with none, free lives once, then the life store.
    [Fact]
    public void WorldMapButtonsLevelWindowAndLives()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t2", "i\tCurrentLevelWRL01\t2", "i\tLevelStars0_WRL01\t3", "i\tLevelStars1_WRL01\t1",
            "i\tLevelTime1_WRL01\t75", "i\tLevelStars0_WRL02\t2");
        string log = g.Play("click BtnPlay", "wait 1", "show Level", "show Star", "show Text", "click Level2",
            "show LevelName", "show LevelTime", "show Star", "click BtnLevelPlay", "wait 1", "prefs");
        foreach (string b in new[] { "Level1 (160,150) [on]", "Level3 (420,370) [on]", "Level4 (550,480) [off]",
            "Level21 (160,2460) [on]", "Level22 (290,2570) [off]", "Text (160,2460) \"21\"", "LevelName (360,960) \"Level 2\"",
            "LevelTime (360,900) \"01:15\"", "[map] 35 objects" })
            Assert.Contains(b, log);
        string[] stars = Game.Outputs(log, "show Star");
        Assert.Contains("Star1 (260,220)", stars[0]);
        Assert.DoesNotContain("Star2 (290,220)", stars[0]);
        Assert.Contains("Star2 (160,2420)", stars[0]);
        Assert.DoesNotContain("Star3 (190,2420)", stars[0]);
        Assert.Contains("Star1 (280,1040)", stars[1]);
        Assert.DoesNotContain("Star2 (360,1060)", stars[1]);
        Assert.Contains("i\tPlayerLifes\t4\n", Game.After(log, "prefs"));

        g.Save("i\tPlayerLifes\t0", "s\tPreviousScene\tCompletedLevel");
        log = g.PlayScene("Map", "wait 3", "click BtnLevelPlay", "show PanelFreeLives", "click BtnFreeLives", "wait 1", "show Lifes");
        Assert.Contains("PanelFreeLives (360,640)", log);
        Assert.Contains("Lifes (60,1230) \"5\"", Game.After(log, "show Lifes"));

        g.Save("i\tPlayerLifes\t0", "s\tPreviousScene\tCompletedLevel");
        log = g.PlayScene("Map", "wait 3", "click BtnLevelPlay", "show PanelLifeStore", "click BtnLevelClose", "click Level1", "show PanelOutoflives");
        Assert.Contains("PanelLifeStore (360,640)", log);
        Assert.Contains("PanelOutoflives (360,640)", log);
    }

    // Clouds spawn and are recycled; the world's particles; a tap on a wall next to a monster plays the block effect; tile hints while placing goo; the kick and trail of a swipe.
    [Fact]
    public void EffectsCloudsParticlesBlockKickAndTrail()
    {
        var g = new Game();
        string log = g.Play("wait 3", "show Cloud", "wait 60", "show Cloud");
        foreach (string clouds in Game.Outputs(log, "show Cloud"))
            Assert.InRange(clouds.Split('\n').Count(l => l.StartsWith("Cloud") && !l.StartsWith("CloudSpawner")), 1, 3);

        g.Save("i\tCurrentStep\t3", "i\tCurrentLevelWRL01\t3");
        log = g.Play("click BtnPlay", "wait 1", "click Level2", "click BtnLevelPlay", "wait 1", "show Particles", "tap 600 800",
            "tap 120 400", "show sprite", "click BtnGoo", "wait 0.1", "show sprite", "click BtnGoo", "wait 0.1", "show sprite",
            "swipe 520 800 -200 0", "show Trail");
        Assert.Contains("ParticlesGreen (", log);
        Assert.DoesNotContain("ParticlesSnow (", log);
        Assert.Contains("[anim] BlockEffect: play", Game.Outputs(log, "tap 600 800")[0]);
        Assert.DoesNotContain("BlockEffect", Game.Outputs(log, "tap 120 400")[0]);
        string[] tiles = Game.Outputs(log, "show sprite");
        Assert.DoesNotContain("sprite (", tiles[0] + tiles[2]);
        foreach (string tile in new[] { "(280,640)", "(360,640)", "(440,640)", "(360,560)" })
            Assert.Contains("sprite " + tile, tiles[1]);
        Assert.Contains("[anim] KickEffect: Left", log);
        Assert.Contains("Trail(Clone) (520,800)", log);
    }

    // A level's step is world * 21 + level, so a world's challenge step keeps the next world shut and skips the next-level window.
    [Fact]
    public void StepsOpenLevelsAcrossWorlds()
    {
        var g = new Game();
        g.Save("i\tCurrentStep\t20", "i\tCurrentLevelWRL01\t20", "s\tWorldCompletedWRL01\tTRUE", "s\tPreviousScene\tCompletedLevel");
        string log = g.PlayScene("Map", "wait 3", "show Level2", "show PanelLevel");
        Assert.Contains("Level20 (550,2240) [on]", log);
        Assert.Contains("Level21 (160,2460) [off]", log);
        Assert.DoesNotContain("PanelLevel (", log);
    }
}
