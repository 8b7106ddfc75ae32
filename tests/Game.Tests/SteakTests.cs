/*
 * Plays level 71's steak kitchen end to end. It covers the first-time tutorial and quitting out of
 * it, and cooking, burning and serving steaks. It also covers the oven's cheesecake, the
 * self-filling coffee counter, a shift counted by whole orders, a failed level and the steak
 * download's error path. StartSteakLevel reaches the kitchen through the map after saving a level
 * and shift and restarting. The tests then tap kitchen objects, wait for customers and read the
 * top bar, checking payments against Paid computed just before each serving tap.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The steak kitchen, reached as a player reaches it: splash, main menu, map, level 71, on a save
/// that has come that far. Level 71's first shift is timed (95 s, 740 coins, no customer may walk
/// out); its customers order a steak, a cheesecake, a coffee, a steak and a coffee, a bisque, and a
/// steak and a cheesecake. A steak costs 30, a cheesecake 22, a coffee 15; a steak cooks in 7 s on
/// the grill and burns 6 s later, the oven bakes in 6 s, the coffee machine pours in 5 s.
/// </summary>
public class SteakTests
{
    /// <summary>Opens a steak level from the map; a player who has seen the level 71 tutorial skips it.</summary>
    static void StartSteakLevel(GameRun run, int level = 71, int shift = 0, bool tutorialSeen = true)
    {
        // The first map visit creates the controllers whose level and shift are then saved. The
        // restart makes the second visit load them as a returning player would.
        MapTests.ToMap(run);
        CurrencyController.Instance.CurrentLevel = level;
        CurrencyController.Instance.SaveCurrency();
        // levels is zero-based, so level 71 is levels[70].
        LevelInfoController.Instance.levels[level - 1].SubLevelNo = shift;
        DataControl.Instance.SaveGame();
        run.Restart();
        MapTests.ToMap(run);
        // Setting this flag to true makes the level skip its intro, as the tests with tutorialSeen
        // false show.
        if (tutorialSeen) MyUtils.SetBool("isSteakTutorialActive", true);
        run.Call("SelectionManager", "LevelClicked", "Level" + level);
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("SteakGamePlay", Engine.SceneName);
    }

    static TopBarController TopBar { get { return TopBarController.Instance; } }

    /// <summary>
    /// A kitchen object takes taps only while its 2D collider is enabled; the tutorial turns these
    /// off.
    /// </summary>
    static bool Tappable(string name) { return Engine.Find(name).GetComponent<Collider2D>().enabled; }

    /// <summary>What a served customer pays: the price, and a tip of a fifth of it times the patience left, rounded up.</summary>
    static int Paid(int price, CustomerController customer)
    {
        // price / 5 is integer division, so a cheesecake's tip base is 4, not 4.4. With half
        // patience left, a steak pays 30 + ceil(6 × 0.5) = 33. A tip that would round to 0 is
        // raised to 1.
        return price + Math.Max(1, (int)Math.Ceiling(price / 5 * customer.patienceBarFillFG.fillAmount));
    }

    [Fact]
    public void ANewCookAtLevel71IsLedThroughSteakAndCheesecakeThenTheKitchenIsTheirs()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run, tutorialSeen: false);
        Assert.True(Engine.Find("SteakIntroTutorial").activeSelf);
        Assert.True(Engine.Find("Tutorials").GetComponent<Image>().enabled);
        // While the intro shows, the steak bin and the oven take no taps.
        Assert.False(Tappable("SteakBin"));
        Assert.False(Tappable("CakeOven1"));

        run.Call("GamePlayTutorialController", "ChangeToSteakBinTutorial", "SteakIntroTutorial");
        Tap("SteakBin");
        // Only one customer is present during the tutorial.
        Assert.Single(CommonManager.Instance.CurrentlyAvailableCustomers);
        // 7.3 s covers the 7 s grill time, after which the tray tutorial appears.
        Engine.Run(7.3f);
        Assert.True(Engine.Find("PutInTrayTutorial").activeSelf);
        Tap("SteakSpot1/Steak");
        Assert.True(Engine.Find("ServeOrderTutorial").activeSelf);
        Tap("SteakPlate1");
        // Patience holds during the tutorial: 30 and the whole tip, 30 / 5.
        Assert.Equal(36, TopBar.currentCount);
        Engine.Run(4f);
        // Four seconds after the steak is served, the tutorial moves on to the cheesecake. The 6.5
        // s wait covers the 6 s bake.
        Assert.Equal("cheesecake", GamePlayTutorialController.Instance.currentTutorial);
        Tap("CakeOven1");
        Engine.Run(6.5f);
        Tap("CheeseCakeHolder1");

        // Collecting the cheesecake ends the tutorial. The overlay goes, every station including
        // the bisque becomes tappable, and the regular orders continue with a coffee.
        Assert.False(GamePlayTutorialController.isSteakGPTutorialActive);
        Assert.False(Engine.Find("Tutorials").GetComponent<Image>().enabled);
        Assert.True(Tappable("SteakBin"));
        Assert.True(Tappable("CakeOven1"));
        Assert.True(Tappable("BisquePot1"));
        WaitFor(() => Wanting("coffee") != null, 10f);
    }

    [Fact]
    public void QuittingTheTutorialHalfwayLeavesTheLevelPlayableNextTime()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run, tutorialSeen: false);
        run.Call("GamePlayTutorialController", "ChangeToSteakBinTutorial", "SteakIntroTutorial");
        Tap("SteakBin");
        // Quitting mid-tutorial returns to the map. The next start shows no intro, sends normal
        // customers and leaves the oven usable.
        run.Call("CommonManager", "QuitPanelOKClicked", "QuitOkButton");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);

        run.Call("SelectionManager", "LevelClicked", "Level71");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.False(Engine.Find("SteakIntroTutorial").activeSelf);
        WaitFor(() => Wanting("steak") != null, 10f);
        Assert.True(Tappable("CakeOven1"));
    }

    [Fact]
    public void ASteakCooksGoesOnAPlateAndItsCustomerPaysForIt()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run);
        Tap("SteakBin");
        SteakCookingController steak = Engine.Find("SteakSpot1/Steak").GetComponent<SteakCookingController>();
        // isOccupied is a state string. The grill spot reads cooking while the steak is on it and
        // empty once the steak moves to the plate.
        Assert.Equal("cooking", Holder("SteakSpot1").isOccupied);
        Engine.Run(7.3f);
        Assert.Equal("cooked", steak.Status);

        Tap("SteakSpot1/Steak");
        Assert.Equal("empty", Holder("SteakSpot1").isOccupied);
        Assert.Equal("steak", Holder("SteakPlate1").isOccupied);
        Assert.Equal(new[] { 26 }, Holder("SteakPlate1").deliveryQueueItemsContentOfHolder);
        WaitFor(() => Wanting("steak") != null);
        CustomerController customer = Wanting("steak");
        // The payment is computed before the tap, while the customer's patience is still on
        // screen.
        int paid = Paid(30, customer);
        Tap("SteakPlate1");
        Assert.Equal(paid, TopBar.currentCount);
        // The top bar counts coins toward the 740 goal.
        Assert.Equal(paid + "/740", TopBar.targetText.text);
        Assert.Equal("empty", Holder("SteakPlate1").isOccupied);
        Engine.Run(0.7f);
        Assert.Equal(0, Engine.Find("SteakPlate1").transform.childCount);
    }

    [Fact]
    public void ASteakLeftOnTheGrillBurnsAndATapBinsIt()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run);
        Tap("SteakBin");
        SteakCookingController steak = Engine.Find("SteakSpot1/Steak").GetComponent<SteakCookingController>();
        Engine.Run(7.3f);
        Assert.Equal("cooked", steak.Status);
        // Another 6.6 s brings the total to 13.9 s, past 7 s of cooking plus 6 s to burn. The burn
        // tutorial then points at the spoiled steak.
        Engine.Run(6.6f);
        Assert.Equal("burned", steak.Status);
        Assert.True(Engine.Find("BurnTutorial").activeSelf);

        Tap("SteakSpot1/Steak");
        // Tapping a burned steak clears the spot without filling the plate and hides the burn
        // hint.
        Engine.Run(0.1f);
        Assert.Equal(0, Engine.Find("SteakSpot1").transform.childCount);
        Assert.Equal("empty", Holder("SteakSpot1").isOccupied);
        Assert.Equal("empty", Holder("SteakPlate1").isOccupied);
        Assert.False(Engine.Find("BurnTutorial").activeSelf);
    }

    [Fact]
    public void TheOvenBakesACheesecakeOnATapAndOpensAgainOnceItIsServed()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run);
        WaitFor(() => Wanting("cheesecake") != null);
        Tap("CakeOven1");
        // The oven takes no taps while baking and opens again only once its cheesecake is served.
        Assert.False(Tappable("CakeOven1"));
        Engine.Run(6.5f);
        Assert.Equal("full", Holder("CheeseCakeHolder1").isOccupied);
        Assert.Equal(new[] { 30 }, Holder("CheeseCakeHolder1").deliveryQueueItemsContentOfHolder);

        CustomerController customer = Wanting("cheesecake");
        int paid = Paid(22, customer);
        Tap("CheeseCakeHolder1");
        Assert.Equal(paid, TopBar.currentCount);
        Assert.Equal("empty", Holder("CheeseCakeHolder1").isOccupied);
        Assert.True(Tappable("CakeOven1"));
        Engine.Run(0.7f);
        Assert.Equal(0, Engine.Find("CheeseCakeHolder1").transform.childCount);
    }

    [Fact]
    public void TheCoffeeMachinePoursOnItsOwnAndACupIsServedFromTheCounter()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run);
        DrinkOrderController counter = Engine.Find("CoffeeGlasses").GetComponent<DrinkOrderController>();
        // Without any tap, the coffee machine fills the first cup within 5 s and refills it 5 s
        // after a serving.
        Engine.Run(5.5f);
        Assert.Equal("full", counter._HoldersDetails[0].holderNo[0].isOccupied);
        Assert.Equal(new[] { 31 }, counter._HoldersDetails[0].holderNo[0].deliveryQueueItemsContentOfHolder);

        WaitFor(() => Wanting("coffee") != null);
        CustomerController customer = Wanting("coffee");
        int paid = Paid(15, customer);
        Tap("CoffeeGlasses");
        Assert.Equal(paid, TopBar.currentCount);
        Assert.Equal("empty", counter._HoldersDetails[0].holderNo[0].isOccupied);
        Engine.Run(5.5f);
        Assert.Equal("full", counter._HoldersDetails[0].holderNo[0].isOccupied);
    }

    [Fact]
    public void OnALikesShiftACustomerCountsOnceTheirWholeOrderIsServed()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run, shift: 1);
        // Shift 1 counts customers, not coins. Serving the coffee alone leaves the count at 0, and
        // the steak that completes the order adds 1 of 13.
        Assert.Equal(MyConstants.TargetTypeProgressUpdate.OnComboCompletion, MyConstants.TargetTypeProgressUpdateEnum);
        Tap("SteakBin");
        Engine.Run(7.3f);
        Tap("SteakSpot1/Steak");
        WaitFor(() => Wanting("coffee") != null && Wanting("steak") != null);

        Tap("CoffeeGlasses");
        Assert.Equal(0, TopBar.currentCount);
        Tap("SteakPlate1");
        Assert.Equal(1, TopBar.currentCount);
        Assert.Equal("1/13", TopBar.targetText.text);
    }

    [Fact]
    public void ACustomerWhoWalksOutFailsLevel71AndTheMapShowsTheSteakKitchensArt()
    {
        using GameRun run = new GameRun();
        StartSteakLevel(run);
        // With nobody serving, a customer walks out within 60 s, which ends the game and shows the
        // don't-lose panel.
        WaitFor(() => Engine.Find("DontLoosePanel").activeSelf, 60f);
        Assert.True(CommonManager.gameIsFinished);

        run.Call("CommonManager", "HidePopup", "DontLoosePanel");
        Assert.True(Engine.Find("LevelFailDetails").activeInHierarchy);
        // Failing costs one of the five hearts.
        Assert.Equal(4, PlayerPrefs.GetInt("TotalHearts"));
        run.Call("CommonManager", "LevelFailPopupDisable");
        WaitFor(() => Engine.SceneName == "SelectionScreen", 5f);
        // The map's first frame shows the loading art of the kitchen left.
        Assert.True(Engine.Find("SteakLoadingFull").activeSelf);
        Assert.False(Engine.Find("DonutLoadingFull").activeSelf);
    }

    [Fact]
    public void TheSteakDownloadSaysNoConnectionWhenTheServerIsStoppedOrLacksTheManifestOrTheBundle()
    {
        using GameRun run = new GameRun();
        // The file server serves an empty folder inside the run's data folder, so a manifest can
        // be added while the test runs.
        string folder = Directory.CreateDirectory(Path.Combine(run.DataFolder, "cdn")).FullName;
        using StaticFileServer server = new StaticFileServer(folder);
        MapTests.ToMap(run);
        // Before PointGameAt the game is not aimed at this server, so the first download reports
        // no connection.
        run.Call("AssetsLoadingScriptSteak", "DownloadAsset", "steakgameplay");
        WaitFor(() => TextOf("SteakDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);

        // The retry two seconds later finds a server with no manifest, the next one a manifest but no bundle.
        StaticFileServer.PointGameAt(server.Address);
        Engine.Run(2.5f);
        // With the manifest added, the next retry starts downloading, then fails on the missing
        // bundle and shows no connection again.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "server", "AssetBundles"), Path.Combine(folder, "AssetBundles"));
        WaitFor(() => TextOf("SteakDownloadText") == APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE, 5f);
        WaitFor(() => TextOf("SteakDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);
        // After the failed download the button can be pressed again, the progress bar is hidden,
        // and nothing logged an exception or an unfinished operation.
        Assert.True(Engine.Find("SteakDownloadButton").GetComponent<Button>().interactable);
        Assert.False(Engine.Find("SteakDownloadProgress").activeSelf);
        Assert.DoesNotContain("Exception", run.Output);
        Assert.DoesNotContain("has not completed", run.Output);
    }
}
