// The player's flows of the game, then the rules they rest on: each runs the start's own scenes
// and frames from a fresh boot, typing lines as a player does. The engine's state is static: no parallel runs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor gives each test its own boot and
/// its own captured output.
/// </summary>
public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // Redirected before Boot so that the lines printed while booting, such as the first ad,
        // are captured too.
        Console.SetOut(output);
        Program.Boot();
    }

    GuiManager gui
    {
        get { return GuiManager.instance; }
    }

    // What the lines print.
    string Play(params string[] lines)
    {
        // Clearing first makes the returned text hold only these lines' output, while reading
        // output directly still includes everything printed before.
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            Program.Type(line);
        }
        return output.ToString();
    }

    /// <summary>
    /// Passes only when the scene index matches and exactly one panel, the given one, is active.
    /// </summary>
    void AssertScreen(int scene, int panel)
    {
        List<int> shown = new List<int>();
        for (int i = 0; i < gui.uiPanels.Length; i++)
        {
            if (gui.uiPanels[i].activeSelf)
            {
                shown.Add(i);
            }
        }
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { panel }, shown);
    }

    void EnterLevel(int chapter, int level)
    {
        // Three seconds covers the delay before the level scene loads, as timed in the level test
        // below.
        Play("selectchapter " + chapter, "SelectLevel " + level, "wait 3");
    }

    static bool Interactable(GameObject button)
    {
        return button.GetComponent<Button>().interactable;
    }

    [Fact]
    public void Start_OpensTheMenuWithFirstRunCashAndAds()
    {
        AssertScreen(1, 0);
        Assert.Equal(500, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal("Version : 1.0", gui.Appversion.text);
        Assert.Equal("500", gui.totalCointText.text);
        Assert.Equal("500", gui.totalCointText1[1].text);
        Assert.All(gui.levelButtons, button => Assert.True(Interactable(button)));
        Assert.True(Interactable(gui.SublevelButtons[0]));
        Assert.False(Interactable(gui.SublevelButtons[1]));
        Assert.False(Interactable(gui.SublevelButtons3[1]));
        Assert.False(gui.rateuspanel.activeSelf);
        Assert.Contains("Unity Ads ad shown", output.ToString());
        // Boot's frame ends at 0.1 s of game time, so the second banner request falls after 0.9 s
        // and by 1.1 s.
        Assert.DoesNotContain("banner 2 requested", Play("wait 0.8"));
        string later = Play("wait 0.2");
        Assert.Contains("banner 2 requested", later);
        Assert.DoesNotContain("Unity Ads ad shown", later);

        // Cash written straight to prefs shows only after the mainMenu tap redraws the menu.
        PlayerPrefs.SetInt("totalCash", 100);
        Play("mainMenu");
        Assert.Equal("100", gui.totalCointText.text);
    }

    [Fact]
    public void MenuScreens_ShowOnePanelEach()
    {
        string[] taps = { "PlayGame", "GunPanel", "ModeSelectLevel", "LocationPanel", "Chapterpanel", "EnemyDetail", "MedalDetails", "AboutUs", "settings", "OnQuit" };
        // The panel expected after the tap at the same position; each of these taps also removes
        // the second banner.
        int[] panels = { 1, 9, 1, 10, 1, 11, 12, 7, 16, 8 };
        for (int i = 0; i < taps.Length; i++)
        {
            Assert.Contains("banner 2 removed", Play(taps[i]));
            AssertScreen(1, panels[i]);
        }
        Assert.Contains("banner 2 shown", Play("OnQuitNo"));
        AssertScreen(1, 0);
        // Escape on the main panel opens the quit panel, 8, as OnQuit does.
        Play("key Escape");
        AssertScreen(1, 8);
        Assert.Contains("quit", Play("OnQuitYes"));
        // Engine.quit is what ends Main's input loop.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayLevel_LoadsTheChaptersSceneThreeSecondsLater()
    {
        Play("selectchapter 2");
        AssertScreen(1, 14);
        // Twenty-seven frames after SelectLevel the menu still shows panel 6 with the level
        // stored. Three more frames reach three seconds and load scene 3, because chapter n is
        // scene n + 1.
        Assert.Contains("AdMob interstitial shown", Play("SelectLevel 7", "wait 2.7"));
        AssertScreen(1, 6);
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("banner shown", Play("wait 0.3"));
        AssertScreen(3, 2);
        Assert.True(gui.controlManager.activeSelf);
        Assert.True(gui.CanvaceIndicator.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("playerPlayedGameOnce"));
    }

    [Fact]
    public void GunShop_StepsBuysWhenAffordableAndSelects()
    {
        // Stepping -1 at gun 0 stays at gun 0, so the +1 lands on gun 1, whose bars and 500 price
        // are checked.
        Play("GunPanel", "GunDetailSwitch -1", "GunDetailSwitch 1");
        Assert.Equal(new[] { false, true, false, false }, Array.ConvertAll(gui.GunDiscription, gun => gun.activeSelf));
        Assert.Equal(0.3f, gui.Damage.fillAmount);
        Assert.Equal(0.41f, gui.Accuracy.fillAmount);
        Assert.Equal(0.25f, gui.Range.fillAmount);
        Assert.Equal("500", gui.gunPriceText.text);
        Assert.True(gui.buyBtn.activeSelf);

        // Buying gun 1 spends all 500 starting coins.
        Play("GunBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal("0", gui.totalCoinGunText.text);
        Assert.True(gui.selectBtn.activeSelf);
        Assert.False(gui.buyBtn.activeSelf);

        // Three steps from gun 1 end on gun 3, the last. Its 2000 price cannot be paid with 0
        // coins, so GunBuy changes nothing and one gun stays unlocked.
        Play("GunDetailSwitch 1", "GunDetailSwitch 1", "GunDetailSwitch 1", "GunBuy");
        Assert.True(gui.GunDiscription[3].activeSelf);
        Assert.Equal("2000", gui.gunPriceText.text);
        Assert.True(gui.buyBtn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("totalUnlockGun"));

        // A gun bought before the ones below it stays unlocked.
        PlayerPrefs.SetInt("totalCash", 2000);
        Play("GunBuy", "GunDetailSwitch -1", "GunDetailSwitch 1");
        Assert.True(gui.selectBtn.activeSelf);

        // Two steps back from gun 3 reach gun 1; selecting it stores index 1 and returns to panel
        // 1.
        Play("GunDetailSwitch -1", "GunDetailSwitch -1", "GunSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("gunSelectedIndex"));
        AssertScreen(1, 1);
    }

    [Fact]
    public void EnemiesAndLocations_ShowOneOfThreeWithinBounds()
    {
        // Indices stop at both ends: -1 from enemy 0 stays at 0, and three +1 steps stop at enemy
        // 2. Locations start at 0 and move to 1.
        Play("EnemyDetail", "EnemyDetailSwitch -1");
        Assert.True(gui.EnemyDiscription[0].activeSelf);
        Play("EnemyDetailSwitch 1", "EnemyDetailSwitch 1", "EnemyDetailSwitch 1", "LocationDetailSwitch 1");
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(gui.EnemyDiscription, enemy => enemy.activeSelf));
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(gui.LoactionDiscription, place => place.activeSelf));
    }

    [Fact]
    public void Medals_TakeTheSpriteOfTheirStars()
    {
        // Keys Medal1 to Medal15 map to Medals[0] to Medals[14], and the stored star count picks
        // the sprite; an unset key reads 0 and leaves no sprite.
        PlayerPrefs.SetInt("Medal1", 3);
        PlayerPrefs.SetInt("Medal2", 2);
        PlayerPrefs.SetInt("Medal15", 1);
        Play("MedalDetails", "setMedals");
        Assert.Same(gui.star3, gui.Medals[0].sprite);
        Assert.Same(gui.star2, gui.Medals[1].sprite);
        Assert.Same(gui.star1, gui.Medals[14].sprite);
        Assert.Null(gui.Medals[2].sprite);
    }

    [Fact]
    public void Pause_StopsTimeUntilResumed()
    {
        EnterLevel(1, 1);
        string paused = Play("OnPause");
        Assert.Contains("Unity Ads ad shown", paused);
        Assert.Contains("banner 2 shown", paused);
        // With timeScale 0 each later frame adds no game time, so nothing timed advances until
        // OnResume restores 1.
        Assert.Equal(0f, Time.timeScale);
        AssertScreen(2, 3);
        Assert.Contains("banner 2 removed", Play("OnResume"));
        Assert.Equal(1f, Time.timeScale);
        AssertScreen(2, 2);
    }

    [Fact]
    public void Fail_CountsDownFourSecondsThenRevivesOnAVideo()
    {
        EnterLevel(1, 1);
        // The tap's own frame plus 38 more put the game 3.9 s after OnFailed, still on countdown
        // panel 18; two more frames pass four seconds and show fail panel 4.
        Play("OnFailed", "wait 3.8");
        AssertScreen(2, 18);
        Assert.False(gui.player.gameObject.activeSelf);
        Assert.False(gui.visiblebody.activeSelf);
        Assert.Contains("InterstitialAdTest interstitial shown", Play("wait 0.2"));
        AssertScreen(2, 4);

        // Watching the video alone does not revive: two seconds later nothing has restarted.
        string shown = Play("continuePlaying", "wait 2");
        Assert.Contains("rewarded video shown", shown);
        Assert.DoesNotContain("AutoShot started", shown);
        AssertScreen(2, 4);
        // The reward event is typed as a tap with its string argument.
        string revived = Play("onAppLovinEventReceived REWARDAPPROVED", "wait 2");
        Assert.Contains("toast: RewardAproved", revived);
        // Splitting into exactly two parts means the text appears exactly once.
        Assert.Equal(2, revived.Split("AutoShot started").Length);
        AssertScreen(2, 2);
        Assert.True(gui.player.gameObject.activeSelf);
        Assert.True(gui.visiblebody.activeSelf);
        Assert.True(gui.CanvaceIndicator.activeSelf);
        Assert.Equal("70", gui.healthText.text);
        Assert.Equal(50f, gui.playerhealth);
    }

    [Fact]
    public void Fail_WithNoVideoReadyFailsAndStaysFailedWhenOneLoads()
    {
        EnterLevel(1, 1);
        // No rewarded video is shown here, so continuePlaying leaves the player on the fail panel
        // with an interstitial.
        string failed = Play("OnFailed", "continuePlaying");
        Assert.DoesNotContain("rewarded video shown", failed);
        Assert.Contains("InterstitialAdTest interstitial shown", failed);
        AssertScreen(2, 4);
        // A load failure only prints a toast; the player stays failed.
        Assert.Contains("toast: LOADFAILED + LOADED", Play("onAppLovinEventReceived LOADFAILED"));
        AssertScreen(2, 4);
        Assert.False(gui.player.gameObject.activeSelf);

        // A second OnFailed on the fail panel keeps that panel for 4.5 s, and an interstitial
        // follows within the next second.
        Play("OnFailed", "wait 4.5");
        AssertScreen(2, 4);
        Assert.Contains("AdMob interstitial shown", Play("wait 1"));
    }

    [Fact]
    public void Complete_UnlocksTheNewestLevelWithCashAndStops()
    {
        EnterLevel(1, 1);
        Assert.Contains("interstitial shown", Play("OnComplete"));
        // Finishing level 1 at full health: unlock count 1, 500 + 500 = 1000 coins, and 3 stars
        // for Medal1.
        AssertScreen(2, 5);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocksublevel"));
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("Medal1"));

        // Replaying an already unlocked level pays nothing and unlocks nothing more.
        Play("OnRestart", "OnComplete");
        Assert.Equal(1, PlayerPrefs.GetInt("unlocksublevel"));
        Assert.Equal(1000, PlayerPrefs.GetInt("totalCash"));
    }

    [Fact]
    public void Complete_CountsEachChaptersUnlocksOnItsOwn()
    {
        // Starting with all five chapter 1 levels unlocked, finishing level 6 raises
        // unlocksublevel to 6 and starts chapter 2's own count at 1, leaving chapter 3's at 0.
        PlayerPrefs.SetInt("unlocksublevel", 5);
        EnterLevel(2, 6);
        Play("OnComplete");
        Assert.Equal(6, PlayerPrefs.GetInt("unlocksublevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlocksublevel2"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlocksublevel3"));
        Play("mainMenu");
        // After the menu reloads, chapter 2's second button opens and its third stays closed.
        Assert.True(Interactable(gui.SublevelButtons2[1]));
        Assert.False(Interactable(gui.SublevelButtons2[2]));
    }

    [Fact]
    public void Complete_GivesTheMedalByHealth()
    {
        EnterLevel(1, 1);
        // The pairs place the star steps between 70 and 71 and between 50 and 51, with exactly 0
        // giving none; each replay overwrites Medal1, even with fewer stars.
        float[] health = { 71f, 70f, 51f, 50f, 0.5f, 0f };
        int[] medal = { 3, 2, 2, 1, 1, 0 };
        for (int i = 0; i < health.Length; i++)
        {
            gui.playerhealth = health[i];
            Play("OnComplete");
            Assert.Equal(medal[i], PlayerPrefs.GetInt("Medal1"));
        }
    }

    [Fact]
    public void AfterLevel_NextRestartAndMenuGoWhereTheySay()
    {
        EnterLevel(1, 2);
        // Next from level 2 stays in chapter 1's scene, with level 3 now current.
        Play("OnComplete", "OnNext");
        AssertScreen(2, 2);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        GuiManager before = gui;
        Play("OnRestart");
        // Restart reloads the scene, which builds a new GuiManager.
        Assert.NotSame(before, gui);
        AssertScreen(2, 2);

        // From level 5, chapter 1's last, Next returns to the menu's level panel and sets
        // GotolevelScreen.
        PlayerPrefs.SetInt("CurrentLevel", 5);
        Play("OnComplete", "OnNext");
        AssertScreen(1, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("GotolevelScreen"));

        EnterLevel(1, 1);
        Play("mainMenu");
        AssertScreen(1, 0);
        EnterLevel(1, 1);
        Play("mainmenuFun");
        AssertScreen(1, 0);
    }

    [Fact]
    public void RateUs_OpensTheStoreOrWaitsThreeLevels()
    {
        // The rate panel shows on the first return to the menu. After ratelater it skips two
        // returns and shows on the third, and after rateus it stays hidden.
        EnterLevel(1, 1);
        Play("mainMenu");
        Assert.True(gui.rateuspanel.activeSelf);
        Play("ratelater");
        Assert.False(gui.rateuspanel.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            EnterLevel(1, 1);
            Play("mainMenu");
            Assert.Equal(i == 2, gui.rateuspanel.activeSelf);
        }
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.bralato.city.commando.shooter", Play("rateus"));
        Assert.False(gui.rateuspanel.activeSelf);
        EnterLevel(1, 1);
        Play("mainMenu");
        Assert.False(gui.rateuspanel.activeSelf);
    }

    [Fact]
    public void Links_OpenTheirStorePages()
    {
        // Each link tap prints the store page it opens; the last two taps open the same developer
        // page.
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.galtetor.gunstrike", Play("guNStrikecrossPromo"));
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.galtetor.army.bus", Play("USArmyBusCoaching"));
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.galtetor.frontline", Play("frntlinecrossPromo"));
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=Bralato", Play("OnmoreApps"));
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=Bralato", Play("Moregames"));
    }
}
