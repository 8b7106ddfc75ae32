using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The breakfast kitchen, reached as a player reaches it: splash, main menu, map, a level from 32
/// on (the saved level is set to it, as the won levels before leave it). Pancakes and eggs cook in
/// 7 s and burn 6 s later; a pancake is served with syrup on its plate, an egg on its own plate or
/// with toast. Juice pours in 5 s, toast from its machine (level 34 on) takes 5 s, ice cream
/// (level 41 on) 6 s. Prices: pancake 12, syrup 4, egg 10, toast 5, juice 8, ice cream 10.
/// Level 32's first shift plays the breakfast tutorial, level 34's the egg-and-toast one.
/// </summary>
public class BreakfastTests
{
    /// <summary>
    /// Goes to the map once so the save exists, writes the level into it, and restarts so the game
    /// starts again from that save. Restarting returns to the start, so ToMap is needed a second
    /// time before the level can be picked.
    /// </summary>
    static void StartLevel(GameRun run, int level)
    {
        MapTests.ToMap(run);
        // CurrentLevel alone would be lost by the restart; only the saved value carries over.
        CurrencyController.Instance.CurrentLevel = level;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level" + level);
        run.Call("SelectionManager", "PlayClicked");
        // One second of game time lets the kitchen scene load before its name is checked.
        Engine.Run(1f);
        Assert.Equal("BreakfastGamePlay", Engine.SceneName);
    }

    static TopBarController TopBar { get { return TopBarController.Instance; } }

    /// <summary>
    /// The first holder of the first group on the JuiceGlasses controller; these tests only see its
    /// isOccupied as "full" or "empty".
    /// </summary>
    static DrinkOrderController.HoldersDetails.HolderNo JuiceGlass
    {
        get { return Engine.Find("JuiceGlasses").GetComponent<DrinkOrderController>()._HoldersDetails[0].holderNo[0]; }
    }

    /// <summary>
    /// activeInHierarchy, so an object whose parent is inactive counts as not shown.
    /// </summary>
    static bool Shown(string name) { return Engine.Find(name).activeInHierarchy; }

    /// <summary>
    /// One look round the kitchen, as a player plays: cooked food onto the plates, syrup on the
    /// pancakes, each ready dish to the customer who wants it, and new food on the stoves while
    /// a plate is free for it.
    /// </summary>
    static void Work()
    {
        // Pancakes and eggs are handled in the same way: two stoves and two trays each, named by
        // kind and number.
        foreach (string kind in new[] { "PanCake", "Egg" })
        {
            string[] stoves = { kind + "Stove1", kind + "Stove2" };
            string[] trays = { kind + "Tray1", kind + "Tray2" };
            foreach (string stove in stoves)
            {
                Transform s = Engine.Find(stove).transform;
                // Only cooked food is moved. Burned food is left alone, because a tap bins it, as
                // the burn test shows.
                if (s.childCount > 0 && s.GetChild(0).GetComponent<BreakfastCookingController>().Status == "cooked")
                {
                    Engine.Tap(s.GetChild(0).gameObject);
                    // A short frame lets the tapped food reach its tray before the trays are
                    // checked.
                    Engine.Frame(0.02f);
                }
            }
            foreach (string tray in trays)
            {
                // A pancake tray holding only the pancake (one queued item) gets syrup. Afterwards
                // the queue is {0, 1}, as the first test checks, which makes two items.
                if (kind == "PanCake" && Holder(tray).isOccupied == "pancake" && Holder(tray).deliveryQueueItemsContentOfHolder.Count == 1) Tap("SyrupBin");
                string dish = kind == "PanCake" ? "pancake" : "egg";
                // Ready means two items for a pancake and one for an egg. The tray is tapped only
                // when some customer wants that dish, so nothing is served to no one.
                if (Holder(tray).deliveryQueueItemsContentOfHolder.Count == (kind == "PanCake" ? 2 : 1) && Wanting(dish) != null) Tap(tray);
            }
            // Counts stoves and trays in use. With one pancake cooking and one on a tray, busy is
            // 2, which is not under trays.Length, so no new pancake goes on until one is served.
            int busy = stoves.Count(s => Holder(s).isOccupied != "empty") + trays.Count(t => Holder(t).isOccupied != "empty");
            if (busy < trays.Length) Tap(kind + "Bin");
        }
        // Juice is served only once the glass is full and someone wants it.
        if (JuiceGlass.isOccupied == "full" && Wanting("juice") != null) Tap("JuiceGlasses");
    }

    [Fact]
    public void Level32PlaysTheBreakfastTutorialThenServingEveryoneWinsTheLevelAndOpensLevel33()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 32);
        Engine.Run(2f);
        Assert.True(Shown("BreakfastIntroTutorial"));
        // While the intro tutorial is up, no customer has come yet.
        Assert.Empty(CommonManager.Instance.CurrentlyAvailableCustomers);

        // A pancake: the first customer comes in when it goes on the stove.
        run.Call("GamePlayTutorialController", "ChangeToPanCakeBinTutorial", "BreakfastIntroTutorial");
        Tap("PanCakeBin");
        Assert.Single(CommonManager.Instance.CurrentlyAvailableCustomers);
        // The 7 s cooking time plus a margin.
        Engine.Run(7.3f);
        Assert.True(Shown("PutInTrayTutorial"));
        Tap("PanCakeStove1/PanCake");
        Tap("SyrupBin");
        // Item 0 is the pancake and item 1 the syrup.
        Assert.Equal(new[] { 0, 1 }, Holder("PanCakeTray1").deliveryQueueItemsContentOfHolder);
        Tap("PanCakeTray1");
        Assert.Equal("1/7", TopBar.targetText.text);

        // An egg and a juice for the second customer.
        Engine.Run(3.6f);
        Assert.True(Shown("EggBinTutorial"));
        Tap("EggBin");
        Engine.Run(7.3f);
        Tap("EggStove1/Egg");
        Tap("EggTray1");
        Assert.True(JuiceGlass.isOccupied == "full");
        Tap("JuiceGlasses");
        // The second customer is counted only after both the egg and the juice are served.
        Assert.Equal("2/7", TopBar.targetText.text);
        Assert.False(GamePlayTutorialController.isBreakfastTutorialActive);
        Assert.False(Engine.Find("BreakfastTutorial").GetComponent<Image>().enabled);

        // The other seven customers come by themselves and are served as they ask.
        for (float t = 0; !Shown("LevelCompleteDetails"); t += 0.1f)
        {
            Assert.True(t < 200f, "the level did not end");
            Work();
            Engine.Run(0.1f);
        }
        Assert.Equal(9, CommonManager.customerCount);
        Assert.True(TopBar.currentCount >= 7);

        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        // Winning saves the next level as current and unlocks its button on the map.
        Assert.Equal(33, CurrencyController.Instance.CurrentLevel);
        Assert.True(Engine.Find("Level33").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ABreakfastTutorialLeftPartwayIsNotShownAgainAndCustomersComeNextTime()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 32);
        Engine.Run(2f);
        Assert.True(Shown("BreakfastIntroTutorial"));
        // Leaves through the quit panel while the intro tutorial is still showing.
        run.Call("CommonManager", "QuitPanelOKClicked", "QuitOkButton");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);

        run.Call("SelectionManager", "LevelClicked", "Level32");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("BreakfastGamePlay", Engine.SceneName);
        Engine.Run(3f);
        // Back in the same level, the tutorial stays hidden and customers arrive without it.
        Assert.False(Shown("BreakfastIntroTutorial"));
        Assert.NotEmpty(CommonManager.Instance.CurrentlyAvailableCustomers);
    }

    [Fact]
    public void APanCakeLeftOnTheStoveCooksThenBurnsAndATapBinsIt()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 33);
        Tap("PanCakeBin");
        BreakfastCookingController pancake = Engine.Find("PanCakeStove1/PanCake").GetComponent<BreakfastCookingController>();
        // The checks bracket the change in status: still uncooked at 6.8 s, cooked at 7.3 s, still
        // cooked at 13.3 s, burned at 13.9 s.
        Engine.Run(6.8f);
        Assert.NotEqual("cooked", pancake.Status);
        Engine.Run(0.5f);
        Assert.Equal("cooked", pancake.Status);
        Engine.Run(6f);
        Assert.Equal("cooked", pancake.Status);
        Engine.Run(0.6f);
        Assert.Equal("burned", pancake.Status);
        // The first burn shows the burn tutorial.
        Assert.True(Shown("BurnTutorial"));

        Tap("PanCakeStove1/PanCake");
        Engine.Run(0.1f);
        // A burned pancake is removed from the stove, and nothing reaches the tray.
        Assert.Equal(0, Engine.Find("PanCakeStove1").transform.childCount);
        Assert.Equal("empty", Holder("PanCakeStove1").isOccupied);
        Assert.Equal(0, Engine.Find("PanCakeTray1").transform.childCount);
        Assert.False(Shown("BurnTutorial"));
    }

    [Fact]
    public void Level34TeachesToastFromTheMachineOnAnEggAndServesIt()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 34);
        Engine.Run(5f);
        Assert.True(Shown("EggToastIntroTutorial"));
        Assert.True(Shown("ToastMachine1"));
        // During the egg-and-toast tutorial the machine is visible, but its collider is off, so it
        // can't be tapped yet.
        Assert.False(Engine.Find("ToastMachine1").GetComponent<Collider2D>().enabled);

        run.Call("GamePlayTutorialController", "ChangeToEggBinToastTut", "EggToastIntroTutorial");
        Tap("EggBin");
        Engine.Run(7.3f);
        Tap("EggStove1/Egg");
        Assert.Equal("egg", Holder("EggTray1").isOccupied);

        // The toast machine makes a slice in 5 s; a tap on it puts it on the egg's plate.
        Tap("ToastMachine1");
        // No toast at 4.5 s, one slice at 5.5 s, which brackets the 5 s the toast takes.
        Engine.Run(4.5f);
        Assert.Equal(0, Engine.Find("ToastHolder1").transform.childCount);
        Engine.Run(1f);
        Assert.Equal(1, Engine.Find("ToastHolder1").transform.childCount);
        Tap("ToastHolder1");
        Engine.Run(0.1f);
        Assert.Equal(0, Engine.Find("ToastHolder1").transform.childCount);
        // Item 2 is the egg and item 3 the toast.
        Assert.Equal(new[] { 2, 3 }, Holder("EggTray1").deliveryQueueItemsContentOfHolder);
        // The machine can be tapped again once its slice has been taken.
        Assert.True(Engine.Find("ToastMachine1").GetComponent<Collider2D>().enabled);

        Tap("EggTray1");
        Assert.Equal("1/13", TopBar.targetText.text);
        Assert.False(GamePlayTutorialController.isBreakfastTutorialActive);
        Assert.False(Engine.Find("BreakfastTutorial").GetComponent<Image>().enabled);
        Assert.False(Shown("PutInTrayTutorial"));
        Assert.False(Shown("ServeOrderTutorial"));
    }

    [Fact]
    public void IceCreamComesFromItsMachineOnATapAndIsServed()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 42);
        Tap("IceCreamMachine1");
        // The collider stays off while the ice cream is being made, so a second tap does nothing.
        Assert.False(Engine.Find("IceCreamMachine1").GetComponent<Collider2D>().enabled);
        Engine.Run(6.5f);
        Assert.Equal("full", Holder("IceCreamHolder1").isOccupied);
        Assert.Equal(new[] { 5 }, Holder("IceCreamHolder1").deliveryQueueItemsContentOfHolder);

        // The ice cream is served only once a customer asks for it.
        WaitFor(() => Wanting("ice cream") != null);
        Tap("IceCreamHolder1");
        Assert.Equal("1/15", TopBar.targetText.text);
        Assert.Equal("empty", Holder("IceCreamHolder1").isOccupied);
        Assert.True(Engine.Find("IceCreamMachine1").GetComponent<Collider2D>().enabled);
        // The holder is empty at once, and its served object is gone within 0.7 s.
        Engine.Run(0.7f);
        Assert.Equal(0, Engine.Find("IceCreamHolder1").transform.childCount);
    }

    [Fact]
    public void AJuiceFromTheMachineIsServedForItsPriceAndTheGlassIsFilledAgain()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 33);
        WaitFor(() => Wanting("juice") != null && JuiceGlass.isOccupied == "full");
        Tap("JuiceGlasses");
        // 8 is the juice price; nothing else has been sold in this level.
        Assert.Equal(8, TopBar.currentCount);
        Assert.Equal("empty", JuiceGlass.isOccupied);
        Engine.Run(0.7f);
        // A new glass appears in the holder, and it is full after 5 more seconds of pouring.
        Assert.Equal(1, Engine.Find("JuiceGlass1").transform.childCount);
        Engine.Run(5f);
        Assert.Equal("full", JuiceGlass.isOccupied);
    }

    [Fact]
    public void ACustomerWhoWalksOutFailsALevelThatMayLoseNoneAndCostsAHeart()
    {
        using GameRun run = new GameRun();
        StartLevel(run, 33);
        // Nobody is served, so the test waits up to 60 s of game time for a customer to walk out.
        WaitFor(() => Shown("DontLoosePanel"), 60f);
        Assert.True(CommonManager.gameIsFinished);

        run.Call("CommonManager", "HidePopup", "DontLoosePanel");
        // The test expects 4 hearts once the failed level has been counted.
        Assert.Equal(4, PlayerPrefs.GetInt("TotalHearts"));
        Assert.True(Shown("LevelFailDetails"));
        run.Call("CommonManager", "LevelFailPopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        // A failed level 33 leaves level 34 locked.
        Assert.False(Engine.Find("Level34").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheRestaurantDownloadSaysNoConnectionWhenTheServerIsStoppedOrLacksTheManifestOrTheBundle()
    {
        using GameRun run = new GameRun();
        // The folder starts empty and is served over HTTP by the StaticFileServer.
        string folder = Directory.CreateDirectory(Path.Combine(run.DataFolder, "cdn")).FullName;
        using StaticFileServer server = new StaticFileServer(folder);
        MapTests.ToMap(run);
        run.Call("AssetsLoadingScript", "DownloadAsset", "breakfastgameplay");
        // Before the game is pointed at the server, the download fails and the no-connection
        // message appears.
        WaitFor(() => TextOf("BreakfastDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);

        // The retry two seconds later finds a server with no manifest, the next one a manifest but no bundle.
        StaticFileServer.PointGameAt(server.Address);
        Engine.Run(2.5f);
        // A manifest now exists on the server, but the bundle it names does not.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "server", "AssetBundles"), Path.Combine(folder, "AssetBundles"));
        WaitFor(() => TextOf("BreakfastDownloadText") == APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE, 5f);
        // The message moves to downloading, then back to no connection when the bundle can't be
        // fetched. The button can be used again to retry.
        WaitFor(() => TextOf("BreakfastDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);
        Assert.True(Engine.Find("BreakfastDownloadButton").GetComponent<Button>().interactable);
        Assert.False(Shown("BreakfastDownloadProgress"));
        // The download should raise no exception, and it should not read data from a WWW before
        // its download has finished.
        Assert.DoesNotContain("Exception", run.Output);
        Assert.DoesNotContain("has not completed", run.Output);
    }
}
