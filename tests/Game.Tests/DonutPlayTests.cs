using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// In a donut level, beside the service: pause, quit, the offer of more time, the boosts and the
/// first level's tutorial, reached from the start as a player reaches them.
/// </summary>
public class DonutPlayTests
{
    /// <summary>From the map: the player has reached the given level (the kitchen saves it so).</summary>
    static void Reach(GameRun run, int level)
    {
        // Setting the level is not enough on its own: SaveCurrency stores it, and Restart reloads
        // the game so that ToMap builds the map from the saved state.
        CurrencyController.Instance.CurrentLevel = level;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
    }

    /// <summary>From the map into the kitchen, by a player who has seen level 1's tutorial.</summary>
    static void Play(GameRun run, string level, params string[] boosts)
    {
        // Marking level 1's tutorial as seen keeps it out of the way, so that every level played
        // through here runs a normal shift. Boosts are ticked after a level is chosen and before
        // Play, and one second of running covers the load into DonutGamePlay.
        MyUtils.SetBool("isTutorialActive", true);
        run.Call("SelectionManager", "LevelClicked", level);
        foreach (string boost in boosts) run.Call("BoostController", "BoostClicked", boost);
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
    }

    static CustomerController Seated(string order = null)
    {
        // Returns the first customer who is seated and not leaving. When an order is given, the
        // customer must also have an order item whose Text reads exactly that order, such as
        // "chocolate donut". The result is null when no customer matches, which WaitFor polls on.
        return CommonManager.Instance.CurrentlyAvailableCustomers.FirstOrDefault(c => c.isOnSeat && !c.isLeaving
            && (order == null || c.orderItem.Any(o => o.GetComponent<Text>().text == order)));
    }

    /// <summary>A popup window has moved in when it stands at the middle of its backdrop.</summary>
    static bool Shown(string window)
    {
        return Math.Abs(Engine.Find(window).transform.localPosition.x) < 1f
            && Engine.Find(window).transform.parent.gameObject.GetComponent<Image>().enabled;
    }

    static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }

    static CurrencyController Currency { get { return CurrencyController.Instance; } }

    [Fact]
    public void PauseStopsTheShiftResumeGoesOnAndQuittingCostsAHeart()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Play(run, "Level1");
        WaitFor(() => Seated() != null);
        CustomerController customer = Seated();
        // A donut is put on to cook before the pause, so the pause can be checked against a ring
        // fill that would otherwise rise.
        Tap("DonutBin");
        Engine.Run(1f);

        run.Call("CommonManager", "PauseClicked");
        Engine.Run(0.6f);
        Assert.True(Shown("PauseWindow"));
        Assert.Equal("Level 1", TextOf("PauseLevelText"));
        // Pausing also asks for an interstitial, and the only trace of that is the text in
        // run.Output.
        Assert.Contains("interstitial for placement 3", run.Output);
        float patience = customer.currentCustomerPatience;
        float cooking = Engine.Find("Stove1/Donut/DonutRing").GetComponent<Image>().fillAmount;
        int customersLeft = TopBarController.Instance.CountDown;
        // Ten seconds while paused must leave patience, the donut ring's fill and the countdown of
        // customers exactly as they were.
        Engine.Run(10f);
        Assert.Equal(patience, customer.currentCustomerPatience);
        Assert.Equal(cooking, Engine.Find("Stove1/Donut/DonutRing").GetComponent<Image>().fillAmount);
        Assert.Equal(customersLeft, TopBarController.Instance.CountDown);

        run.Call("CommonManager", "ResumeClicked");
        Engine.Run(1f);
        Assert.False(Shown("PauseWindow"));
        Assert.True(customer.currentCustomerPatience < patience);
        Assert.True(Engine.Find("Stove1/Donut/DonutRing").GetComponent<Image>().fillAmount > cooking);

        // Going to the city from the pause menu opens the quit window. Confirming it costs one
        // heart: prefs hold 4 hearts and Heart5's icon is hidden.
        run.Call("CommonManager", "PauseClicked");
        run.Call("CommonManager", "ToTheCityClicked");
        Engine.Run(0.6f);
        Assert.True(Shown("QuitWindow"));
        run.Call("CommonManager", "QuitPanelOKClicked", "QuitOkButton");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.HEARTS));
        Assert.False(Engine.Find("Hearts/Heart5/Icon").activeSelf);
    }

    [Fact]
    public void AMissedTimedGoalSellsThirtySecondsMoreForAHundredSpoons()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Level 4 asks for 70 coins in 60 s; this player has no extra-time boost left.
        Currency.ExtraTimerCount = 0;
        Currency.Spoons = 150;
        Reach(run, 4);
        Play(run, "Level4");
        // The wait allows 70 s, which covers the level's 60 s timer. With no extra-time boost
        // left, only the spoons option shows: 150 spoons held against 100 required.
        WaitFor(() => Shown("OutOfTimePopup"), 70f);
        Assert.True(Active("OutOfTimeUseSpoons"));
        Assert.False(Active("OutOfTimeUseBoost"));
        Assert.Equal("150", TextOf("OutOfTimeHave"));
        Assert.Equal("100", TextOf("OutOfTimeRequired"));

        // Paying puts 30 s on the countdown, and five seconds later it reads 25 while the game is
        // still running. The spoons drop to 150 − 100 = 50, and the check after the restart shows
        // that this was saved.
        run.Call("CommonManager", "OutOfTimerOkClicked", "100");
        Assert.Equal(30, TopBarController.Instance.CountDown);
        Engine.Run(5f);
        Assert.Equal(25, TopBarController.Instance.CountDown);
        Assert.False(CommonManager.gameIsFinished);
        Assert.False(Shown("OutOfTimePopup"));

        run.Restart();
        MapTests.ToMap(run);
        Assert.Equal(50, Currency.Spoons);
        Assert.Equal(0, Currency.ExtraTimerCount);
    }

    [Fact]
    public void EachBoostDoesWhatItSays()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Currency.CupCakeCount = 1;
        MyUtils.SetBool("CupCakeUsageTut", true);
        Reach(run, 41);
        Play(run, "Level1", "BurnProoferLock", "PriceDoublerLock", "InstaCookLock");
        // Each boost ticked on the selection screen is taken from its stock once, from 3 to 2. The
        // burn proofer's tick then shows in the kitchen.
        Assert.Equal(2, Currency.BurnProoferCount);
        Assert.Equal(2, Currency.PriceDoublerCount);
        Assert.Equal(2, Currency.InstaCookCount);
        Assert.True(Engine.Find("GpBurnProoferTick").activeSelf);

        // Insta cook: the donut is done at once; the burn proofer: it never burns.
        Tap("DonutBin");
        Engine.Run(0.1f);
        CookingController donut = Engine.Find("Stove1/Donut").GetComponent<CookingController>();
        // Insta cook makes the donut cooked after only 0.1 s. It is still cooked 12 s later, so
        // the burn proofer kept it from burning.
        Assert.Equal("cooked", donut.Status);
        Engine.Run(12f);
        Assert.Equal("cooked", donut.Status);

        // The price doubler: the chocolate donut's 15 coins count 30, besides the tip.
        Tap("Stove1/Donut");
        Tap("ChocolateBin");
        WaitFor(() => Seated("chocolate donut") != null);
        Tap("Tray1");
        // The difference between currentCount and totalMoneyMade is what this level has earned so
        // far. The price doubler makes the chocolate donut's 15 coins count 15 × 2 = 30.
        Assert.Equal(30, TopBarController.Instance.currentCount - DonutGpManager.totalMoneyMade);

        // The dazzler holds everyone's patience for 10 s.
        WaitFor(() => Seated() != null);
        CustomerController customer = Seated();
        float patience = customer.currentCustomerPatience;
        // Using the dazzler takes one from a stock of 10, leaving 9. The patience is unchanged at
        // 9.5 s and has fallen by 10.5 s, which brackets the 10 s hold.
        run.Call("GamePlayBoostController", "DazzlerClicked", "DazzlerButton");
        Assert.Equal(9, Currency.DazzlerCount);
        Engine.Run(9.5f);
        Assert.Equal(patience, customer.currentCustomerPatience);
        Engine.Run(1f);
        Assert.True(customer.currentCustomerPatience < patience);

        // The cupcake fills the least patient customer.
        CustomerController least = CommonManager.Instance.CurrentlyAvailableCustomers.OrderBy(c => c.currentCustomerPatience).First();
        Assert.True(least.currentCustomerPatience < 30f);
        run.Call("GamePlayBoostController", "CupCakeClicked", "CupCakeButton");
        Assert.InRange(least.currentCustomerPatience, 29.9f, 30f);
        Assert.InRange(least.patienceBarFillFG.fillAmount, 0.99f, 1f);
        Assert.Equal(0, Currency.CupCakeCount);
    }

    [Fact]
    public void BoostsTickedWhilePausedAreEachPaidOnceOnResume()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Reach(run, 41);
        Play(run, "Level1");
        Engine.Run(2f);
        // Boosts ticked while paused are charged on resume: burn proofer and price doubler drop
        // from 3 to 2 and become active. Insta cook stays at 3 because it was not ticked.
        run.Call("CommonManager", "PauseClicked");
        run.Call("GamePlayBoostController", "BoostClicked", "GpBurnProofer");
        run.Call("GamePlayBoostController", "BoostClicked", "GpPriceDoubler");
        run.Call("CommonManager", "ResumeClicked");
        Assert.True(BoostController.isBurnProoferActive);
        Assert.True(BoostController.isPriceDoublerActive);
        Assert.Equal(2, Currency.BurnProoferCount);
        Assert.Equal(2, Currency.PriceDoublerCount);
        Assert.Equal(3, Currency.InstaCookCount);

        Engine.Run(1f);
        // A second pause and resume must not charge for the boosts that are already running.
        run.Call("CommonManager", "PauseClicked");
        run.Call("CommonManager", "ResumeClicked");
        Assert.Equal(2, Currency.BurnProoferCount);
        Assert.Equal(2, Currency.PriceDoublerCount);
    }

    [Fact]
    public void TheFirstLevelOneTeachesServingStepByStep()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The level is entered without Play, so the tutorial flag is not set and level 1's
        // tutorial runs. During the introduction no customers come, and tapping the donut bin puts
        // nothing on Stove1.
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(5f);
        Assert.True(Active("IntroductionTutorial"));
        Assert.True(Engine.Find("GameplayTutorial").GetComponent<Image>().enabled);
        Assert.Empty(CommonManager.Instance.CurrentlyAvailableCustomers);
        Tap("DonutBin");
        Assert.Equal(0, Engine.Find("Stove1").transform.childCount);

        run.Call("GamePlayTutorialController", "ChangeToCookingTutorial", "IntroductionTutorial");
        Engine.Run(0.4f);
        Assert.True(Active("CookingBinTutorial"));
        Tap("DonutBin");
        // 4.3 s is long enough for the donut on the stove to cook. Each tap then moves the
        // tutorial on by one step: into the tray, topping, serving, and after the first serve, the
        // juice.
        Engine.Run(4.3f);
        Assert.True(Active("PutInTrayTutorial"));
        Tap("Stove1/Donut");
        Assert.True(Active("AddToppingTutorial"));
        Tap("ChocolateBin");
        Assert.True(Active("ServeOrderTutorial"));
        WaitFor(() => Seated("chocolate donut") != null);
        Tap("Tray1");
        Assert.False(Active("ServeOrderTutorial"));
        Engine.Run(3.5f);
        Assert.True(Active("ServeOrderAgainTutorial"));
        WaitFor(() => Seated("juice") != null);
        Tap("JuiceHolder1");
        Assert.False(Active("ServeOrderAgainTutorial"));
        Assert.False(Engine.Find("GameplayTutorial").GetComponent<Image>().enabled);
        Assert.Equal(23, TopBarController.Instance.currentCount - DonutGpManager.totalMoneyMade);
        // The shift goes on: after the tutorial's two, the other four customers come by themselves.
        WaitFor(() => TopBarController.Instance.CountDown < 4, 10f);
    }

    [Fact]
    public void TheFirstLevelTwoTeachesAComboAndTheJuiceMachineGoesOnAfter()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Reach(run, 2);
        Play(run, "Level2");
        Engine.Run(2f);
        Assert.True(Active("ComboIntroTutorial"));
        // The combo tutorial asks for three serves in a set order: Tray2, then Tray1, then the
        // juice. Finishing it ends the combo tutorial and gives a combo bonus of 10. The juice
        // machine then refills its holder to "full" by itself.
        run.Call("GamePlayTutorialController", "ChangeToServeFirstOrder", "ComboIntroTutorial");
        WaitFor(() => Active("ComboServeFirstTutorial") && Seated("donut") != null, 10f);
        Tap("Tray2");
        Assert.True(Active("ComboServeSecondTutorial"));
        Tap("Tray1");
        Assert.True(Active("ComboServeThirdTutorial"));
        Tap("JuiceHolder1");
        Assert.False(GamePlayTutorialController.isComboTutorialActive);
        Assert.Equal(10, _ComboController.Instance.ComboBonus);
        WaitFor(() => Engine.Find("JuiceHolder1").GetComponent<HolderInfo>().isOccupied == "full", 10f);
    }

    [Fact]
    public void ATutorialLeftPartwayIsNotShownAgainAndTheLevelPlaysWithoutIt()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(3f);
        Assert.True(Active("IntroductionTutorial"));
        // Quitting partway through the introduction is enough to keep the tutorial from coming
        // back. The second visit does not go through Play either, so the flag set in Play plays no
        // part here.
        run.Call("CommonManager", "PauseClicked");
        run.Call("CommonManager", "QuitPanelOKClicked", "QuitOkButton");
        Engine.Run(1f);

        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.False(Active("IntroductionTutorial"));
        WaitFor(() => Seated("chocolate donut") != null, 10f);
        // Without the tutorial, the donut bin works at once: one donut is on Stove1.
        Tap("DonutBin");
        Assert.Equal(1, Engine.Find("Stove1").transform.childCount);
    }

    [Fact]
    public void ATrayMatchesAnOrderOnlyIngredientForIngredientAndEachIngredientPaysItsOwnPrice()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The donut is upgraded (12 coins), the chocolate is not (5).
        StoreController.Instance.StoreItemArray[0].CurrentUpgradeLevel = 1;
        Play(run, "Level1");
        WaitFor(() => Seated("chocolate donut") != null);
        Tap("DonutBin");
        Engine.Run(4.3f);
        Tap("Stove1/Donut");
        Tap("ChocolateBin");
        // A list with two ingredients, the same count as the order but not the same ingredients,
        // is refused. The tray is matched ingredient for ingredient, not by count.
        Assert.False(Engine.Find("Tray1").GetComponent<OrderController>().CheckForOrderServing(new System.Collections.Generic.List<int> { 0, 0 }));
        Tap("Tray1");
        // Each ingredient is paid at its own level: the upgraded donut's 12 plus the plain
        // chocolate's 5 makes 17.
        Assert.Equal(17, TopBarController.Instance.currentCount - DonutGpManager.totalMoneyMade);
    }

    [Fact]
    public void ACustomerServedAsPatienceRunsOutLeavesServed()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        Play(run, "Level1");
        WaitFor(() => Seated("chocolate donut") != null);
        CustomerController customer = Seated("chocolate donut");
        Tap("DonutBin");
        Engine.Run(4.3f);
        Tap("Stove1/Donut");
        Tap("ChocolateBin");
        // The customer is served only when patience is below 0.5, and still leaves marked as
        // served rather than as a customer who ran out.
        WaitFor(() => customer.currentCustomerPatience < 0.5f);
        Tap("Tray1");
        Engine.Run(2f);
        Assert.True(customer.isServedLocal);
    }

    [Fact]
    public void ACupcakeWithNoCustomerToTakeItIsKept()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(5f);
        Assert.Empty(CommonManager.Instance.CurrentlyAvailableCustomers);
        Currency.CupCakeCount = 1;
        // With no customer in the kitchen, the cupcake has no one to go to and the stock stays at
        // 1.
        run.Call("GamePlayBoostController", "CupCakeClicked", "CupCakeButton");
        Assert.Equal(1, Currency.CupCakeCount);
    }
}
