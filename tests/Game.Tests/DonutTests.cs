using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The donut kitchen, reached as a player reaches it: splash, main menu, map, level 1, by a player
/// who has seen its tutorial. Its first shift has 6 customers, who order a chocolate donut, a juice,
/// a donut, a chocolate donut and a juice, a donut and a juice, and a chocolate donut; the goal is
/// 40 coins. A donut costs 10, the chocolate 5 more, a juice 8; a donut cooks in 4 s and burns 5 s
/// later.
/// </summary>
public class DonutTests
{
    static void StartLevel1(GameRun run)
    {
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        MyUtils.SetBool("isTutorialActive", true);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
    }

    static TopBarController TopBar { get { return TopBarController.Instance; } }

    /// <summary>Cooks a donut and puts it on the first free tray, with chocolate if asked.</summary>
    static void CookDonut(bool chocolate)
    {
        Tap("DonutBin");
        Engine.Run(4.3f);
        Tap("Donut");
        if (chocolate) Tap("ChocolateBin");
    }

    /// <summary>Waits for a customer who wants the order, makes it and serves it.</summary>
    static void Serve(string order)
    {
        WaitFor(() => Wanting(order) != null);
        if (order == "juice")
        {
            WaitFor(() => Holder("JuiceHolder1").isOccupied == "full");
            Tap("JuiceHolder1");
            return;
        }
        CookDonut(order == "chocolate donut");
        Tap("Tray1");
        Engine.Run(0.7f);
    }

    [Fact]
    public void ServedCustomerPaysThePriceAndATipForThePatienceLeftThenLeaves()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        WaitFor(() => Wanting("chocolate donut") != null);
        CustomerController customer = Wanting("chocolate donut");
        CookDonut(true);
        Engine.Run(14f);
        Assert.InRange(customer.patienceBarFillFG.fillAmount, 0.26f, 0.49f);

        Tap("Tray1");
        // 15 for the chocolate donut, and the tip: 15 / 5 coins times the patience left (under
        // half), rounded up.
        Assert.Equal(17, TopBar.currentCount);
        Assert.Equal("17/40", TopBar.targetText.text);
        Assert.Equal("empty", Holder("Tray1").isOccupied);
        Engine.Run(7f);
        Assert.True(customer == null);
        Assert.Equal(1, CommonManager.customerCount);
    }

    [Fact]
    public void FoodLeftOnTheRingCooksThenBurnsAndATapBinsIt()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        Tap("DonutBin");
        CookingController donut = Engine.Find("Stove1/Donut").GetComponent<CookingController>();
        Engine.Run(4.3f);
        Assert.Equal("cooked", donut.Status);
        Engine.Run(5.5f);
        Assert.Equal("burned", donut.Status);

        Tap("Stove1/Donut");
        Engine.Run(0.1f);
        Assert.Equal(0, Engine.Find("Stove1").transform.childCount);
        Assert.Equal("empty", Holder("Stove1").isOccupied);
        Assert.Equal(0, Engine.Find("Tray1").transform.childCount);
    }

    [Fact]
    public void DoubleTapOnATrayNobodyWantsTrashesIt()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        CookDonut(false);
        Transform tray = Engine.Find("Tray1").transform;

        // Nobody asks for a plain donut yet: the first tap serves no one, the second within 0.3 s
        // bins it.
        Tap("Tray1");
        Assert.Equal(1, tray.childCount);
        Tap("Tray1");
        Engine.Run(0.1f);
        Assert.Equal(0, tray.childCount);
        Assert.Equal("empty", Holder("Tray1").isOccupied);
        Assert.Empty(Holder("Tray1").deliveryQueueItemsContentOfHolder);
        Assert.Equal(0, TopBar.currentCount);
    }

    [Fact]
    public void ThreeServesInARowPayTenComboCoins()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        WaitFor(() => Wanting("donut") != null);
        Tap("DonutBin");
        Tap("DonutBin");
        Engine.Run(4.3f);
        Tap("Stove1/Donut");
        Tap("ChocolateBin");
        Tap("Stove2/Donut");
        WaitFor(() => Wanting("juice") != null && Wanting("chocolate donut") != null);

        Tap("Tray2");
        Tap("Tray1");
        int before = TopBar.currentCount;
        Tap("JuiceHolder1");
        // The juice's 8, its tip of 1 (8 / 5 = 1 coin times the patience left), and 10 for the combo.
        Assert.Equal(before + 8 + 1 + 10, TopBar.currentCount);
        Assert.Equal(10, _ComboController.Instance.ComboBonus);
    }

    [Fact]
    public void ServingEveryoneCompletesTheLevelPaysAndOpensLevel2()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        int coins = CurrencyController.Instance.Coins;
        foreach (string order in new[] { "chocolate donut", "juice", "donut", "chocolate donut", "juice", "donut", "juice", "chocolate donut" })
            Serve(order);
        WaitFor(() => Engine.Find("LevelCompleteDetails").activeInHierarchy, 20f);
        Engine.Run(1.5f);
        int earned = TopBar.currentCount;
        Assert.True(earned >= 40);
        Assert.Equal(earned.ToString(), Engine.Find("Coins2Cards").GetComponent<Text>().text);
        coins += earned + _ComboController.Instance.ComboBonus;
        Assert.Equal(coins, CurrencyController.Instance.Coins);

        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.True(Engine.Find("Level2").GetComponent<Button>().interactable);
        Assert.Equal(1, LevelInfoController.Instance.levels[0].SubLevelNo);

        run.Restart();
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        Assert.True(Engine.Find("Level2").GetComponent<Button>().interactable);
        Assert.Equal(coins, CurrencyController.Instance.Coins);
    }

    [Fact]
    public void ServingFiveCustomersIsAnnouncedOnTheMapOnceAndTheCountIsKept()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        foreach (string order in new[] { "chocolate donut", "juice", "donut", "chocolate donut", "juice", "donut", "juice", "chocolate donut" })
            Serve(order);
        WaitFor(() => Engine.Find("LevelCompleteDetails").activeInHierarchy, 20f);
        Engine.Run(1.5f);
        run.Call("CommonManager", "LevelCompletePopupDisable");
        WaitFor(() => Engine.SceneName == "SelectionScreen" && Engine.Find("AchievementNotification").activeSelf, 10f);
        Assert.Equal("5 customers served", Engine.Find("AchievementText").GetComponent<Text>().text);
        Engine.Run(2.6f);
        run.Call("SelectionManager", "CloseAchievementNotificationPanel");
        Engine.Run(6f);
        Assert.False(Engine.Find("AchievementNotification").activeSelf);

        run.Restart();
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(6f);
        Assert.False(Engine.Find("AchievementNotification").activeSelf);
        Assert.Equal(6, AchievementController.Instance.AchivementsArray[3].CurrentTarget);
    }

    [Fact]
    public void CustomersWhoAllWalkOutFailTheLevelAndCostAHeart()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        Assert.Equal(5, PlayerPrefs.GetInt("TotalHearts"));
        WaitFor(() => Engine.Find("OutOfCustomersPanel").GetComponent<Image>().enabled, 120f);
        Assert.Equal(6, CommonManager.customerCount);
        Assert.Equal(0, Engine.Find("Table").transform.childCount);
        Assert.Equal("0/40", TopBar.targetText.text);

        run.Call("CommonManager", "HidePopup", "OutOfCustomersPopup");
        Assert.Equal(4, PlayerPrefs.GetInt("TotalHearts"));
        Assert.True(Engine.Find("LevelFailDetails").activeInHierarchy);

        run.Call("CommonManager", "LevelFailPopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.False(Engine.Find("Level2").GetComponent<Button>().interactable);
    }
}
