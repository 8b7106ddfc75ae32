/*
 * Drives the game from start through the main menu to the level map and checks the map's
 * first-visit currencies, which level buttons are open, the level popup's goal display, the
 * out-of-hearts path and which kitchen scene Play loads. ToMap is the shared entry that the steak
 * tests also use. Every scenario that changes progress first sets the controllers' values, then
 * saves them, then restarts the run so that the map is rebuilt from the save.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>From the start command: splash, main menu, Play, the level map.</summary>
    internal static void ToMap(GameRun run)
    {
        // 5.1 s is past the splash, which the start tests show ends between 4.9 and 5.1 s. The 0.5
        // s after PlayClicked lets the map scene load before its name is checked.
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(0.5f);
        Assert.Equal("SelectionScreen", Engine.SceneName);
    }

    /// <summary>
    /// A level counts as open when its map button is interactable.
    /// </summary>
    static bool Open(string level) { return Engine.Find(level).GetComponent<Button>().interactable; }

    [Fact]
    public void FirstVisitGrantsTheStartOpensLevelOneAndARestartShowsTheSameMap()
    {
        using GameRun run = new GameRun();
        ToMap(run);
        // A fresh save starts at 500 coins, 10 spoons, level 1, 3 burn proofers and 5 hearts. The
        // coins label and the fifth heart icon show that same state.
        Assert.Equal(500, CurrencyController.Instance.Coins);
        Assert.Equal(10, CurrencyController.Instance.Spoons);
        Assert.Equal(1, CurrencyController.Instance.CurrentLevel);
        Assert.Equal(3, CurrencyController.Instance.BurnProoferCount);
        Assert.Equal(5, PlayerPrefs.GetInt(MyConstants.HEARTS));
        Assert.Equal("500", Engine.Find("CoinsText").GetComponent<Text>().text);
        Assert.True(Engine.Find("Hearts/Heart5/Icon").activeSelf);
        Assert.True(Open("Level1"));
        Assert.False(Open("Level2"));

        // Level 1's first shift is won: the kitchen raises the level and the shift, and saves.
        CurrencyController.Instance.CurrentLevel = 2;
        CurrencyController.Instance.Coins = 520;
        // Both the currency and the level's shift are saved, because both are checked after the
        // restart and the restart rebuilds the map from what was saved.
        CurrencyController.Instance.SaveCurrency();
        LevelInfoController.Instance.levels[0].SubLevelNo = 1;
        DataControl.Instance.SaveGame();

        run.Restart();
        ToMap(run);
        Assert.Equal(520, CurrencyController.Instance.Coins);
        // CurrentLevel 2 opens Level2 but not Level3, so the highest open button follows
        // CurrentLevel.
        Assert.True(Open("Level2"));
        Assert.False(Open("Level3"));
        Assert.Equal(1, Engine.Find("Level1").GetComponent<Level>().SubLevelNo);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        // Clicking Level1 picks its saved shift. SubLevelNo 1 becomes SUB_LEVEL_NO and takes the
        // goals of subLevel[1], so the shift number is also the index into the level's shifts.
        Assert.Equal(1, MyConstants.SUB_LEVEL_NO);
        Assert.Equal(LevelManager.Instance.levels[0].subLevel[1].goals, MyConstants.GOAL);
    }

    [Fact]
    public void ALevelShowsItsTargetsWithHeartsAndTheOutOfHeartsPanelWithout()
    {
        using GameRun run = new GameRun();
        ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        Engine.Run(0.6f);
        // After 0.6 s the popup has animated in and its window sits at x 0, compared to one
        // decimal place.
        Assert.True(Engine.Find("LevelPopup").GetComponent<Image>().enabled);
        Assert.Equal(0f, Engine.Find("LevelPopupWindow").transform.localPosition.x, 1);
        Assert.Equal("Level 1", Engine.Find("LevelNoText").GetComponent<Text>().text);
        Assert.Equal(1, MyConstants.TargetTypeEnum);
        Assert.Equal("40", Engine.Find("GoalText").GetComponent<Text>().text);
        Assert.Same(Context.Instance.goalFirstBoxSprites[0], Engine.Find("TargetImg").GetComponent<Image>().sprite);
        run.Call("SelectionManager", "GoalsDescription");
        Assert.Equal("Collect 40 Coins", Engine.Find("GoalDescriptionText").GetComponent<Text>().text);
        run.Call("SelectionManager", "ClosePopup", "LevelPopup");
        Engine.Run(1f);
        Assert.False(Engine.Find("LevelPopup").GetComponent<Image>().enabled);

        // Timed coins without trashing shows the timer; the timed coins / dishes without burning
        // show the coins and the dishes goal.
        Context.SetUI(11);
        Assert.True(Engine.Find("Timer").activeSelf);
        Assert.True(Engine.Find("NoTrash").activeSelf);
        Context.SetUI(16);
        Assert.Same(Context.Instance.goalFirstBoxSprites[0], Context.Instance.targetImg.sprite);
        Context.SetUI(17);
        Assert.Same(Context.Instance.goalFirstBoxSprites[2], Context.Instance.targetImg.sprite);
        run.Call("SelectionManager", "ClosePopup", "LevelPopup");
        Engine.Run(1f);

        // With no hearts left, clicking a level shows the out-of-hearts panel instead of the level
        // popup. The game neither leaves the map nor shows the loading screen.
        PlayerPrefs.SetInt(MyConstants.HEARTS, 0);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        Engine.Run(1f);
        Assert.True(Engine.Find("OutOfHearts").GetComponent<Image>().enabled);
        Assert.False(Engine.Find("LevelPopup").GetComponent<Image>().enabled);
        Assert.Equal("SelectionScreen", Engine.SceneName);
        Assert.False(Engine.Find("DonutLoadingScreen").activeSelf);
    }

    /// <summary>The kitchen scene may not exist yet: then the map stays and says so.</summary>
    static void AssertKitchen(GameRun run, string panel, string scene)
    {
        // Either the kitchen scene loaded, or the map stayed, showed the named loading panel aimed
        // at that scene and logged the load failure.
        if (Engine.SceneName == "SelectionScreen")
        {
            Assert.True(Engine.Find(panel).activeSelf);
            Assert.Equal(scene, Engine.Find(panel).GetComponent<Loading>().sceneName);
            Assert.Contains("Scene '" + scene + "' couldn't be loaded", run.Output);
        }
        else Assert.Equal(scene, Engine.SceneName);
    }

    [Fact]
    public void PlayLoadsTheKitchenThatTheLevelNumberPicks()
    {
        using GameRun run = new GameRun();
        ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(0.5f);
        AssertKitchen(run, "DonutLoadingScreen", "DonutGamePlay");

        // Level11 is opened by raising CurrentLevel to 11 and restarting. Level 11 loads the
        // burger kitchen, while level 1 loads the donut one.
        CurrencyController.Instance.CurrentLevel = 11;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level11");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(0.5f);
        AssertKitchen(run, "BurgerLoadingScreen", "BurgerGamePlay");
    }
}
