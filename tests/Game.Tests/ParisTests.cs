using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// Paris, reached as a player reaches it: splash, main menu, the New York map, its Paris button
/// (StarterRewardParis.AssignValues, then TempScript.ChangeScene), the Paris map, level 1 in the
/// croissant kitchen. Level 1's first shift has 6 customers, who order a croissant, a cocoa, a
/// chocolate croissant, a croissant and a cocoa, an ice cream, and a chocolate croissant and an
/// ice cream; the goal is 50 coins. A croissant costs 10, the chocolate 5 more, a cocoa 8, an ice
/// cream 7; a croissant bakes in 7 s and burns 6 s later.
/// </summary>
public class ParisTests
{
    static void ToParis(GameRun run)
    {
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        run.Call("StarterRewardParis", "AssignValues");
        run.Call("TempScript", "ChangeScene");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenParis", Engine.SceneName);
    }

    static void StartLevel1(GameRun run)
    {
        ToParis(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("CroissantGamePlay", Engine.SceneName);
        // The first croissant level opens with the Paris tutorial; its button closes it.
        Assert.True(Engine.Find("ParisIntroTutorial").activeSelf);
        run.Call("GamePlayTutorialControllerParis", "FinishParisIntroTutorial", "ParisIntroTutorial");
        Assert.False(Engine.Find("ParisTutorialBackdrop").GetComponent<Image>().enabled);
    }

    static void Tap(GameObject go)
    {
        Engine.Tap(go);
        Engine.Frame(0.02f);
    }

    static void Tap(string name) { Tap(Engine.Find(name)); }

    static CroissantCookingController InOven(string oven)
    {
        Transform t = Engine.Find(oven).transform;
        return t.childCount == 0 ? null : t.GetChild(0).GetComponent<CroissantCookingController>();
    }

    /// <summary>The oven button bakes a croissant; once baked a tap puts it on a free tray.</summary>
    static void BakeCroissant(GameRun run, string oven)
    {
        Engine.Call(Engine.Find(oven).GetComponent<CroissantOvenController>(), "ActivateOven", null);
        Engine.Frame(0.02f);
        WaitFor(() => InOven(oven).Status == "cooked", 8f);
        Tap(InOven(oven).gameObject);
        Engine.Frame(0.02f);
    }

    /// <summary>The tray holding exactly these ingredients.</summary>
    static GameObject Tray(params int[] contents)
    {
        return new[] { "CroissantTray1", "CroissantTray2" }.Select(Engine.Find)
            .FirstOrDefault(t => t.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.SequenceEqual(contents));
    }

    static void Serve(GameRun run, string order)
    {
        WaitFor(() => Wanting(order) != null);
        if (order == "cocoa")
        {
            WaitFor(() => Engine.Find("CocoaCup1").GetComponent<DrinkOrderController>()._HoldersDetails[0].holderNo[0].isOccupied == "full");
            Tap("CocoaCup1");
        }
        else if (order == "ice cream")
        {
            GameObject full = null;
            WaitFor(() => (full = new[] { "IceCreamHolder1", "IceCreamHolder2" }.Select(Engine.Find)
                .FirstOrDefault(h => h.GetComponent<HolderInfo>().isOccupied == "full")) != null);
            Tap(full);
        }
        else
        {
            BakeCroissant(run, InOven("Oven1") == null ? "Oven1" : "Oven2");
            if (order == "chocolate croissant") Tap("ChocolateBin");
            Tap(order == "chocolate croissant" ? Tray(0, 1) : Tray(0));
        }
        Engine.Run(0.7f);
    }

    [Fact]
    public void TheParisButtonGivesTheParisStartOnceAndOpensTheParisMapWithItsOwnFiles()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        // A New York player well past the Paris map's ten levels.
        CurrencyController.Instance.CurrentLevel = 40;
        CurrencyController.Instance.Coins = 900;
        CurrencyController.Instance.SaveCurrency();
        run.Call("StarterRewardParis", "AssignValues");
        run.Call("TempScript", "ChangeScene");
        Engine.Run(1f);

        Assert.Equal("SelectionScreenParis", Engine.SceneName);
        Assert.Equal(1000, CurrencyController.Instance.Coins);
        Assert.Equal(1, CurrencyController.Instance.CurrentLevel);
        Assert.Equal("1000", Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.True(Engine.Find("Level1").GetComponent<Button>().interactable);
        Assert.False(Engine.Find("Level2").GetComponent<Button>().interactable);
        Assert.Equal("StoreItemConfigParis.dat", StoreController.Instance.configFileName);
        Assert.Equal("LevelsConfigParis.dat", DataControl.Instance.configFilename);
        Assert.Equal(10, LevelInfoController.Instance.levels.Length);
        Assert.True(System.IO.File.Exists(MyUtils.pathForDocumentsFile("StoreItemConfigParis.dat")));
        Assert.True(System.IO.File.Exists(MyUtils.pathForDocumentsFile("StarsConfigParis.dat")));

        // Later, from a second showing of the New York map in a new session: the start is not
        // given again, and the kept New York stores are still dropped for the Paris ones.
        run.Restart();
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        run.Call("SelectionManager", "HomeClick");
        Engine.Run(1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(1f);
        CurrencyController.Instance.Coins = 700;
        CurrencyController.Instance.SaveCurrency();
        run.Call("StarterRewardParis", "AssignValues");
        run.Call("TempScript", "ChangeScene");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenParis", Engine.SceneName);
        Assert.Equal(700, CurrencyController.Instance.Coins);
        Assert.Equal("StoreItemConfigParis.dat", StoreController.Instance.configFileName);
        Assert.Equal(10, LevelInfoController.Instance.levels.Length);
    }

    [Fact]
    public void ACroissantLevelBakesBurnsServesCompletesAndReturnsToTheParisMap()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        int coins = CurrencyController.Instance.Coins;

        // A croissant left in the oven bakes, then burns; a tap bins it.
        Engine.Call(Engine.Find("Oven2").GetComponent<CroissantOvenController>(), "ActivateOven", null);
        CroissantCookingController left = InOven("Oven2");
        Serve(run, "croissant");
        Assert.Equal("cooked", left.Status);
        WaitFor(() => left.Status == "burned", 7f);
        Tap(left.gameObject);
        Engine.Run(0.1f);
        Assert.Null(InOven("Oven2"));
        Assert.Equal("empty", Holder("Oven2").isOccupied);

        foreach (string order in new[] { "cocoa", "chocolate croissant", "croissant", "cocoa", "ice cream", "chocolate croissant", "ice cream" })
            Serve(run, order);
        WaitFor(() => Engine.Find("LevelCompleteDetails").activeInHierarchy, 20f);
        Engine.Run(1.5f);
        int earned = TopBarController.Instance.currentCount;
        Assert.True(earned >= 80);
        Assert.Equal(coins + earned + _ComboController.Instance.ComboBonus, CurrencyController.Instance.Coins);

        run.Call("CommonManager", "LevelCompletePopupDisable");
        Engine.Run(1f);
        Assert.Equal("SelectionScreenParis", Engine.SceneName);
        Assert.Equal(2, CurrencyController.Instance.CurrentLevel);
        Assert.True(Engine.Find("Level2").GetComponent<Button>().interactable);
        Assert.Equal(1, LevelInfoController.Instance.levels[0].SubLevelNo);
    }

    [Fact]
    public void ACroissantBinTapPutsItsIngredientOnTheCroissantOnce()
    {
        using GameRun run = new GameRun();
        StartLevel1(run);
        BakeCroissant(run, "Oven1");
        GameObject tray = Tray(0);
        Transform croissant = tray.transform.GetChild(0).GetChild(0);

        Tap("ChocolateBin");
        Assert.Equal(new[] { 0, 1 }, tray.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder);
        Assert.Equal("Chocolate", croissant.GetChild(0).name);
        Tap("ChocolateBin");
        Assert.Equal(1, croissant.childCount);
        Assert.Equal(2, tray.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Count);
    }
}
