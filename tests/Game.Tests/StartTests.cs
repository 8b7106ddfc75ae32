/*
 * Checks the game's start. The splash hands over to the main menu between 4.9 and 5.1 s, and the
 * first-time and new-customer flags are set. Escape opens the quit popup with its ad. Play shows
 * its delayed loading screen before the map loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchShowsSplashThenMainMenuAndMarksTheNewCustomerOnce()
    {
        using GameRun run = new GameRun();
        Engine.Run(4.9f);
        Assert.Equal("Splash", Engine.SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(MyUtils.GetBool("IsFirstTime"));
        // NewCustomer is true after the first launch and false after a restart, so only the first
        // launch sets it.
        Assert.True(MyUtils.GetBool("NewCustomer"));
        Assert.Contains("SplashEnd", run.Output);

        run.Restart();
        Engine.Run(0.1f);
        Assert.False(MyUtils.GetBool("NewCustomer"));
    }

    [Fact]
    public void MainMenuQuitPopupOpensWithAnAdAndCloses()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.1f);
        Image backdrop = Engine.Find("QuitPanel").GetComponent<Image>();
        Assert.False(backdrop.enabled);

        // Escape opens the quit backdrop and requests an interstitial ad.
        Input.Press(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.True(backdrop.enabled);
        Assert.Contains("interstitial for placement 7", run.Output);

        run.Call("MainMenuManager", "QuitNoClicked");
        Engine.Run(1f);
        Assert.False(backdrop.enabled);
        run.Call("MainMenuManager", "QuitYesClicked");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PlayShowsTheLoadingScreenAfterItsDelayAndLoadsTheMap()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.1f);
        run.Call("MainMenuManager", "PlayClicked");
        Assert.False(Engine.Find("LoadingScreen").activeSelf);
        // The loading screen is still hidden right after Play and is shown by 0.28 s, with the
        // donut art chosen.
        Engine.Run(0.28f);
        Assert.True(Engine.Find("LoadingScreen").activeSelf);
        Assert.Equal("Donut", MyConstants.ASSET_LOADING_SCREEN);
        Engine.Run(0.2f);
        Assert.Contains("SelectionScreen", run.Output);
    }
}
