/*
 * Drives the map scene through GameRun and Engine to check hearts, spoons, boosts, paid spoon
 * packs, rewarded videos and the starter pack. Each test starts a fresh run and reaches the map
 * with MapTests.ToMap. It then changes state through CurrencyController or PlayerPrefs and checks
 * both the stored values and the text on screen. A run.Restart followed by ToMap again shows that
 * a value was saved, not only held in memory. Popups take time to come in, so tests advance the
 * engine clock before calling Shown.
 */
using System;
using TorlaRa;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>Hearts, the spoon shop, boosts, purchases, rewarded videos and the starter pack on the map.</summary>
public class MapShopTests
{
    /// <summary>
    /// Reads the heart count from PlayerPrefs under MyConstants.HEARTS, apart from the heart icons,
    /// which Lit checks separately.
    /// </summary>
    static int Hearts { get { return PlayerPrefs.GetInt(MyConstants.HEARTS); } }

    /// <summary>
    /// A heart is lit when the Icon child of Hearts/HeartN is active, so Lit(4) asks about the
    /// fourth heart.
    /// </summary>
    static bool Lit(int heart) { return Engine.Find("Hearts/Heart" + heart + "/Icon").activeSelf; }

    /// <summary>A popup window has moved in when it stands at the middle of its backdrop.</summary>
    static bool Shown(string window)
    {
        // Both conditions must hold. A window that is centred while its backdrop Image is off, or
        // one that is off to the side with the backdrop on, is not shown. The 1-unit margin allows
        // for float error at the end of the move.
        return Math.Abs(Engine.Find(window).transform.localPosition.x) < 1f
            && Engine.Find(window).transform.parent.gameObject.GetComponent<Image>().enabled;
    }

    /// <summary>Runs game time a hundred times faster, as a long wait on the map.</summary>
    static void RunFast(float gameSeconds)
    {
        // With timeScale at 100, every scaled timer runs 100 game seconds per engine second, so
        // 3610 game seconds take 36.1 s of engine time. The scale is reset to 1 afterwards so that
        // later waits in the same test run at normal speed.
        Time.timeScale = 100f;
        Engine.Run(gameSeconds / 100f);
        Time.timeScale = 1f;
    }

    [Fact]
    public void HeartsComeBackOneAnHourUpToFiveAndFiftySpoonsFillThemAll()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Two shifts lost in the kitchen.
        CurrencyController.Instance.UseLife();
        // Two lives are taken while the player is in the kitchen, which leaves 3 of the 5 hearts.
        CurrencyController.Instance.UseLife();
        // The restart makes the map rebuild its heart row from the saved count, so only hearts 1
        // to 3 are lit.
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Lit(3));
        Assert.False(Lit(4));

        // 3610 s is one hour plus ten seconds. One heart returns (3 to 4), and the next hour's
        // countdown has already run ten seconds, so it reads 59:5x.
        RunFast(3610f);
        Assert.Equal(4, Hearts);
        Assert.True(Lit(4));
        Assert.False(Lit(5));
        Assert.StartsWith("59:", TextOf("HeartsTimeText"));
        // Another full hour brings the fifth heart. At the cap of five the countdown stays at
        // 00:00 and no new hour starts.
        RunFast(3600f);
        Assert.Equal(5, Hearts);
        Assert.True(Lit(5));
        Assert.Equal("00:00", TextOf("HeartsTimeText"));

        CurrencyController.Instance.UseLife();
        CurrencyController.Instance.UseLife();
        // With only the starting 10 spoons the full refill is refused: the out-of-spoons popup
        // comes in and the hearts stay at 3.
        run.Call("RestoreEnergy", "RestoreCompleteEnergy");
        Engine.Run(0.6f);
        Assert.True(Shown("OutOfSpoonsWindow"));
        Assert.Equal(3, Hearts);

        // 60 spoons pay for the refill, 60 - 50 = 10 left, and both missing hearts return at once
        // with no wait.
        CurrencyController.Instance.Spoons = 60;
        run.Call("RestoreEnergy", "RestoreCompleteEnergy");
        Assert.Equal(5, Hearts);
        Assert.Equal(10, CurrencyController.Instance.Spoons);
        Assert.Equal("10", TextOf("SpoonsText"));
    }

    [Fact]
    public void InfiniteLivesShowTheirPanelAndCountDownEachTimeTheyAreTurnedOn()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // ActiveInfiniteLives takes its length as a string, and "60" gives a one-minute panel.
        run.Call("InfiniteEnergy", "ActiveInfiniteLives", "60");
        Engine.Run(1.1f);
        Assert.True(Engine.Find("InfinitePanel").activeSelf);
        Assert.Matches("^00:5[89]$", TextOf("InfiniteTimeText"));   // the real time since the last save counts too
        // Once the minute is over, the panel hides itself and the saved active flag goes back to
        // 0.
        Engine.Run(60f);
        Assert.False(Engine.Find("InfinitePanel").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(MyConstants.IS_INFINITE_LIVES_ACTIVE));

        // Turning infinite lives on again restarts the countdown from the new length: 30 gives
        // 00:28 or 00:29.
        run.Call("InfiniteEnergy", "ActiveInfiniteLives", "30");
        Engine.Run(1.1f);
        Assert.True(Engine.Find("InfinitePanel").activeSelf);
        Assert.Matches("^00:2[89]$", TextOf("InfiniteTimeText"));
    }

    [Fact]
    public void ABoostPackCostsItsSpoonsAndGivesThreeOrTheOutOfSpoonsPopupShows()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The shop opens with the Dazzler stock at 10.
        run.Call("ShopManager", "EnableShop");
        Engine.Run(0.6f);
        Assert.True(Shown("ShopWindow"));
        Assert.Equal("10", TextOf("DazzlerQty"));

        // GetCost and GetType choose the pack before the confirm popup appears: a cost of 38
        // spoons for boost type 2, whose stock DazzlerQty shows.
        run.Call("ShopManager", "GetCost", "38");
        run.Call("ShopManager", "GetType", "2");
        Engine.Run(0.8f);
        Assert.True(Shown("PurchaseConfirmWindow"));
        // With 10 spoons against a cost of 38, confirming leads to the out-of-spoons popup, and
        // the Dazzler count stays at 10.
        run.Call("ShopManager", "PurchaseBoostOkClicked");
        Engine.Run(0.8f);
        Assert.True(Shown("OutOfSpoonsWindow"));
        Assert.Equal(10, CurrencyController.Instance.DazzlerCount);
        run.Call("ShopManager", "CloseOutOfSpoonPopup");
        Engine.Run(1f);

        // The chosen pack stays selected after the out-of-spoons popup closes, so confirming again
        // with 60 spoons buys it: 60 - 38 = 22 spoons and 10 + 3 = 13 Dazzlers.
        CurrencyController.Instance.Spoons = 60;
        run.Call("ShopManager", "PurchaseBoostOkClicked");
        Engine.Run(1.2f);
        Assert.Equal("13", TextOf("DazzlerQty"));
        Assert.Equal("22", TextOf("SpoonsText"));
        Assert.False(Shown("PurchaseConfirmWindow"));

        // Both new counts are read back after a restart, which shows the purchase reached storage
        // and not only the labels.
        run.Restart();
        MapTests.ToMap(run);
        Assert.Equal(13, CurrencyController.Instance.DazzlerCount);
        Assert.Equal(22, CurrencyController.Instance.Spoons);
    }

    [Fact]
    public void ABoostOpensAtItsLevelAndItsFirstTutorialHoldsPlayUntilItIsPicked()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Below level 11 the Burn Proofer boost stays hidden, and pressing its lock explains why.
        Assert.False(Engine.Find("BurnProoferBoost").activeSelf);
        run.Call("BoostController", "LockClicked", "BurnProoferLock");
        Engine.Run(0.6f);
        Assert.True(Shown("BoostInfoWindow"));
        Assert.Equal("To Unlock, Reach Level 11", TextOf("BoostInfoText"));

        // Setting the level is not enough on its own. SaveCurrency and a restart let the map
        // rebuild the boost row, which shows Burn Proofer with a stock of 3 while Price Doubler
        // stays locked.
        CurrencyController.Instance.CurrentLevel = 11;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Engine.Find("BurnProoferBoost").activeSelf);
        Assert.Equal("3", TextOf("BurnProoferQuantity"));
        Assert.False(Engine.Find("PriceDoublerBoost").activeSelf);

        // Choosing level 11 opens the boost's first tutorial and disables Play until the boost is
        // clicked.
        run.Call("SelectionManager", "LevelClicked", "Level11");
        Assert.True(Engine.Find("BurnProofTutorial").activeSelf);
        Assert.False(Engine.Find("PlayButton").GetComponent<Button>().interactable);
        run.Call("BoostController", "BoostClicked", "BurnProoferLock");
        Assert.True(BoostController.isBurnProoferActive);
        Assert.True(Engine.Find("BurnProoferTick").activeSelf);
        Assert.False(Engine.Find("BurnProofTutorial").activeSelf);
        Assert.True(Engine.Find("PlayButton").GetComponent<Button>().interactable);
        // A second click turns the boost off again, and its quantity label is showing.
        run.Call("BoostController", "BoostClicked", "BurnProoferLock");
        Assert.False(BoostController.isBurnProoferActive);
        Assert.True(Engine.Find("BurnProoferQuantity").activeSelf);

        // With none left, the boost opens the shop instead.
        CurrencyController.Instance.BurnProoferCount = 0;
        // With a stock of 0, clicking the boost opens the shop and the boost stays off.
        run.Call("BoostController", "BoostClicked", "BurnProoferLock");
        Engine.Run(0.6f);
        Assert.True(Shown("ShopWindow"));
        Assert.False(BoostController.isBurnProoferActive);
    }

    [Fact]
    public void APurchaseFailsUnpaidAndEachPaidPackGrantsItsSpoonsOnTheMap()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Without AnswerNextPurchasePaid beforehand, the purchase comes back cancelled: spoons
        // stay at 10, the log says Purchase Cancelled, and no success window comes in.
        run.Call("Purchases", "purchaseIAppItem", "3");
        Assert.Equal(10, CurrencyController.Instance.Spoons);
        Assert.Contains("Purchase Cancelled", run.Output);
        Engine.Run(0.6f);
        Assert.False(Shown("InAppSuccessfulWindow"));

        // grants[sku - 1] is the spoon grant for pack sku, and the running total checks each
        // summary line. For sku 1 these are previous 10, purchased 50 and total 60.
        int[] grants = { 50, 300, 650, 1700, 3500, 7200 };
        int spoons = 10;
        for (int sku = 1; sku <= 6; sku++)
        {
            // Each paid answer covers only one purchase, so it is set again before every purchase.
            AndroidInAppPurchases.AnswerNextPurchasePaid();
            run.Call("Purchases", "purchaseIAppItem", sku.ToString());
            Assert.Equal(spoons + grants[sku - 1], CurrencyController.Instance.Spoons);
            Assert.Equal("Previous Gems : " + spoons, TextOf("HadGemsText"));
            Assert.Equal("Purchased Gems : " + grants[sku - 1], TextOf("PurchasedGemsText"));
            spoons += grants[sku - 1];
            Assert.Equal("Total Gems : " + spoons, TextOf("TotalGemsText"));
        }
        Engine.Run(0.6f);
        Assert.True(Shown("InAppSuccessfulWindow"));

        run.Restart();
        MapTests.ToMap(run);
        // 10 + 50 + 300 + 650 + 1700 + 3500 + 7200 = 13410, read back after a restart.
        Assert.Equal(13410, CurrencyController.Instance.Spoons);
    }

    [Fact]
    public void APaidPackInTheKitchenGrantsItsSpoonsAndShowsTheKitchenPopup()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        // The purchase below is made from inside the donut kitchen scene, not from the map.
        Assert.Equal("DonutGamePlay", Engine.SceneName);

        AndroidInAppPurchases.AnswerNextPurchasePaid();
        run.Call("Purchases", "purchaseIAppItem", "2");
        // Pack 2 grants 300 spoons: 10 + 300 = 310.
        Assert.Equal(310, CurrencyController.Instance.Spoons);
        Assert.Equal("Total Gems : 310", TextOf("TotalGemsText"));
        Engine.Run(0.6f);
        Assert.True(Shown("InAppSuccessfulWindow"));
        // LoadCurrency reloads the stored values over the ones in memory, so an unchanged 310
        // shows the kitchen purchase was saved.
        CurrencyController.Instance.LoadCurrency();
        Assert.Equal(310, CurrencyController.Instance.Spoons);
    }

    [Fact]
    public void AWatchedVideoPaysOneSpoonOrOneHeart()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Engine.Run(1f);
        Assert.True(Engine.Find("RewardedButton").activeSelf);
        run.Call("SelectionManager", "ShowAddGemRewarded");
        Engine.Run(0.6f);
        Assert.True(Shown("AddGemsRewardedWindow"));
        // The argument names the reward. rewardSpoons pays one spoon, 10 to 11, and the log shows
        // the ad request for the rewardedVideo placement.
        run.Call("SelectionManager", "RewardedPopUpGemsYesClicked", "rewardSpoons");
        Assert.Contains("[Advertisement] video for placement rewardedVideo", run.Output);
        Assert.Equal(11, CurrencyController.Instance.Spoons);
        Assert.Equal("11", TextOf("SpoonsText"));
        Engine.Run(1f);
        Assert.False(Shown("AddGemsRewardedWindow"));

        // Two lost hearts and a restart leave 3. The key press and the video each add one, which
        // reaches the cap of 5, where the countdown reads 00:00.
        CurrencyController.Instance.UseLife();
        CurrencyController.Instance.UseLife();
        run.Restart();
        MapTests.ToMap(run);
        // The developers' free-energy key gives one heart, as a video does.
        Input.Press(KeyCode.E);
        Engine.Run(0.1f);
        Assert.Equal(4, Hearts);
        run.Call("SelectionManager", "ShowAddLifeRewarded");
        run.Call("SelectionManager", "RewardedPopUpLifeYesClicked", "rewardEnergy");
        Assert.Equal(5, Hearts);
        Assert.True(Lit(5));
        Assert.Equal("00:00", TextOf("HeartsTimeText"));
    }

    [Fact]
    public void TheStarterPackShowsFromItsLevelAndItsTimerRunsFromTheFirstVisitThere()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Below level 5 the starter pack button stays hidden.
        Assert.False(Engine.Find("StarterPackButton").activeSelf);

        CurrencyController.Instance.CurrentLevel = 5;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Engine.Find("StarterPackButton").activeSelf);
        // The first visit at level 5 starts a 72-hour timer. The second pattern allows for a few
        // seconds spent reaching the map.
        Assert.Matches("^(72h 00m 00s|71h 59m 5[0-9]s)$", TextOf("StarterPackTimeText"));

        // Two hours later the same timer goes on (it is not started again), and as it crosses a
        // minute it shows whole seconds.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        // The start time is saved as DateTime ticks in a string, and it is moved 7198 s back: 72 h
        // minus 7198 s is 70h 00m 02s. The stopwatch was started before this, so its 3 s limit
        // also covers the restart, and the text may fall as low as 69h 59m 56s.
        PlayerPrefs.SetString(MyConstants.STARTER_LAST_TIMER_OPEN, (DateTime.Now.Ticks - TimeSpan.FromSeconds(7198).Ticks).ToString());
        run.Restart();
        MapTests.ToMap(run);
        while (clock.ElapsedMilliseconds < 3000)
        {
            // The text is checked after every short frame, so a single frame that breaks the form
            // while the timer crosses from 70h 00m to 69h 59m fails the test.
            Engine.Frame(0.02f);
            Assert.Matches("^(70h 00m 0[0-2]s|69h 59m 5[6-9]s)$", TextOf("StarterPackTimeText"));
        }
    }
}
