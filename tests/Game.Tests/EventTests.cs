/*
 * Drives the running game through the event the way a player's taps would. It calls named scene
 * behaviours through GameRun, advances simulated time with Engine.Run, and then checks scene
 * names, object activity, button states and the saved CurrencyController values. The helpers build
 * on each other: ToEventMap reaches the event map from a launch, StartLevel opens a kitchen level,
 * and ContinueAt saves chosen progress and relaunches. Serve and Win cook and hand over dishes
 * until the level-complete panel shows. Each test owns its GameRun and disposes it at the end.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The Christmas event, reached as a player reaches it: splash, main menu, the New York map, its
/// event popup, the event map. The event has 20 levels in blocks of five; its kitchen roasts
/// chickens (5 s, 20 coins; cranberry 5 more), bakes cakes (4 s, 10 coins a layer; a layer cake is
/// a second layer from the top oven) and pours hot chocolate (8 coins). Level 1 has 4 customers,
/// who order a roast chicken, a hot chocolate, a layer cake, and a roast chicken with a hot
/// chocolate; the goal is 40 coins.
/// </summary>
public class EventTests
{
    /// <summary>
    /// Every read goes to whatever CurrencyController.Instance is at that moment, so no reference
    /// is carried across a run.Restart.
    /// </summary>
    static CurrencyController Currency { get { return CurrencyController.Instance; } }

    /// <summary>
    /// The 5.1 s first wait lets the splash pass. Each later call gets enough simulated time for
    /// its transition. The final assert stops the test early if the event scene never loaded.
    /// </summary>
    static void ToEventMap(GameRun run)
    {
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        // The popup method is passed the string "false". The 0.6 s wait lets the popup come up
        // before the gameplay load is asked for.
        run.Call("SelectionManager", "BringEventPopUp", "false");
        Engine.Run(0.6f);
        run.Call("SelectionManager", "LoadChristmasGamePlay");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenChristmas", Engine.SceneName);
    }

    static void StartLevel(GameRun run, int level)
    {
        // The level button is picked by object name, EventLevel plus the number (EventLevel7 for
        // level 7), before Play is pressed. The assert confirms the kitchen scene is loaded 1 s
        // later.
        run.Call("EventSelectionManager", "LevelClicked", "EventLevel" + level);
        run.Call("EventSelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("ChristmasGamePlay", Engine.SceneName);
    }

    /// <summary>The event progress as the kitchen leaves it, then a new launch up to the event map.</summary>
    static void ContinueAt(GameRun run, int level, int checkpoint)
    {
        // SaveCurrency must come before run.Restart so that the new launch starts from these
        // values. For example, ContinueAt(run, 7, 1) puts the player on level 7 with checkpoint 1
        // passed.
        Currency.CurrentLevelChristmas = level;
        Currency.EventCheckPoint = checkpoint;
        Currency.SaveCurrency();
        run.Restart();
        ToEventMap(run);
    }

    /// <summary>
    /// A level counts as open only when its map button is interactable, not merely when it is
    /// visible.
    /// </summary>
    static bool Open(string level) { return Engine.Find(level).GetComponent<Button>().interactable; }

    /// <summary>
    /// Taps the oven to start the item, then waits its cooking time plus 0.3 s so it is done. It
    /// then taps the clone spawned under the oven. Cook("CakeOven", "Cake", 4f) waits 4.3 s and
    /// taps CakeOven/Cake(Clone).
    /// </summary>
    static void Cook(string oven, string item, float time)
    {
        Tap(oven);
        Engine.Run(time + 0.3f);
        Tap(oven + "/" + item + "(Clone)");
    }

    /// <summary>Waits for a customer who wants the order, makes it and serves it.</summary>
    static void Serve(string order)
    {
        // Nothing is cooked until Wanting finds a customer asking for this order.
        WaitFor(() => Wanting(order) != null);
        // Chicken dishes leave from ChickenTray1 unless a branch below picks another tray.
        string tray = "ChickenTray1";
        // Hot chocolate is not made here. The test waits until either mug holder is full and
        // serves from the first full one, checking Mug1 before Mug2.
        if (order == "hot chocolate")
        {
            WaitFor(() => Holder("Mug1").isOccupied == "full" || Holder("Mug2").isOccupied == "full");
            tray = Holder("Mug1").isOccupied == "full" ? "Mug1" : "Mug2";
        }
        else if (order.Contains("cake"))
        {
            // Both layers of a layer cake are baked before the tray is tapped. That lets the top
            // layer join the first and both go out as one dish.
            tray = "CakeTray1";
            Cook("CakeOven", "Cake", 4f);
            if (order == "layer cake") Cook("CakeTopOven", "CakeTop", 4f);
        }
        else
        {
            Cook("ChickenOven1", "Chicken", 5f);
            // Cranberry is added after the chicken comes out of the oven and before the tray is
            // tapped.
            if (order.Contains("cranberry")) Tap("CranberryBin");
        }
        // After the tray tap hands the dish over, 0.7 s lets the serve finish before the next
        // order is looked for.
        Tap(tray);
        Engine.Run(0.7f);
    }

    static void Win(params string[] orders)
    {
        // Serves the dishes in the given sequence. It then waits up to 20 s for the complete
        // panel, gives it 1.5 s to settle, and checks that the top bar's count reached
        // MyConstants.GOAL.
        foreach (string order in orders) Serve(order);
        WaitFor(() => Engine.Find("LevelCompleteDetails").activeInHierarchy, 20f);
        Engine.Run(1.5f);
        Assert.True(TopBarController.Instance.currentCount >= MyConstants.GOAL);
    }

    [Fact]
    public void TheFirstVisitSeedsTheEventOnceFromTheNewYorkPopup()
    {
        using GameRun run = new GameRun();
        // The launch is walked by hand rather than through ToEventMap, so each stage can be
        // checked on the way.
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        Assert.True(Engine.Find("EventButton").activeInHierarchy);
        run.Call("SelectionManager", "BringEventPopUp", "false");
        Engine.Run(0.6f);
        Assert.True(Engine.Find("EventPopup").GetComponent<Image>().enabled);
        run.Call("SelectionManager", "LoadChristmasGamePlay");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenChristmas", Engine.SceneName);
        // A first visit seeds level 1, 0 event coins and no checkpoint. Only level 1 is open, and
        // map nodes up to Node5 show while Node6 does not.
        Assert.Equal(1, Currency.CurrentLevelChristmas);
        Assert.Equal(0, Currency.CoinsChristmas);
        Assert.Equal(0, Currency.EventCheckPoint);
        Assert.Equal("0", Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.True(Open("EventLevel1"));
        Assert.False(Open("EventLevel2"));
        Assert.True(Engine.Find("Node5").activeSelf);
        Assert.False(Engine.Find("Node6").activeSelf);

        // Level 1 is won: the event's coins and level are kept, not seeded again.
        Currency.CoinsChristmas = 45;
        // The 45 coins are set before ContinueAt so that its SaveCurrency stores them along with
        // level 2. The relaunch must show 45 rather than resetting the coins to 0.
        ContinueAt(run, 2, 0);
        Assert.Equal(45, Currency.CoinsChristmas);
        Assert.Equal("45", Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.False(Open("EventLevel1"));
        Assert.True(Open("EventLevel2"));
    }

    [Fact]
    public void AWonLevelPaysChristmasCoinsAndASpoonAndOpensTheNextLevel()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        StartLevel(run, 1);
        Serve("roast chicken");
        Serve("hot chocolate");

        // The layer cake: the top layer goes onto the first one, and the two are served as one
        // dish of 20 coins and a tip of 4 coins times the patience left, rounded up.
        int before = TopBarController.Instance.currentCount;
        // Worked range: the 20-coin dish plus a tip of 4 times a patience in (0, 1], rounded up,
        // is 1 to 4. That makes a rise of 21 to 24.
        Serve("layer cake");
        Assert.InRange(TopBarController.Instance.currentCount, before + 21, before + 24);
        // Both layers leave CakeTray1 together, so one serve empties it.
        Assert.Equal("empty", Holder("CakeTray1").isOccupied);

        Win("roast chicken", "hot chocolate");
        // The event purse gains the level's takings plus the combo bonus. Ordinary coins stay at
        // 500, spoons reach 11, and the event level moves to 2.
        int earned = TopBarController.Instance.currentCount;
        Assert.Equal(earned + _ComboController.Instance.ComboBonus, Currency.CoinsChristmas);
        Assert.Equal(500, Currency.Coins);
        Assert.Equal(11, Currency.Spoons);
        Assert.Equal(2, Currency.CurrentLevelChristmas);

        // Closing the complete popup returns to the event map. Its coin text must match the saved
        // event coins, and the open level must have moved from 1 to 2.
        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenChristmas", Engine.SceneName);
        Assert.Equal(Currency.CoinsChristmas.ToString(), Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.False(Open("EventLevel1"));
        Assert.True(Open("EventLevel2"));
    }

    [Fact]
    public void EveryFifthWinSetsACheckpointWhoseGiftBoxPays()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // Relaunches at level 5 with no checkpoint yet.
        ContinueAt(run, 5, 0);
        StartLevel(run, 5);
        // Winning level 5, the last level of the first block of five, sets checkpoint 1, moves the
        // level to 6 and shows Node10 on the map.
        Win("cake", "roast chicken with cranberry", "cake", "hot chocolate", "roast chicken with cranberry", "hot chocolate");
        Assert.Equal(1, Currency.EventCheckPoint);
        Assert.Equal(6, Currency.CurrentLevelChristmas);
        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.True(Engine.Find("Node10").activeSelf);
        Assert.True(Open("EventLevel6"));

        // Checkpoint 1's box pays a spoon, 2's an insta cook, 3's a price doubler; each once.
        int spoons = Currency.Spoons;
        // The three counts are snapshot before any box is opened, so the totals below show each
        // box paid exactly once.
        int instaCook = Currency.InstaCookCount;
        int doubler = Currency.PriceDoublerCount;
        // Checkpoint 1's box is already on the map after the win. For 2 and 3 the test marks the
        // checkpoint level completed and relaunches at the level after its block; checkpoint 2
        // gives level 2 * 5 + 1 = 11.
        for (int checkpoint = 1; checkpoint <= 3; checkpoint++)
        {
            if (checkpoint > 1)
            {
                MyUtils.SetBool("CheckPointLevelCompleted" + checkpoint, true);
                ContinueAt(run, checkpoint * 5 + 1, checkpoint);
            }
            Assert.True(Engine.Find("GiftBox" + checkpoint).activeSelf);
            // A click shows the reward, plants the checkpoint's flag and hides the box.
            // UpdateCurrency then closes the reward panel.
            run.Call("EventCheckpointController", "GiftBoxClicked");
            Assert.True(Engine.Find("GiftReward").activeSelf);
            Assert.True(Engine.Find("Flag" + checkpoint).activeSelf);
            Assert.False(Engine.Find("GiftBox" + checkpoint).activeSelf);
            run.Call("UpdateCurrencyText", "UpdateCurrency");
            Assert.False(Engine.Find("GiftReward").activeSelf);
        }
        Assert.Equal(spoons + 1, Currency.Spoons);
        Assert.Equal(instaCook + 1, Currency.InstaCookCount);
        Assert.Equal(doubler + 1, Currency.PriceDoublerCount);

        // After a relaunch, box 3 stays hidden and all three flags stay up, so opened boxes
        // persist past the session.
        run.Restart();
        ToEventMap(run);
        Assert.False(Engine.Find("GiftBox3").activeSelf);
        Assert.True(Engine.Find("Flag1").activeSelf && Engine.Find("Flag2").activeSelf && Engine.Find("Flag3").activeSelf);
    }

    [Fact]
    public void AFailSendsThePlayerBackToTheFirstLevelOfItsBlock()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // Level 7 with checkpoint 1 lies in the second block, levels 6 to 10.
        ContinueAt(run, 7, 1);
        StartLevel(run, 7);
        // No dish is served, so customers run out. Up to 120 s is allowed for the out-of-customers
        // panel.
        WaitFor(() => Engine.Find("OutOfCustomersPanel").GetComponent<Image>().enabled, 120f);
        run.Call("CommonManager", "HidePopup", "OutOfCustomersPopup");
        // The fail costs one heart, taking a full five down to 4.
        Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.HEARTS));

        // Dismissing the fail popup drops the event back to 6, the first level of the block, and
        // locks 7. The relaunch below shows that this state is saved.
        run.Call("CommonManager", "LevelFailPopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenChristmas", Engine.SceneName);
        Assert.Equal(6, Currency.CurrentLevelChristmas);
        Assert.True(Open("EventLevel6"));
        Assert.False(Open("EventLevel7"));

        run.Restart();
        ToEventMap(run);
        Assert.True(Open("EventLevel6"));
        Assert.False(Open("EventLevel7"));
    }

    [Fact]
    public void AShiftOrBonusLevelLookedAtInNewYorkDoesNotCarryIntoTheEvent()
    {
        using GameRun run = new GameRun();
        // Uses the MapTests helper to reach the New York map.
        MapTests.ToMap(run);
        // Level 1's first shift is won, level 11 reached, and the bonus building has opened.
        Currency.CurrentLevel = 11;
        // Level 11 and level 1's SubLevelNo of 1 are both saved before the restart so that the
        // next launch has them.
        Currency.SaveCurrency();
        LevelInfoController.Instance.levels[0].SubLevelNo = 1;
        DataControl.Instance.SaveGame();
        run.Restart();
        MapTests.ToMap(run);
        // Backdates the bonus timer's start, stored as DateTime ticks, by 4 h 5 s so that the next
        // launch finds its countdown over.
        PlayerPrefs.SetString(MyConstants.BONUS_LEVEL_IS_TIMER_STARTED, DateTime.Now.AddHours(-4).AddSeconds(-5).Ticks.ToString());
        run.Restart();
        MapTests.ToMap(run);
        // Opening level 1's popup and then the bonus building's leaves New York selection state
        // behind for the event to ignore.
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "ClosePopup", "LevelPopup");
        Engine.Run(1f);
        run.Call("BonusLevelTimerScript", "BonusLevelBuildingClicked");
        run.Call("SelectionManager", "ClosePopup", "LevelPopup");
        Engine.Run(1f);

        // The event is entered without ToEventMap's waits. A goal of 40 and a customer wanting
        // roast chicken show that event level 1 loaded, not the New York shift or the bonus level.
        run.Call("SelectionManager", "BringEventPopUp", "false");
        run.Call("SelectionManager", "LoadChristmasGamePlay");
        Engine.Run(1f);
        run.Call("EventSelectionManager", "LevelClicked", "EventLevel1");
        Assert.Equal("40", Engine.Find("GoalText").GetComponent<Text>().text);
        run.Call("EventSelectionManager", "PlayClicked");
        Engine.Run(1f);
        WaitFor(() => Wanting("roast chicken") != null);
    }

    [Fact]
    public void TheEventClockCountsDownAndClosesTheEventWhenItEnds()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // EventTimer on the map's EventTimeText holds the seconds left in timeRemaining.
        EventTimer clock = Engine.Find("EventTimeText").GetComponent<EventTimer>();
        double left = clock.timeRemaining;
        Engine.Run(3f);
        // After 3 s of simulated time the remaining time has dropped by 3, to one decimal place.
        // The label shows it rounded up to a whole second through Numbers.FormatTime.
        Assert.Equal(left - 3, clock.timeRemaining, 1);
        Assert.Equal(Numbers.FormatTime(Mathf.CeilToInt((float)clock.timeRemaining)), Engine.Find("EventTimeText").GetComponent<Text>().text);

        // With 1 s left, running 1.5 s lets the clock run out, which hides both the event button
        // and the event popup.
        clock.timeRemaining = 1;
        Engine.Run(1.5f);
        Assert.False(Engine.Find("EventButton").activeSelf);
        Assert.False(Engine.Find("EventPopup").activeSelf);
    }

    [Fact]
    public void HomeReturnsToNewYork()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // HomeClick loads the New York selection screen. It shows the ordinary 500 coins rather
        // than the event purse, and the event button is still offered.
        run.Call("EventSelectionManager", "HomeClick");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.Equal("500", Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.True(Engine.Find("EventButton").activeInHierarchy);
    }

    [Fact]
    public void WinningTheLastLevelEndsTheEventAndItsCollectPaysOneOfEachBoost()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // Relaunches at level 20 with all three checkpoints passed.
        ContinueAt(run, 20, 3);
        StartLevel(run, 20);
        Win("roast chicken", "hot chocolate", "cake", "roast chicken with cranberry", "cake", "hot chocolate", "roast chicken with cranberry", "hot chocolate");
        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        // Winning moves the level past the last one to 21. That brings up the event-complete popup
        // and leaves level 20 closed.
        Assert.Equal(21, Currency.CurrentLevelChristmas);
        Assert.True(Engine.Find("EventCompletePopup").GetComponent<Image>().enabled);
        Assert.False(Open("EventLevel20"));

        // The six boost counts are read in one fixed order both times, so Assert.Equal compares
        // them element by element.
        int[] before = { Currency.BurnProoferCount, Currency.PriceDoublerCount, Currency.InstaCookCount,
            Currency.ExtraCustomerCount, Currency.ExtraTimerCount, Currency.DazzlerCount };
        run.Call("EventSelectionManager", "EventCompletedCollectClick");
        // The collect button is no longer interactable once clicked.
        Assert.False(Engine.Find("EventCompleteCollect").GetComponent<Button>().interactable);
        int[] after = { Currency.BurnProoferCount, Currency.PriceDoublerCount, Currency.InstaCookCount,
            Currency.ExtraCustomerCount, Currency.ExtraTimerCount, Currency.DazzlerCount };
        // Each of the six boosts rose by exactly one.
        Assert.Equal(before.Select(n => n + 1), after);

        run.Call("EventSelectionManager", "HomeClick");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        // The event button is gone in New York, and a relaunch shows the same counts, so the
        // collect was saved.
        Assert.False(Engine.Find("EventButton").activeSelf);
        run.Restart();
        MapTests.ToMap(run);
        Assert.Equal(after, new[] { Currency.BurnProoferCount, Currency.PriceDoublerCount, Currency.InstaCookCount,
            Currency.ExtraCustomerCount, Currency.ExtraTimerCount, Currency.DazzlerCount });
    }

    [Fact]
    public void AfterTheNewYorkBurnTutorialATapBinsABurntChickenAndFreesItsOven()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // The burn tutorial flag is set before the level starts, as if the New York burn tutorial
        // had already been seen.
        MyUtils.SetBool("isBurnTutorialActive", true);
        StartLevel(run, 1);
        Tap("ChickenOven1");
        // The chicken's cooking component is kept so the test can watch its Status, allowing up to
        // 15 s for it to reach burned.
        ValentineCookingController chicken = Engine.Find("ChickenOven1/Chicken(Clone)").GetComponent<ValentineCookingController>();
        WaitFor(() => chicken.Status == "burned", 15f);
        Tap("ChickenOven1/Chicken(Clone)");
        // Tapping the burnt chicken leaves the oven with no children. The next oven tap starts a
        // fresh one, and no exception text may reach the output.
        Assert.Equal(0, Engine.Find("ChickenOven1").transform.childCount);
        Tap("ChickenOven1");
        Assert.Equal(1, Engine.Find("ChickenOven1").transform.childCount);
        Assert.DoesNotContain("Exception", run.Output);
    }

    [Fact]
    public void AVideoOnTheEventMapPaysAHeartThatIsShownOrASpoon()
    {
        using GameRun run = new GameRun();
        ToEventMap(run);
        // Two lives are spent and the game relaunched before the video, so the video starts from 3
        // hearts and takes the count to 4.
        Currency.UseLife();
        Currency.UseLife();
        run.Restart();
        ToEventMap(run);
        run.Call("EventSelectionManager", "ShowAddLifeRewarded");
        run.Call("EventSelectionManager", "RewardedPopUpYesClicked", "rewardEnergy");
        Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.HEARTS));
        // Heart icons follow the count: Heart4's icon is shown and Heart5's is not.
        Assert.True(Engine.Find("Hearts/Heart4/Icon").activeSelf);
        Assert.False(Engine.Find("Hearts/Heart5/Icon").activeSelf);
        // The spoons video adds one spoon, and SpoonsText shows the new total.
        int spoons = Currency.Spoons;
        run.Call("EventSelectionManager", "ShowAddGemRewarded");
        run.Call("EventSelectionManager", "RewardedPopUpYesClicked", "rewardSpoons");
        Assert.Equal(spoons + 1, Currency.Spoons);
        Assert.Equal((spoons + 1).ToString(), TextOf("SpoonsText"));
        Assert.DoesNotContain("Exception", run.Output);
    }

    [Fact]
    public void TheEventDownloadSaysNoConnectionWhenTheServerIsStoppedOrLacksTheManifestOrTheBundle()
    {
        using GameRun run = new GameRun();
        // A cdn/ChristmasEvent folder under the run's data folder starts empty. The local server
        // is rooted at its parent, cdn.
        string folder = Directory.CreateDirectory(Path.Combine(run.DataFolder, "cdn", "ChristmasEvent")).FullName;
        using StaticFileServer server = new StaticFileServer(Path.GetDirectoryName(folder));
        MapTests.ToMap(run);
        // Before the game is pointed at the server, the download fails and shows the no-connection
        // message within 5 s.
        run.Call("ValentineAssetLoadingScript", "DownloadAsset", "christmasgameplay");
        WaitFor(() => TextOf("EventDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);

        // The retry two seconds later finds a server with no manifest, the next one a manifest but no bundle.
        StaticFileServer.PointGameAt(server.Address);
        // The 2.5 s wait covers the retry, which finds no manifest in the empty folder.
        Engine.Run(2.5f);
        // Only the AssetBundles manifest is copied from the test output's server folder. The next
        // retry therefore starts downloading and then fails on the missing bundle.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "server", "ChristmasEvent", "AssetBundles"), Path.Combine(folder, "AssetBundles"));
        WaitFor(() => TextOf("EventDownloadText") == "DOWNLOADING", 5f);
        WaitFor(() => TextOf("EventDownloadText") == APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, 5f);
        // After the failure the download button is usable again and the progress bar is hidden.
        // The output holds neither exception text nor "has not completed".
        Assert.True(Engine.Find("EventDownloadButton").GetComponent<Button>().interactable);
        Assert.False(Engine.Find("EventDownloadProgress").activeSelf);
        Assert.DoesNotContain("Exception", run.Output);
        Assert.DoesNotContain("has not completed", run.Output);
    }

    [Fact]
    public void TheRewardedButtonComesBackAfterAVideoOnBothMaps()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Engine.Run(1.5f);
        run.Call("SelectionManager", "ShowAddGemRewarded");
        run.Call("SelectionManager", "RewardedPopUpGemsYesClicked", "rewardSpoons");
        // On each map the rewarded button hides once its video pays and shows again after 1.5 s.
        Assert.False(Engine.Find("RewardedButton").activeSelf);
        Engine.Run(1.5f);
        Assert.True(Engine.Find("RewardedButton").activeSelf);

        run.Restart();
        ToEventMap(run);
        Engine.Run(1.5f);
        run.Call("EventSelectionManager", "ShowAddGemRewarded");
        run.Call("EventSelectionManager", "RewardedPopUpYesClicked", "rewardSpoons");
        Assert.False(Engine.Find("RewardedButton").activeSelf);
        Engine.Run(1.5f);
        Assert.True(Engine.Find("RewardedButton").activeSelf);
    }
}
