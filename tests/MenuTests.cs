/*
 * Runs the game host through Game with scripted commands and checks its log: the notification
 * sample scene, the launch reminder, the main menu's panels and switches, and language choice.
 * Game.Output keeps only what the last run of a command printed and matches commands by prefix, so
 * several checks use a shorter command ("show Notif") to tell a later listing from an earlier one.
 * A second Play on the same Game reuses its prefs file, which is how saved choices are checked.
 */
using System.Text.RegularExpressions;

public class MenuTests
{
    // The sample's welcome notification, then its three GUI buttons reach the notification centre.
    [Fact]
    public void NotificationPluginSampleSendsClearsAndNumbers()
    {
        // The taps hit the points that the GUI lines report for the three buttons, top to bottom
        // 1160, 1070 and 980.
        string log = new Game().PlayScene("NotificationTest", "show", "tap 360 1160", "tap 360 1070", "tap 360 980");
        Assert.Contains("[notification] scheduled in 0s: Welcome to the application!", log);
        Assert.Contains("GUI \"Send Notification\" (360,1160)", log);
        Assert.Contains("GUI \"Clear Notification\" (360,1070)", log);
        Assert.Contains("GUI \"Select number of notifications\" (360,980)", log);
        Assert.Contains("[notification] scheduled in 30s: MoonlightNotificationPlugin, which allows",
            Game.Output(log, "tap 360 1160"));
        Assert.Contains("[notification] cleared 2", Game.Output(log, "tap 360 1070"));
        Assert.Contains("[notification] badge 5", Game.Output(log, "tap 360 980"));
    }

    // The reminder is scheduled an hour after launch, and not when notifications are switched off.
    [Fact]
    public void ReminderScheduledAnHourAfterLaunchUnlessSwitchedOff()
    {
        Assert.Contains("[notification] scheduled in 3600s: Filled lives, ",
            new Game().Play("wait 1"));
        var off = new Game();
        // Leaves notifications switched off before the game starts, in the tab-separated type,
        // key, value form that the prefs command prints.
        off.Save("i\tNotificationsActive\t0");
        Assert.DoesNotContain("[notification]", off.Play("wait 1"));
    }

    // Panels open and close, the notifications switch flips its icon and is saved, restore gives nothing, Play loads the map.
    [Fact]
    public void MainMenuPanelsNotificationsRestoreAndPlay()
    {
        var g = new Game();
        string log = g.Play("click BtnOptions", "show PanelOptions", "click BtnLanguages", "show PanelLanguages",
            "click BtnLanguagesClose", "click BtnCredits", "show PanelCredits", "click BtnCreditsClose",
            "show Notifications", "click BtnNotifications", "show Notif", "click BtnRestore", "prefs",
            "click BtnOptionsClose", "show Panel", "click BtnPlay", "wait 1", "show Level1", "click BtnStore", "wait 1", "show Price");
        Assert.Contains("PanelOptions (360,640)", Game.Output(log, "show PanelOptions"));
        Assert.Contains("PanelLanguages (360,640)", Game.Output(log, "show PanelLanguages"));
        Assert.Contains("PanelCredits (360,640)", Game.Output(log, "show PanelCredits"));
        // Each output begins with the command itself and no newline, so this only finds a listed
        // object whose line starts with Panel, and there must be none once Options is closed.
        Assert.DoesNotContain("\nPanel", Game.Output(log, "show Panel"));
        Assert.Contains("NotificationsOn (", Game.Output(log, "show Notifications"));
        Assert.DoesNotContain("NotificationsOff (", Game.Output(log, "show Notifications"));
        // Output also matches the earlier "show Notifications" by prefix, but it takes the last
        // run, which follows the switch click.
        Assert.Contains("NotificationsOff (", Game.Output(log, "show Notif"));
        Assert.DoesNotContain("NotificationsOn (", Game.Output(log, "show Notif"));
        string prefs = Game.Output(log, "prefs");
        Assert.Contains("i\tNotificationsActive\t0", prefs);
        Assert.DoesNotContain("PlayerCoins", prefs);
        // Exactly one price text in the store reads Owned.
        Assert.Single(Regex.Matches(Game.Output(log, "show Price"), "\"Owned\""));
        Assert.Contains("Level1 (", Game.Output(log, "show Level1"));

        // Same Game means the same prefs file, so this session starts with notifications saved as
        // off.
        string again = g.Play("click BtnOptions", "show Notifications");
        Assert.Contains("NotificationsOff (", Game.Output(again, "show Notifications"));
        Assert.DoesNotContain("NotificationsOn (", Game.Output(again, "show Notifications"));
    }

    // The device's language at launch, then a chosen one changes the looked-up texts, the icon, and is kept.
    [Fact]
    public void LanguageFromDeviceThenChosenOneIsUsedAndSaved()
    {
        var g = new Game();
        // Set after PlayScene applies its defaults, so it overrides the en_US value.
        g.Env["LANG"] = "fr_FR.UTF-8";
        string log = g.Play("click BtnPlay", "wait 1", "click Level1", "show LevelName", "click BtnHome", "wait 1",
            "click BtnOptions", "click BtnLanguages", "wait 0.2", "show Image Selected", "click BtnLang_it",
            "show Image Sel", "click BtnPlay", "wait 1", "click Level1", "show LevelNam");
        Assert.Contains("LevelName (360,960) \"Niveau 1\"", Game.Output(log, "show LevelName"));
        // Matches the command line and then exactly one listed object, the fr selection marker, so
        // no other language shows as selected.
        Assert.Matches("^[^\n]*\nImage Selected fr \\([^\n]*\n?$", Game.Output(log, "show Image Selected"));
        Assert.Matches("^[^\n]*\nImage Selected it \\([^\n]*\n?$", Game.Output(log, "show Image Sel"));
        Assert.Contains("LevelName (360,960) \"Livello 1\"", Game.Output(log, "show LevelNam"));

        // Env still says French, so Italian here can only come from the saved choice.
        string again = g.Play("click BtnPlay", "wait 1", "click Level1", "show LevelName");
        Assert.Contains("LevelName (360,960) \"Livello 1\"", Game.Output(again, "show LevelName"));
    }

    // A device language that the game does not have falls back to English.
    [Fact]
    public void LanguageUnknownToTheGameFallsBackToEnglish()
    {
        var g = new Game();
        g.Env["LANG"] = "ja_JP.UTF-8";
        string log = g.Play("click BtnOptions", "click BtnLanguages", "wait 0.2", "show Image Selected");
        // As above, the only selected marker must be the English one.
        Assert.Matches("^[^\n]*\nImage Selected en \\([^\n]*\n?$", Game.Output(log, "show Image Selected"));
    }
}
