/*
 * Tests the menu windows and links: choosing and buying skins, the Facebook skin, the info and
 * debug windows, the tutorial mutes, the share and leaderboard links, the language of texts and
 * the frame time in show. Each test starts Game on prefs lines, taps buttons by name or by screen
 * point, and reads back the show lines, the output and Saving. Tests that call Game.Start again on
 * the same prefs file check what survives a relaunch.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Skin buttons are found by their Number among the scene's objects and tapped at their screen
    /// point. First throws when no button has that number.
    /// </summary>
    private static string TapSkin(int number)
    {
        return Game.Tap(PlayerLoop.Scene.Select(o => o.GetComponent<PlayerButton>()).First(b => b != null && b.Number == number).gameObject);
    }

    /// <summary>
    /// Matching the name followed by " (" keeps Play from matching PlayersCount. A name that is not
    /// shown gives null.
    /// </summary>
    private static string Shown(string name)
    {
        return Game.Show().FirstOrDefault(line => line.StartsWith(name + " ("));
    }

    [Fact]
    public void ThePlayersWindowSelectsAnUnlockedSkinAndRefusesALockedOne()
    {
        // OpenPlayers at 2 leaves skin 2 locked and skin 1 open, as the taps below expect.
        Game.StartMenu("OpenPlayers=2");
        Assert.EndsWith("\"2/9\"", Shown("PlayersCount"));
        Game.Run("tap Players", "wait 1");
        Assert.Null(Shown("Play"));
        Assert.Null(Shown("Score"));
        Assert.Null(Shown("Player(Clone)"));

        Assert.Contains("[sound] LockedCharacter", TapSkin(2));
        Game.Run("wait 1");
        Assert.Equal(GUIController.EState.Players, GUIController.State);

        // Choosing an open skin saves it, puts that sprite on the player and closes the window,
        // which is why the Play line shows again.
        Assert.Contains("[sound] BasicButton", TapSkin(1));
        Game.Run("wait 1");
        Assert.Equal(1, Saving.GetValue("CurrentPlayer"));
        Assert.EndsWith("[player1]", Shown("Player(Clone)"));
        Assert.NotNull(Shown("Play"));

        Game.Run("tap Players", "wait 1", "tap PlayersClose", "wait 1");
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        Assert.NotNull(Shown("Play"));
    }

    [Fact]
    public void TheFacebookSkinOpensThePageAndStaysUnlocked()
    {
        string prefs = Game.StartMenu();
        Game.Run("tap Players", "wait 1");

        Assert.Contains("[url] https://facebook.com/", Game.Tap(Program.Find("FacebookButton")));
        Game.Run("wait 1");
        // The Facebook button selects skin 4 without raising the open count, and both survive the
        // relaunch below.
        Assert.Equal(4, Saving.GetValue("CurrentPlayer"));
        Assert.EndsWith("\"2/9\"", Shown("PlayersCount"));

        Game.Start(prefs);
        Game.Run("wait 2");
        Assert.EndsWith("\"2/9\"", Shown("PlayersCount"));
        Assert.EndsWith("[player4]", Shown("Player(Clone)"));
    }

    [Fact]
    public void MushroomsAtThePriceBuyTheNextSkin()
    {
        Game.StartMenu("Mushrooms=12");
        Assert.EndsWith("[player1]", Shown("Skin"));

        Assert.Contains("[sound] NewCharacter", Game.Run("tap Skin", "wait 1"));
        // 12 mushrooms leave 2, so the first skin costs 10, and the Skin offer then disappears.
        Assert.Equal(2, Saving.GetValue("Mushrooms"));
        Assert.Equal(1, Saving.GetValue("CurrentPlayer"));
        Assert.EndsWith("\"2/9\"", Shown("PlayersCount"));
        Assert.Null(Shown("Skin"));
    }

    [Fact]
    public void TheOpenCountSkipsTheFacebookSlotAndAllOpenHidesTheMushrooms()
    {
        string prefs = Game.StartMenu("OpenPlayers=3", "Mushrooms=20");
        Game.Run("tap Skin", "wait 1");
        // From 3 open skins, one purchase moves OpenPlayers to 5, past the Facebook slot, while
        // the count shows 4. The 20 mushrooms buy it exactly, hence 0/30 after the relaunch.
        Assert.Equal(5, Saving.GetValue("OpenPlayers"));
        Assert.EndsWith("\"4/9\"", Shown("PlayersCount"));
        Assert.Equal(30, MonoSingleton<GUIController>.Instance.Players.CurrentPrice);
        Game.Start(prefs);
        Game.Run("wait 1");
        Assert.EndsWith("\"4/9\"", Shown("PlayersCount"));
        Assert.EndsWith("\"0/30\"", Shown("Mushrooms"));

        prefs = Game.StartMenu("OpenPlayers=8", "Mushrooms=50");
        Game.Run("tap Skin", "wait 1");
        // Buying the last skin, from 8 open, hides the mushroom counter, and it stays hidden after
        // a relaunch.
        Assert.True(MonoSingleton<GUIController>.Instance.Players.AllOpen);
        Assert.Null(Shown("Mushrooms"));
        Game.Start(prefs);
        Game.Run("wait 1");
        Assert.Null(Shown("Mushrooms"));
    }

    [Fact]
    public void TheInfoWindowShowsItsText()
    {
        Game.StartMenu();
        Game.Run("tap Info", "wait 1");
        Assert.StartsWith("InfoText (0.00, 0.00) \"Tap to jump", Shown("InfoText"));

        Game.Run("tap InfoClose", "wait 1");
        Assert.Null(Shown("InfoText"));
        Assert.NotNull(Shown("Play"));
    }

    [Fact]
    public void DebugValuesApplyAtOnceAndAreKept()
    {
        string prefs = Game.StartMenu();
        Game.Run("tap Debug", "wait 1");
        Assert.EndsWith("\"PlayerJumpForce: 540\"", Shown("PlayerJumpForce"));

        Game.Run("tap PlayerJumpForcePlus", "wait 0.2", "tap GameplayVelocityMinMinus", "wait 0.2");
        // One plus step takes the jump force from 540 to 560, and one minus step sets the gameplay
        // velocity to -3.25, both at once.
        Assert.Equal(560f, Player.Instance.JumpForce);
        Assert.Equal(-3.25f, GameController.GameplayVelocity);

        // The program saves PlayerPrefs as it quits.
        PlayerPrefs.Save();

        Game.Start(prefs);
        Game.Run("wait 0.1");
        // Game.Start puts statics back and builds a new scene, so these values come back from the
        // saved prefs file.
        Assert.Equal(560f, Player.Instance.JumpForce);
        Assert.Equal(-3.25f, GeneratorValues.VELOCITY_MIN);
    }

    [Fact]
    public void TheTutorialMutesAreSavedAndSilenceTheirChannel()
    {
        string prefs = Game.StartMenu();
        Game.Run("tap Play", "wait 1.2", "tap Music", "wait 0.2", "tap Sound", "wait 0.2");
        Assert.EndsWith("[music_off]", Shown("Music"));
        Assert.EndsWith("[sound_off]", Shown("Sound"));
        Assert.Contains("[url] https://play.google.com/store/apps/details", Game.Run("tap Rating", "wait 0.2"));
        // With both channels muted, the round start and three seconds of play print no sound, and
        // neither does a relaunch on the same prefs.
        Assert.DoesNotContain("[sound]", Game.Run("tap 540 1400", "wait 3"));

        Assert.DoesNotContain("[sound]", Game.Start(prefs) + Game.Run("wait 2"));
    }

    [Fact]
    public void TheMenuLinksOpenPagesShareTheScoreAndShowTheLeaderboard()
    {
        Game.StartMenu();
        string output = Game.Run("tap Like", "wait 0.2", "tap Twitter", "wait 0.2", "tap Share", "wait 0.2", "tap GameCenter", "wait 0.2");

        Assert.Contains("[url] https://facebook.com/", output);
        Assert.Contains("[url] https://twitter.com/", output);
        // No round has been played, so the shared text gives a score of 0.
        Assert.Contains(" | I scored 0 points! Can you beat my score? " + URLS.APP_STORE, output);
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID: best", output);
    }

    [Fact]
    public void TextsComeFromTheSystemLanguageFileElseEnglishAndSignInRunsOnce()
    {
        string languages = Path.Combine(System.AppContext.BaseDirectory, "Languages");
        string french = Path.Combine(languages, "fr.txt");
        // A French file is made from the English one with BEST replaced, so French texts can be
        // told apart.
        File.WriteAllLines(french, File.ReadAllLines(Path.Combine(languages, "en.txt")).Select(line => line.Replace("=BEST", "=MEILLEUR")));
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Game.StartMenu("Record=7", "TotalGames=1");
            Assert.EndsWith("\"MEILLEUR 7\"", Shown("MenuRecord"));

            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            // No German file exists, so the texts fall back to English.
            string output = Game.Start() + Game.Run("wait 2", "tap Info", "wait 1");
            Assert.Contains("\"Tap to jump", Shown("InfoText"));
            Assert.Contains("[log] Login successful!", output);
            Assert.Contains("[log] Ignoring repeated call", Game.Capture(SocialController.Authenticate));
        }
        finally
        {
            // Deleting the file and setting English back keeps the other tests on English texts.
            File.Delete(french);
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            SmartLocalization.LanguageManager.Instance.ChangeLanguage(new SmartLocalization.SmartCultureInfo("en"));
        }
    }

    [Fact]
    public void ShowListsTheFrameTime()
    {
        Game.StartMenu();
        // One frame is 1/60 second: 1000 / 60 = 16.7 ms.
        Assert.Contains("GUI \"16.7 ms (60 fps)\"", Game.Show());
    }
}
