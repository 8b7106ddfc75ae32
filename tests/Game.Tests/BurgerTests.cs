using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The burger kitchen, reached as a player reaches it: splash, main menu, map, level 11 (the saved
/// level is set to 11, as ten won levels leave it). Level 11 first asks for the burn proofer.
/// Its first shift has 7 customers, who order a burger, a burger and a cola, onion rings and a
/// cola, a burger, a burger and onion rings, a cola and a burger, and a burger; the goal is 140
/// coins. A burger (bun 8, patty 12) costs 20, a cola 8, onion rings 10. A patty cooks in 7 s and
/// burns 6 s later; the cola machine pours in 5 s, the onion rings take 6 s. A first visit to level
/// 11 opens with the burger tutorial, which holds the other customers back until its burger is
/// served.
/// </summary>
public class BurgerTests
{
    static void StartLevel11(GameRun run, bool burnProofer = true)
    {
        MapTests.ToMap(run);
        CurrencyController.Instance.CurrentLevel = 11;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level11");
        // The burn proofer's first tutorial holds Play until the boost is picked.
        run.Call("BoostController", "BoostClicked", "BurnProoferLock");
        if (!burnProofer) run.Call("BoostController", "BoostClicked", "BurnProoferLock");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("BurgerGamePlay", Engine.SceneName);
    }

    static TopBarController TopBar { get { return TopBarController.Instance; } }

    static DrinkOrderController.HoldersDetails.HolderNo ColaGlass
    {
        get { return Engine.Find("ColaGlasses").GetComponent<DrinkOrderController>()._HoldersDetails[0].holderNo[0]; }
    }

    /// <summary>The burger tutorial, as it leads: its button, the bun, the patty, the patty onto the bun, the serve.</summary>
    static void PlayBurgerTutorial(GameRun run)
    {
        run.Call("GamePlayTutorialController", "ChangeToBurgerBinTutorial", "BurgerIntroTutorial");
        MakeBurger();
        WaitFor(() => Wanting("burger") != null);
        Tap("BurgerTray1");
        Assert.False(GamePlayTutorialController.isBurgerTutorialActive);
    }

    /// <summary>A bun on the first free tray, a patty on the stove, and the cooked patty onto the bun.</summary>
    static void MakeBurger()
    {
        Tap("BunBin");
        Tap("PattyBin");
        Engine.Run(7.3f);
        Tap("Patty");
    }

    [Fact]
    public void APattyStartedThroughTheCommonTimerCooksThenBurnsAndATapBinsIt()
    {
        using GameRun run = new GameRun();
        StartLevel11(run, burnProofer: false);
        PlayBurgerTutorial(run);
        Tap("BunBin");
        Tap("PattyBin");
        CookingController patty = Engine.Find("BurgerStove1/Patty").GetComponent<CookingController>();
        Engine.Run(6.8f);
        Assert.NotEqual("cooked", patty.Status);
        Engine.Run(0.5f);
        Assert.Equal("cooked", patty.Status);
        Engine.Run(6f);
        Assert.Equal("cooked", patty.Status);
        Engine.Run(0.6f);
        Assert.Equal("burned", patty.Status);
        Assert.True(Engine.Find("BurnTutorial").activeInHierarchy);

        // A burnt patty goes to the bin, not onto the waiting bun.
        Tap("BurgerStove1/Patty");
        Assert.False(Engine.Find("BurnTutorial").activeInHierarchy);
        Engine.Run(0.1f);
        Assert.Equal(0, Engine.Find("BurgerStove1").transform.childCount);
        Assert.Equal("empty", Holder("BurgerStove1").isOccupied);
        Assert.Equal("bun", Holder("BurgerTray1").isOccupied);
        Assert.Equal(new[] { 0 }, Holder("BurgerTray1").deliveryQueueItemsContentOfHolder);
    }

    [Fact]
    public void TheTutorialsBunAndCookedPattyMakeABurgerThatPaysItsPriceAndATip()
    {
        using GameRun run = new GameRun();
        StartLevel11(run);
        Assert.True(Engine.Find("BurgerIntroTutorial").activeInHierarchy);
        Tap("BunBin");
        Assert.Empty(Holder("BurgerTray1").deliveryQueueItemsContentOfHolder);
        run.Call("GamePlayTutorialController", "ChangeToBurgerBinTutorial", "BurgerIntroTutorial");
        Tap("BunBin");
        Assert.Equal("bun", Holder("BurgerTray1").isOccupied);
        Tap("PattyBin");
        Assert.Equal(6, TopBar.CountDown);
        Engine.Run(7.3f);
        Assert.True(Engine.Find("PutInTrayTutorial").activeInHierarchy);
        Tap("Patty");
        Assert.Equal(0, Engine.Find("BurgerStove1").transform.childCount);
        Assert.Equal("patty", Holder("BurgerTray1").isOccupied);
        Assert.Equal(new[] { 0, 1 }, Holder("BurgerTray1").deliveryQueueItemsContentOfHolder);

        WaitFor(() => Wanting("burger") != null);
        CustomerController customer = Wanting("burger");
        Tap("BurgerTray1");
        // 20 for the burger, and the tip: 20 / 5 coins times the patience left, rounded up.
        Assert.InRange(TopBar.currentCount, 21, 24);
        Assert.Equal("empty", Holder("BurgerTray1").isOccupied);
        Assert.False(Engine.Find("ServeOrderTutorial").activeInHierarchy);
        Engine.Run(7f);
        Assert.True(customer == null);
        Assert.Equal(0, Engine.Find("BurgerTray1").transform.childCount);
        // With the tutorial over the other customers come.
        Assert.True(TopBar.CountDown < 6);
    }

    [Fact]
    public void TheColaMachinePoursAGlassThatIsServedAndPouredAgain()
    {
        using GameRun run = new GameRun();
        StartLevel11(run);
        PlayBurgerTutorial(run);
        Assert.Equal("full", ColaGlass.isOccupied);
        WaitFor(() => Wanting("cola") != null);
        CustomerController customer = Wanting("cola");
        int before = TopBar.currentCount;

        Tap("ColaGlasses");
        Assert.Equal(before + 8, TopBar.currentCount);
        Assert.DoesNotContain(customer.orderItem, o => o.GetComponent<Text>().text == "cola");
        Assert.Equal("empty", ColaGlass.isOccupied);
        Engine.Run(0.7f);
        Assert.Equal(1, Engine.Find("ColaGlass1").transform.childCount);
        Engine.Run(5f);
        Assert.Equal("full", ColaGlass.isOccupied);
        Assert.Equal(2, Engine.Find("ColaGlass1").transform.childCount);
    }

    [Fact]
    public void TheOnionRingsMachineFillsItsBasketWhichIsServedAndFilledAgain()
    {
        using GameRun run = new GameRun();
        StartLevel11(run);
        PlayBurgerTutorial(run);
        Assert.Equal("full", Holder("OnionRingsHolder1").isOccupied);
        WaitFor(() => Wanting("onion rings") != null);
        CustomerController customer = Wanting("onion rings");
        int before = TopBar.currentCount;

        Tap("OnionRingsHolder1");
        Assert.Equal(before + 10, TopBar.currentCount);
        Assert.DoesNotContain(customer.orderItem, o => o.GetComponent<Text>().text == "onion rings");
        Assert.Equal("empty", Holder("OnionRingsHolder1").isOccupied);
        Engine.Run(6.4f);
        Assert.Equal("full", Holder("OnionRingsHolder1").isOccupied);
    }

    [Fact]
    public void ServingBurgersAndDrinksUpToTheGoalCompletesLevel11AndOpensLevel12()
    {
        using GameRun run = new GameRun();
        StartLevel11(run);
        PlayBurgerTutorial(run);
        int coins = CurrencyController.Instance.Coins;
        GameObject complete = Engine.Find("LevelCompleteDetails");
        for (float t = 0; !complete.activeInHierarchy; t += 0.02f)
        {
            Assert.True(t < 200f, "the level didn't end");
            if (Wanting("cola") != null && ColaGlass.isOccupied == "full") Tap("ColaGlasses");
            else if (Wanting("onion rings") != null && Holder("OnionRingsHolder1").isOccupied == "full") Tap("OnionRingsHolder1");
            else if (Wanting("burger") != null)
            {
                MakeBurger();
                Tap("BurgerTray1");
                Engine.Run(0.7f);
            }
            else Engine.Frame(0.02f);
        }
        Engine.Run(1.5f);
        int earned = TopBar.currentCount;
        Assert.True(earned >= 140);
        coins += earned + _ComboController.Instance.ComboBonus;
        Assert.Equal(coins, CurrencyController.Instance.Coins);

        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.True(Engine.Find("Level12").GetComponent<Button>().interactable);
        Assert.Equal(12, CurrencyController.Instance.CurrentLevel);
        Assert.Equal(1, LevelInfoController.Instance.levels[10].SubLevelNo);
    }

    [Fact]
    public void CustomersWhoAllWalkOutFailLevel11AndCostAHeart()
    {
        using GameRun run = new GameRun();
        StartLevel11(run);
        PlayBurgerTutorial(run);
        WaitFor(() => Engine.Find("OutOfCustomersPanel").GetComponent<Image>().enabled, 150f);
        Assert.Equal(7, CommonManager.customerCount);
        Assert.Equal(TopBar.currentCount + "/140", TopBar.targetText.text);
        Assert.InRange(TopBar.currentCount, 21, 24);

        run.Call("CommonManager", "HidePopup", "OutOfCustomersPopup");
        Assert.Equal(4, PlayerPrefs.GetInt("TotalHearts"));
        Assert.True(Engine.Find("LevelFailDetails").activeInHierarchy);
        run.Call("CommonManager", "LevelFailPopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.False(Engine.Find("Level12").GetComponent<Button>().interactable);
    }
}
