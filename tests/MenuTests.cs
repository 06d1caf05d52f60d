/*
 * Plays the menu, tutorial, settings, store and rewarded-ad flows through the Play helpers and
 * checks the scenes, panels, locks and PlayerPrefs that result. Play.Load resets the engine and
 * writes only the given prefs. Play.Menu does the same with "tutorial" set to 1 and runs one
 * frame. Play.Relaunch reloads StartScene without resetting, so PlayerPrefs and the store carry
 * over between launches.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchGoesToTheTutorialAndLaterLaunchesStay()
    {
        // No "tutorial" pref is written here, so the first frame of StartScene must leave for the
        // Tutorial scene.
        Play.Load("StartScene");
        Engine.Frame();
        Assert.Equal("Tutorial", Application.loadedLevelName);
        // Play.Menu adds "tutorial" = 1, so this launch stays on StartScene.
        Play.Menu();
        Assert.Equal("StartScene", Application.loadedLevelName);
    }

    [Fact]
    public void EveryThirdLaunchOpensTheOffersHidingWhatIsBoughtAndLocksFollowThePackages()
    {
        // This fresh menu is launch 1. The loop checks launches 1, 2 and 3 with the offers hidden,
        // and its last relaunch yields launch 4, checked below.
        var menu = Play.Menu(("Small_Package", 1));
        for (int launch = 2; launch <= 4; launch++)
        {
            Assert.False(menu.ad.activeSelf);
            menu = Play.Relaunch();
        }
        Assert.True(menu.ad.activeSelf);
        // With Small_Package owned, only the Super_Package offer stays visible, the Sahara mode
        // unlocks, and the other three locks stay.
        Assert.False(menu.noAds.activeSelf);
        Assert.False(menu.smallPackage.activeSelf);
        Assert.True(menu.superPackage.activeSelf);
        Assert.True(menu.proIcon.activeSelf);
        Assert.True(menu.saharaPlay.activeSelf && !menu.saharaLock.activeSelf);
        Assert.True(menu.beastLock.activeSelf && menu.royalLock.activeSelf && menu.duellLock.activeSelf);

        // Super_Package hides the offers even with "myad" preset to 3, and it clears every mode
        // lock.
        menu = Play.Menu(("Super_Package", 1), ("myad", 3));
        Assert.False(menu.ad.activeSelf);
        Assert.False(menu.proIcon.activeSelf);
        Assert.False(menu.saharaLock.activeSelf || menu.beastLock.activeSelf || menu.royalLock.activeSelf || menu.duellLock.activeSelf);
        Assert.True(menu.duellPlay.activeSelf);
    }

    [Fact]
    public void MenuButtonsOpenSettingsLoadScenesAndHandleTheBackKeyAndPurchases()
    {
        var menu = Play.Menu();
        menu.settingsClicked();
        Assert.True(menu.settings.activeSelf && menu.settings.GetComponent<Animation>().IsPlaying("popUp"));
        menu.settingsClosedClicked();
        Assert.True(menu.settings.GetComponent<Animation>().IsPlaying("closeAnim"));

        // The pref is written behind the menu's back, so the beast lock only falls because closing
        // the ad panel re-reads the packages.
        PlayerPrefs.SetInt("Super_Package", 1);
        menu.closedAdClicked();
        Assert.False(menu.beastLock.activeSelf);

        menu.buy_small_package();
        Assert.Equal(1, PlayerPrefs.GetInt("Small_Package"));
        Assert.True(menu.boughtSuccsessfully.activeSelf);

        // The Escape key only counts once a frame runs, which is why Engine.Frame follows.
        Engine.Keys.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.backPressed.activeSelf && menu.backPressed.GetComponent<Animation>().IsPlaying("popUp"));
        menu.backClosedClicked();
        Assert.True(menu.backPressed.GetComponent<Animation>().IsPlaying("closeAnim"));
        // Closing the back dialog must not quit; only quitClicked sets Engine.Quit.
        Assert.False(Engine.Quit);
        menu.quitClicked();
        Assert.True(Engine.Quit);

        // Each button is paired with the scene it must load, and each gets a fresh menu so an
        // earlier load cannot leak into the next check.
        var buttons = new (System.Action<StartUIManager>, string)[] {
            (m => m.standartSceneClicked(), "StandartMode"), (m => m.saharaSceneClicked(), "SaharaMode"),
            (m => m.beastSceneClicked(), "BeastMode"), (m => m.royalSceneClicked(), "RoyalMode"),
            (m => m.duellSceneClicked(), "DuellMode"), (m => m.helpSceneClicked(), "help"),
            (m => m.tutorialClicked(), "Tutorial") };
        foreach (var (click, scene) in buttons)
        {
            click(Play.Menu());
            Engine.Frame();
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }

    [Fact]
    public void TutorialNextOpensEachPanelThenGoesBackAndHomeGoesBack()
    {
        Play.Load("Tutorial");
        var tutorial = Play.Find<Tutorial>();
        var panels = new[] { tutorial.t1, tutorial.t2, tutorial.t3, tutorial.t4, tutorial.t5, tutorial.t6, tutorial.t7, tutorial.t8, tutorial.t9 };
        // There are nine panels, so eight presses step from t1 to t9. Each press stores "tutorial"
        // = 1, pops up the next panel and closes the one before it.
        for (int next = 1; next < 9; next++)
        {
            tutorial.nextClicked();
            Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
            Assert.True(panels[next].activeSelf && panels[next].GetComponent<Animation>().IsPlaying("popUp"));
            Assert.True(panels[next - 1].GetComponent<Animation>().IsPlaying("closeAnim"));
        }
        Assert.True(tutorial.player.activeSelf == false && tutorial.shooting.activeSelf && tutorial.w5.activeSelf && tutorial.s2.activeSelf);
        // A press on the last panel leaves for StartScene, which loads after a frame.
        tutorial.nextClicked();
        Engine.Frame();
        Assert.Equal("StartScene", Application.loadedLevelName);

        Play.Load("Tutorial");
        Play.Find<Tutorial>().homeClicked();
        Engine.Frame();
        Assert.Equal("StartScene", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsSwitchSoundMusicAndVibrationAndApplyTheSavedChoiceOnWaking()
    {
        var settings = Play.Menu().settings.GetComponent<SettingsScript>();
        var music = settings.gWithMusic.GetComponent<AudioSource>();
        // Muting sound zeroes the listener and disables music. musicPressed while muted keeps
        // music off, and unmuting brings both back.
        settings.soundPressed();
        Assert.True(AudioListener.volume == 0 && !music.enabled && settings.sound.sprite == settings.mute && settings.music.sprite == settings.mute);
        settings.musicPressed();
        Assert.False(music.enabled);
        settings.soundPressed();
        Assert.True(AudioListener.volume == 1 && music.enabled && settings.sound.sprite == settings.loud);
        settings.musicPressed();
        Assert.True(AudioListener.volume == 1 && !music.enabled);
        // Vibrate toggles the pref: the first press gives 1, the second gives 0.
        settings.vibratePressed();
        Assert.True(PlayerPrefs.GetInt("vibrate") == 1 && settings.vibrate.sprite == settings.no);
        settings.vibratePressed();
        Assert.True(PlayerPrefs.GetInt("vibrate") == 0 && settings.vibrate.sprite == settings.yes);

        // The saved "sound" = 1 alone mutes the listener when the menu wakes.
        Play.Menu(("sound", 1), ("music", 1));
        Assert.Equal(0, AudioListener.volume);
        Play.Match();
        var ui = Play.Find<UIManager>();
        // The match's settings button re-applies the saved sound choice.
        PlayerPrefs.SetInt("sound", 1);
        ui.settingClick();
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void PurchasesAreDeclinedWhileUnpaidAndAPaidOneUnlocksAndIsRestored()
    {
        Play.Menu();
        // The store declines until MakeStorePay, so the failure is logged and Remove_Ads stays 0.
        var log = Play.Log(() => Purchaser.Instance.BuyProductID(Purchaser.PRODUCT_REMOVE_ADS));
        Assert.Contains("OnPurchaseFailed", log);
        Assert.Equal(0, PlayerPrefs.GetInt("Remove_Ads"));

        UnityPurchasing.MakeStorePay();
        Purchaser.Instance.BuyProductID(Purchaser.PRODUCT_SMALL_PACKAGE);
        Assert.Equal(1, PlayerPrefs.GetInt("Small_Package"));
        // Wiping PlayerPrefs drops the package. "tutorial" is set again so the relaunch stays on
        // the menu, where the store restores Small_Package: Sahara unlocks and Beast stays locked.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("tutorial", 1);
        var menu = Play.Relaunch();
        Assert.Equal(1, PlayerPrefs.GetInt("Small_Package"));
        Assert.False(menu.saharaLock.activeSelf);
        Assert.True(menu.beastLock.activeSelf);
    }

    [Fact]
    public void RewardedAdLoadsAtStartShowsOnlyWhenLoadedAndPrintsTheReward()
    {
        // The menu requests the ad at start and logs that it is not loaded yet.
        var log = Play.Log(() => Play.Menu());
        Assert.Contains("Dude, your ad's not loaded yet.", log);
        Assert.Equal("YOUR_AD_UNIT_ID", RewardBasedVideoAd.Instance.adUnitId);
        // Filling the ad with 5 coins lets ShowRewardBasedAd run and print that reward.
        RewardBasedVideoAd.Instance.Fill(new Reward { Type = "coins", Amount = 5 });
        log = Play.Log(() => Play.Find<AdMobScript>().ShowRewardBasedAd());
        Assert.Contains("User rewarded with: 5 coins", log);
    }
}
