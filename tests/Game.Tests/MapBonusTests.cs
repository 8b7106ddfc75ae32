/*
 * Plays the New York map's side features as a returning player meets them. Progress is saved
 * through CurrencyController and PlayerPrefs and the game relaunched. ReachLevel is the usual way
 * in: it writes the current level, saves and relaunches to the map. Timed features are moved on by
 * backdating their saved start stamps rather than by running hours of simulated time. Serve reads
 * the kitchen's customer list directly, fries donuts, and serves juice once its holder fills.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The level map's bonus building, extra shifts, daily reward, first-time tutorials and rate
/// popup, each reached from the start command as a player reaches it.
/// </summary>
public class MapBonusTests
{
    /// <summary>The player has got as far as the level: the game saves it, and starts again.</summary>
    static void ReachLevel(GameRun run, int level)
    {
        // Saving before run.Restart is what lets the relaunch open the map at this level.
        CurrencyController.Instance.CurrentLevel = level;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
    /// </summary>
    static bool Shown(string name) { return Engine.Find(name).activeInHierarchy; }

    [Fact]
    public void BonusBuildingOpensFourHoursAfterItsLevelAndPlaysATimedDonutLevelThatCompletes()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Before level 11 the bonus timer image is off.
        Assert.False(Engine.Find("BonusLevelTimer").GetComponent<Image>().enabled);

        // Reaching level 11 starts the four-hour countdown. At 0.1 s it reads 3h 59m and the
        // building is locked.
        ReachLevel(run, 11);
        Engine.Run(0.1f);
        Assert.StartsWith("3h 59m", Engine.Find("BonusLevelTimeText").GetComponent<Text>().text);
        Assert.False(Engine.Find("BonusLevelBuilding").GetComponent<Button>().interactable);

        // Four hours later the countdown has run out, whichever visits came in between.
        run.Restart();
        // The backdated stamp is written between two relaunches. The second one finds the
        // countdown over, the building open and the label empty.
        MapTests.ToMap(run);
        PlayerPrefs.SetString(MyConstants.BONUS_LEVEL_IS_TIMER_STARTED, DateTime.Now.AddHours(-4).AddSeconds(-5).Ticks.ToString());
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Engine.Find("BonusLevelBuilding").GetComponent<Button>().interactable);
        Assert.Equal("", Engine.Find("BonusLevelTimeText").GetComponent<Text>().text);

        // The player looks at level 11 first, then goes to the bonus building.
        run.Call("SelectionManager", "LevelClicked", "Level11");
        run.Call("SelectionManager", "ClosePopup", "LevelPopup");
        Engine.Run(1f);
        // Coins are read before the bonus level so its payout can be checked.
        int coins = CurrencyController.Instance.Coins;
        run.Call("BonusLevelTimerScript", "BonusLevelBuildingClicked");
        // The building reuses the level popup, titled Bonus Level and showing a screenshot instead
        // of the target box. The donut scene then runs at Hard difficulty.
        Assert.Equal("Bonus Level", Engine.Find("LevelNoText").GetComponent<Text>().text);
        Assert.True(Shown("BonusLevelScreenShot"));
        Assert.False(Shown("TargetBox"));
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
        Assert.Equal("Hard", MyConstants.DIFFICULTY);

        // It counts up to 300 s and cannot be failed: customers who walk out end nothing.
        int start = TopBarController.Instance.CountDown;
        // 200 s of simulated time move CountDown up by about 200, with 5 s of slack either way,
        // and no fail panel appears.
        Engine.Run(200f);
        Assert.InRange(TopBarController.Instance.CountDown, start + 195, start + 205);
        Assert.False(Shown("LevelFailDetails"));
        // Up to 110 s more lets the 300 s run end with the complete panel showing.
        WaitFor(() => Shown("LevelCompleteDetails"), 110f);
        Engine.Run(1.5f);
        Assert.True(Shown("OneCard"));
        // Achievement 17's target reaches 1, and coins rise by the level's takings,
        // temp_CurrentCount, plus 10.
        Assert.Equal(1, AchievementController.Instance.AchivementsArray[17].CurrentTarget);
        Assert.Equal(coins + TopBarController.temp_CurrentCount + 10, CurrencyController.Instance.Coins);

        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        // Back on the map the level stays 11 and level 11's SubLevelNo stays 0. The building is
        // locked again with a fresh 3h 59m countdown.
        Assert.Equal(11, CurrencyController.Instance.CurrentLevel);
        Assert.Equal(0, LevelInfoController.Instance.levels[10].SubLevelNo);
        Assert.False(Engine.Find("BonusLevelBuilding").GetComponent<Button>().interactable);
        Assert.StartsWith("3h 59m", Engine.Find("BonusLevelTimeText").GetComponent<Text>().text);
    }

    [Fact]
    public void TheBonusAndCupcakeTimersKeepTheirOwnStartTimes()
    {
        using GameRun run = new GameRun();
        // CommentCardCount is set before ReachLevel's save and relaunch. Both the bonus and the
        // cupcake timer then start at 3h 59m.
        MapTests.ToMap(run);
        CurrencyController.Instance.CommentCardCount = 18;
        ReachLevel(run, 11);
        Engine.Run(0.1f);
        Text cupcakeTime = Engine.FindBehaviour("TimerScript").GetComponentInChildren<Text>();
        Assert.StartsWith("3h 59m", Engine.Find("BonusLevelTimeText").GetComponent<Text>().text);
        Assert.StartsWith("3h 59m", cupcakeTime.text);

        // Only the bonus stamp is backdated. After the relaunch the cupcake timer still reads 3h
        // 59m, so the two timers do not share a start time.
        PlayerPrefs.SetString(MyConstants.BONUS_LEVEL_IS_TIMER_STARTED, DateTime.Now.AddHours(-4).AddSeconds(-5).Ticks.ToString());
        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(0.1f);
        Assert.True(Engine.Find("BonusLevelBuilding").GetComponent<Button>().interactable);
        // The Text is looked up again because the relaunch builds the scene anew.
        cupcakeTime = Engine.FindBehaviour("TimerScript").GetComponentInChildren<Text>();
        Assert.StartsWith("3h 59m", cupcakeTime.text);
    }

    /// <summary>Waits for a seated customer who wants the order, makes it and serves it.</summary>
    static void Serve(string order)
    {
        // Waits up to 60 s for a customer who is seated, not leaving, and has an order label
        // matching this dish.
        WaitFor(() => CommonManager.Instance.CurrentlyAvailableCustomers.Any(c => c.isOnSeat && !c.isLeaving
            && c.orderItem.Any(o => o.GetComponent<Text>().text == order)), 60f);
        // Juice is not made here. The test waits for JuiceHolder1 to fill and taps it to serve.
        if (order == "juice")
        {
            WaitFor(() => Engine.Find("JuiceHolder1").GetComponent<HolderInfo>().isOccupied == "full", 60f);
            Tap("JuiceHolder1");
            return;
        }
        // A donut comes from DonutBin after 4.3 s. A chocolate donut gets a ChocolateBin tap
        // before Tray1 serves it.
        Tap("DonutBin");
        Engine.Run(4.3f);
        Tap("Donut");
        if (order == "chocolate donut") Tap("ChocolateBin");
        Tap("Tray1");
        Engine.Run(0.7f);
    }

    [Fact]
    public void ClearedDonutLevelsGetAnExtraShiftThatPaysOneCardAndDoesNotAdvanceTheLevel()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The ten donut levels are cleared (their first-level tutorial long seen).
        for (int i = 0; i < 10; i++) LevelInfoController.Instance.levels[i].SubLevelNo = 3;
        // Setting SubLevelNo 3 on each of the first ten levels marks them cleared. This and the
        // tutorial flag are in place before ReachLevel relaunches.
        DataControl.Instance.SaveGame();
        MyUtils.SetBool("isTutorialActive", true);
        ReachLevel(run, 11);
        // Exactly one of Shift1 to Shift110 is shown, the one at ExtraShiftDonutIndex plus one,
        // with the index in 0 to 9; index 0 shows Shift1. A relaunch keeps that same shift.
        string[] shifts = Enumerable.Range(1, 110).Select(n => "Shift" + n).Where(Shown).ToArray();
        Assert.Single(shifts);
        int index = CurrencyController.Instance.ExtraShiftDonutIndex;
        Assert.Equal("Shift" + (index + 1), shifts[0]);
        Assert.InRange(index, 0, 9);
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Shown(shifts[0]));

        // Say the shift fell on level 1, whose first shift the player knows.
        CurrencyController.Instance.ExtraShiftDonutIndex = 0;
        // The index is set before ReachLevel's save, so the relaunch puts the shift on level 1.
        ReachLevel(run, 11);
        Assert.True(Shown("Shift1"));
        int spoons = CurrencyController.Instance.Spoons;
        run.Call("SelectionManager", "LevelClicked", "Shift1");
        // The shift opens as Level 111 and carries the donut extra-shift tag.
        Assert.Equal("Level 111", Engine.Find("LevelNoText").GetComponent<Text>().text);
        Assert.True(Shown("ExtraShiftTag/Donut"));
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
        foreach (string order in new[] { "donut", "chocolate donut", "juice", "chocolate donut", "juice", "donut", "juice", "chocolate donut" })
            Serve(order);
        WaitFor(() => Shown("LevelCompleteDetails"), 20f);
        Engine.Run(1.5f);
        // The extra shift pays one card and no spoons. It leaves the level at 11 and marks the
        // shift as played.
        Assert.True(Shown("OneCard"));
        Assert.Equal(spoons, CurrencyController.Instance.Spoons);
        Assert.Equal(11, CurrencyController.Instance.CurrentLevel);
        Assert.True(CurrencyController.Instance.IsExtraShiftDonutPlayed);

        // Back on the map the played shift gives way to a new one.
        run.Call("CommonManager", "LevelCompletePopupDisable");
        // Leaving the shift clears the played flag and leaves level 1's SubLevelNo at 3.
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.False(CurrencyController.Instance.IsExtraShiftDonutPlayed);
        Assert.Equal(3, LevelInfoController.Instance.levels[0].SubLevelNo);
        Assert.Single(Enumerable.Range(1, 110).Select(n => "Shift" + n), Shown);
    }

    [Fact]
    public void TheDailyRewardOpensWhenItsCountdownEndsAndTheRewardDayMovesOnOnce()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The daily reward panel is still hidden at 9 s and showing by 10.5 s, with a one-day
        // debug time and day 1 logged as due.
        Engine.Run(9f);
        Assert.False(Shown("PanelDailyReward"));
        Engine.Run(1.5f);
        Assert.True(Shown("PanelDailyReward"));
        NiobiumStudios.DailyRewardsInterface rewards = Engine.Find("PanelDailyReward").GetComponent<NiobiumStudios.DailyRewardsInterface>();
        Assert.Equal(TimeSpan.FromDays(1), rewards.dailyRewards.debugTime);
        Assert.Contains("[DailyRewards] Day 1 reward is due", run.Output);
        // The panel is hidden by hand without claiming. After a relaunch it opens again, but the
        // log reports day 1 as already claimed.
        Engine.Find("PanelDailyReward").SetActive(false);

        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Shown("PanelDailyReward"));
        rewards = Engine.Find("PanelDailyReward").GetComponent<NiobiumStudios.DailyRewardsInterface>();
        Assert.Equal(TimeSpan.FromDays(1), rewards.dailyRewards.debugTime);
        Assert.Contains("[DailyRewards] Day 1 reward already claimed", run.Output);
    }

    [Fact]
    public void FirstTimeTutorialsShowOnceStepOnByTheirButtonsAndAreKeptAsSeen()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Reaching level 8 shows the second-tier popup with its image on, and its finish method
        // hides it.
        ReachLevel(run, 8);
        Assert.True(Shown("SecondTierPop"));
        Assert.True(Engine.Find("SecondTierTutorial").GetComponent<Image>().enabled);
        run.Call("AdditionalTutorialController", "FinishLevel_7_SecondTierTut");
        Assert.False(Shown("SecondTierPop"));

        // The daily reward tutorial has two steps. Finishing the first brings the second after 0.8
        // s, and finishing that one turns the tutorial image off.
        run.Call("AdditionalTutorialController", "StartDailyReward1Tut");
        Assert.True(Shown("DailyReward1Pop"));
        run.Call("AdditionalTutorialController", "FinishDailyReward1Tut");
        Assert.False(Shown("DailyReward1Pop"));
        Engine.Run(0.8f);
        Assert.True(Shown("DailyReward2Pop"));
        run.Call("AdditionalTutorialController", "FinishDailyReward2Tut");
        Assert.False(Shown("DailyReward2Pop"));
        Assert.False(Engine.Find("DailyRewardTutorial").GetComponent<Image>().enabled);

        // The upgrade tutorial locks Play until its finish method runs.
        run.Call("AdditionalTutorialController", "StartTimeToUpgradeTut");
        Assert.False(Engine.Find("PlayButton").GetComponent<Button>().interactable);
        Engine.Run(0.8f);
        Assert.True(Shown("TimeToUpgradePop"));
        run.Call("AdditionalTutorialController", "FinishTimeToUpgradeTut");
        Assert.True(Engine.Find("PlayButton").GetComponent<Button>().interactable);
        Assert.False(Shown("TimeToUpgradePop"));

        run.Restart();
        MapTests.ToMap(run);
        // After a relaunch none of these tutorials show, even when their start methods are called,
        // and Play stays usable.
        Assert.False(Shown("SecondTierPop"));
        run.Call("AdditionalTutorialController", "StartDailyReward1Tut");
        run.Call("AdditionalTutorialController", "StartTimeToUpgradeTut");
        Engine.Run(0.8f);
        Assert.False(Shown("DailyReward1Pop"));
        Assert.False(Shown("TimeToUpgradePop"));
        Assert.True(Engine.Find("PlayButton").GetComponent<Button>().interactable);

        // In the kitchen: the dazzler tutorial at level 10 shows after 3 s and goes by its button.
        ReachLevel(run, 10);
        run.Call("SelectionManager", "LevelClicked", "Level10");
        run.Call("SelectionManager", "PlayClicked");
        // Running 4 s covers the 3 s delay. The finish call records DazzlerBoostTut as seen.
        Engine.Run(4f);
        Assert.True(Shown("DazzlerTutorialPop"));
        run.Call("AdditionalTutorialController", "FinishDazzlerBoostTut");
        Assert.False(Shown("DazzlerTutorialPop"));
        Assert.True(MyUtils.GetBool("DazzlerBoostTut"));
    }

    [Fact]
    public void TheRatePopupShowsAtItsLevelsUntilRatedAndLaterMovesItOn()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // At level 5 the rate popup appears within 1 s, centred at x 0.
        ReachLevel(run, 5);
        Engine.Run(1f);
        Assert.True(Engine.Find("RateUs").GetComponent<Image>().enabled);
        Assert.Equal(0f, Engine.Find("RateUsPopup").transform.localPosition.x, 1);
        // Later hides it, and it stays hidden through a relaunch at the same level.
        run.Call("RateUsPopManager", "LaterClicked", "RateUsPopup");
        Engine.Run(1f);
        Assert.False(Engine.Find("RateUs").GetComponent<Image>().enabled);

        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(1f);
        Assert.False(Engine.Find("RateUs").GetComponent<Image>().enabled);

        // At level 10 it shows again. Rate logs the store URL as OpenURL and hides the popup.
        ReachLevel(run, 10);
        Engine.Run(1f);
        Assert.True(Engine.Find("RateUs").GetComponent<Image>().enabled);
        run.Call("RateUsPopManager", "RateUsClicked");
        Assert.Contains("[OpenURL] " + MyConstants.RATE_APP_URL, run.Output);
        Engine.Run(1f);
        Assert.False(Engine.Find("RateUs").GetComponent<Image>().enabled);

        // Once rated, the popup stays hidden at level 15.
        ReachLevel(run, 15);
        Engine.Run(1f);
        Assert.False(Engine.Find("RateUs").GetComponent<Image>().enabled);
    }
}
