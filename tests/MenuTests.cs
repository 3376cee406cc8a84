/*
 * Drives the start screen and main menu through Host text commands and checks which frames are
 * shown, what is saved, and which store and ad calls happen. Each test starts at the Init scene
 * and reaches the menu with ToMenu; click lines give an object path followed by a handler name.
 * Restart keeps only saved data, so assertions on Save after it, or a second Play, test
 * persistence. Store and ad results are steered through the test helpers on
 * UM_InAppPurchaseClient, UM_AdManager and Advertisement.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
    const string Menu = "MenuController/";
    const string Tasks = "MenuController/FrameTasks/";

    [Fact]
    public void StartSetsLandscapeSixtyFpsAndOpensTheMenu()
    {
        // Portrait is switched on and the frame rate cleared beforehand, so the checks after Play
        // show that Init itself set them.
        Screen.autorotateToPortrait = true;
        Application.targetFrameRate = -1;
        Play("Init");
        Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
        Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(UnityEngine.ThreadPriority.High, Application.backgroundLoadingPriority);
        Type(ToMenu);
        // Clicking Start leaves Init for the NewMenu scene.
        Assert.Equal("NewMenu", Engine.CurrentScene);
    }

    [Fact]
    public void MenuFramesShowAndHideWithAClickWhileSoundIsOn()
    {
        Play("Init", ToMenu);
        string[] frames = { "FrameTasks", "FrameSelectCar", "FrameShop", "FrameOptions", "FrameExit" };
        // Only the task frame is open when the menu first appears.
        Assert.Equal(new[] { "FrameTasks" }, frames.Where(f => Shown(Menu + f)));
        AudioSource click = Sound("click");
        // The click sound is stopped first, so isPlaying afterwards proves that the button click
        // replayed it.
        click.Stop();
        Type("click " + Tasks + "Shop ShowFrameShop");
        // Opening the shop keeps the task frame shown beneath it.
        Assert.True(Shown(Menu + "FrameShop") && Shown(Menu + "FrameTasks") && click.isPlaying);
        Type("click " + Menu + "FrameShop/Back HideFrameShop\nclick " + Tasks + "Options ShowFrameOptions");
        Assert.Equal(new[] { "FrameTasks", "FrameOptions" }, frames.Where(f => Shown(Menu + f)));
        Type("click " + Menu + "FrameOptions/Back HideFrameOptions\nclick " + Tasks + "Exit ShowFrameExit");
        Assert.Equal(new[] { "FrameTasks", "FrameExit" }, frames.Where(f => Shown(Menu + f)));

        // With sound effects off in the save, closing the exit frame must not start the click
        // sound.
        Save.Sfx = false;
        click.Stop();
        Type("click " + Menu + "FrameExit/No HideFrameExit");
        Assert.False(Shown(Menu + "FrameExit") || click.isPlaying);
        Type("click " + Tasks + "Exit ShowFrameExit\nclick " + Menu + "FrameExit/Yes ExitGame");
        // Yes on the exit frame reaches Application.Quit, which the stub records in
        // Engine.QuitRequested.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackButtonOpensExitOnTasksClosesOtherFramesAndLeavesCarSelect()
    {
        // A frame is stepped after each key, because a pressed key reaches GetKeyDown only in the
        // next frame; Escape on the task frame opens the exit frame.
        Play("Init", ToMenu + "\nkey Escape\nframes 1");
        Assert.True(Shown(Menu + "FrameExit"));
        // A second Escape closes the exit frame again, and Escape also closes the options frame.
        Type("key Escape\nframes 1\nclick " + Tasks + "Options ShowFrameOptions\nkey Escape\nframes 1");
        Assert.False(Shown(Menu + "FrameExit") || Shown(Menu + "FrameOptions"));
        Type("click " + Tasks + "Shop ShowFrameShop\nframes 1\nkey Escape\nframes 1");
        Assert.False(Shown(Menu + "FrameShop"));
        // From car select, Escape returns to the task frame instead of opening the exit frame.
        Type("click " + Tasks + "Missions0/#0/Go GoButtonClick\nkey Escape\nframes 1");
        Assert.True(Shown(Menu + "FrameTasks"));
        Assert.False(Shown(Menu + "FrameSelectCar") || Shown(Menu + "FrameExit"));
    }

    [Fact]
    public void EachCarListsThreeMissionsAndGoSavesCarAndMission()
    {
        Play("Init", ToMenu);
        // Cars 0 to 3 each list three mission items, each tied to its car and showing its text,
        // sprite and prize.
        for (int car = 0; car < 4; car++)
        {
            FrameItemLogic[] items = Find(Tasks + "Missions" + car).GetComponentsInChildren<FrameItemLogic>();
            Assert.Equal(3, items.Length);
            Assert.All(items, i => Assert.True(i.CarId == car && i.MissionText.text.Length > 0 && i.MissionSprite.sprite2D));
            Assert.All(items, i => Assert.Equal(i.mission.Prize.ToString(), i.goldPriceText.text));
        }
        Mission chosen = Get<FrameItemLogic>(Tasks + "Missions2/#1").mission;
        Type("click " + Tasks + "Missions2/#1/Go GoButtonClick");
        Assert.True(Shown(Menu + "FrameSelectCar"));
        // Restart drops everything but the saved data, so the car index 2 and the mission read
        // back here must have been saved by Go.
        Restart();
        Assert.Equal(2, Save.CurrentCar);
        Assert.Equal(chosen.Distance, PersistenceData.Instance.GetActiveMission().Distance);
        Assert.Equal(chosen.Prize, PersistenceData.Instance.GetActiveMission().Prize);
    }

    [Fact]
    public void CarSelectShowsTheCarsPartLevelsAndPlayRidesToTheMissionsDistance()
    {
        Play("Init", ToMenu + "\nclick " + Tasks + "Missions2/#0/Go GoButtonClick");
        Mission mission = PersistenceData.Instance.GetActiveMission();
        string[] cars = { "Buggy", "Jeep", "Truck", "SemiTruck" };
        // Mission list 2 selects the Truck, the only model shown, and a fresh save shows only
        // level 1 of each part.
        Assert.Equal(new[] { "Truck" }, cars.Where(c => Shown(Menu + "FrameSelectCar/" + c)));
        foreach (CARPARTSENUM part in Enum.GetValues(typeof(CARPARTSENUM)))
        {
            string levels = Menu + "FrameSelectCar/Truck/" + part + "/";
            Assert.True(Shown(levels + "1") && !Shown(levels + "2") && !Shown(levels + "3"));
        }
        Type("click " + Menu + "FrameSelectCar/Play PlayLevelClick\nframes 1");
        Assert.Equal("Gameplay", Engine.CurrentScene);
        Assert.NotNull(Find("Truck(Clone)"));
        // The end town sits 75 units past the mission distance along x, checked to two decimal
        // places.
        Assert.Equal(mission.Distance + 75f, Find("TownEnd").transform.position.x, 2);
    }

    [Fact]
    public void EnteringTasksTurnsOnTheSavedCarsToggleAlone()
    {
        Play("Init", ToMenu + "\nclick " + Tasks + "Missions1/#0/Go GoButtonClick\nkey Escape\nframes 1");
        // After Go from list 1 and Escape back to tasks, only the Jeep toggle is on.
        Assert.Equal(new[] { false, true, false, false }, new[] { "Buggy", "Jeep", "Truck", "SemiTruck" }.Select(t => Get<UIToggle>(Tasks + t).value));
    }

    [Fact]
    public void OptionsFlipTheButtonsSurviveARestartAndDriveTheTheme()
    {
        const string options = "\nclick " + Tasks + "Options ShowFrameOptions\nframes 1";
        Play("Init", ToMenu + options);
        Assert.True(Sound("menu_theme").isPlaying);
        // The On buttons switch sound and music off, so the menu theme stops at once.
        Type("click " + Menu + "FrameOptions/SoundOn SoundClickOn\nclick " + Menu + "FrameOptions/MusicOn MusicClickOn");
        Assert.False(Sound("menu_theme").isPlaying);
        Restart();
        Play("Init", ToMenu + options);
        Assert.Equal(new[] { "SoundOff", "MusicOff" }, new[] { "SoundOn", "SoundOff", "MusicOn", "MusicOff" }.Where(b => Shown(Menu + "FrameOptions/" + b)));
        // After the restart, with music already off, no audio source holds the theme clip and the
        // Off buttons are the ones shown.
        Assert.Null(Sound("menu_theme"));
        Type("click " + Menu + "FrameOptions/MusicOff MusicClickOff");
        Assert.True(Shown(Menu + "FrameOptions/MusicOn") && Sound("menu_theme").isPlaying);
    }

    [Fact]
    public void ShopShowsStorePricesAndABuyEndsUnpaidGrantingNothing()
    {
        Play("Init", ToMenu + "\nclick " + Tasks + "Shop ShowFrameShop\nframes 1");
        // The four price labels show the store's prices in order.
        Assert.Equal(new[] { "$0.99", "$2.99", "$9.99", "$1.99" }, Enumerable.Range(0, 4).Select(i => Get<UILabel>(Menu + "FrameShop/Price" + i).text));
        // The purchase overlay is opened by hand so the test can see that the buys close it.
        IAPurchase.Instance.OpenClose(true);
        Assert.True(Find("IAPurchase/Overlay").activeSelf && !IAPurchase.Instance.IsClose);
        // Neither product is marked paid or owned, so both buys end with the overlay closed, no
        // gold, ads still on and banner 1 still shown; a pause and resume follow the buys.
        Type("click " + Menu + "FrameShop/Coins3 InApp3Clicked\nclick " + Menu + "FrameShop/NoAds NoAdsClicked\npause\nresume");
        Assert.False(Find("IAPurchase/Overlay").activeSelf || !IAPurchase.Instance.IsClose);
        Assert.Equal(0, Save.TotalGold);
        Assert.False(Save.noAds);
        Assert.True(UM_AdManager.IsBannerShown(1));
    }

    [Fact]
    public void AProductATestMarksOwnedOrPaidIsGranted()
    {
        // Marking products before the run makes them granted: the owned no-ads product hides
        // banner 1, the paid coin pack adds 20000 gold, and both are still in the save after
        // Restart.
        UM_InAppPurchaseClient.MarkOwned("com.renridex.apohils.noads");
        UM_InAppPurchaseClient.MarkPaid("com.renridex.apohils.coins1");
        Play("Init", ToMenu + "\nclick " + Tasks + "Shop ShowFrameShop\nframes 1\nclick " + Menu + "FrameShop/Coins1 InApp1Clicked");
        Assert.False(UM_AdManager.IsBannerShown(1));
        Assert.Equal(20000, Save.TotalGold);
        Restart();
        Assert.True(Save.noAds);
        Assert.Equal(20000, Save.TotalGold);
    }

    [Fact]
    public void ASecondMenuVisitLeavesOneTransactionHandler()
    {
        string shop = "click " + Tasks + "Shop ShowFrameShop\nframes 1";
        // The shop is visited, the menu scene reloaded and the shop visited again, and only then
        // is the purchase made while the console is captured.
        Play("Init", ToMenu + "\n" + shop + "\nload NewMenu\nframes 1\n" + shop);
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Type("click " + Menu + "FrameShop/Coins1 InApp1Clicked"); }
        finally { Console.SetOut(console); }
        // Exactly one Finished Transaction line shows that a single handler answered the purchase
        // despite the second menu load.
        Assert.Single(output.ToString().Split('\n'), l => l == "Finished Transaction");
    }

    [Fact]
    public void MenuStartShowsTheInterstitialAndARewardedVideoPaysOnlyWhenFinished()
    {
        Play("Init", ToMenu);
        // Reaching the menu shows one interstitial, readies the ad singleton and shows banner 1.
        Assert.Equal(1, UM_AdManager.InterstitialsShown);
        Assert.True(GoogleAds.Instance.IsReady());
        Assert.True(UM_AdManager.IsBannerShown(1));
        // The first rewarded video pays 4000 gold, a skipped one pays nothing, and a finished one
        // pays 4000 again, for 8000.
        Type("click " + Tasks + "Missions1/#0/Go GoButtonClick\nclick " + Menu + "FrameSelectCar/Ad ShowAd");
        Assert.Equal(4000, Save.TotalGold);
        Advertisement.NextResult = ShowResult.Skipped;
        Type("click " + Menu + "FrameSelectCar/Ad ShowAd");
        Assert.Equal(4000, Save.TotalGold);
        Advertisement.NextResult = ShowResult.Finished;
        Type("click " + Menu + "FrameSelectCar/Ad ShowAd");
        Assert.Equal(8000, Save.TotalGold);
    }

    [Fact]
    public void TotalGoldFrameFollowsTheSavedGold()
    {
        Play("Init", ToMenu);
        Save.TotalGold = 1234;
        // One frame lets the gold label pick up the changed save.
        Type("frames 1");
        Assert.Equal("1234", Get<UILabel>(Tasks + "TotalGoldFrame/Gold").text);
    }

    [Fact]
    public void QuittingARideReturnsToTheMenuWithTheKeptObjects()
    {
        Play("Init", ToMenu + "\nclick " + Tasks + "Missions0/#0/Go GoButtonClick\nclick " + Menu + "FrameSelectCar/Play PlayLevelClick\nframes 1");
        AdsManager ads = AdsManager.Instance;
        IAPurchase purchase = IAPurchase.Instance;
        // Quitting the ride returns to NewMenu, where the ad and purchase singletons are the same
        // live objects as before, and a second interstitial has been shown.
        Type("click CarHud/Quit OnQuitClick\nframes 1");
        Assert.Equal("NewMenu", Engine.CurrentScene);
        Assert.True(ads && purchase);
        Assert.Same(ads, AdsManager.Instance);
        Assert.Equal(2, UM_AdManager.InterstitialsShown);
    }

    [Fact]
    public void PauseStoresTheTimeAndResumeRestoresPurchases()
    {
        Play("Init", ToMenu + "\npause");
        // Pause stores the current time as DateTime ticks in timeSleep, which must fall within the
        // last minute.
        Assert.InRange(new DateTime(long.Parse(SaveSingleton.Instance.timeSleep)), DateTime.Now.AddMinutes(-1), DateTime.Now);
        // Marking no-ads owned while paused shows that resume restores purchases into the save.
        UM_InAppPurchaseClient.MarkOwned("com.renridex.apohils.noads");
        Type("resume");
        Assert.True(Save.noAds);
    }
}
