/*
 * Opens the main menu's settings popup and checks several things. The volume sliders drive the
 * music and tap sounds and survive a restart. The tab, help and language buttons switch the right
 * panels, and localized labels fall back when a key is unknown. Email Us builds a mailto link from
 * the chosen subject, the message and the device details. A redeem code downloads a save file from
 * a local file server and replaces the player's progress. Each test starts a fresh GameRun and
 * waits 5.1 s so that the main menu is up before its handlers are called.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>The main menu's settings and support popup: volumes, panels, language, email us, redeem code.</summary>
public class SettingsTests
{

    [Fact]
    public void SettingsPopupAppliesAndKeepsTheVolumesAndSwitchesItsPanels()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.1f);
        Slider music = Engine.Find("MusicSlider").GetComponent<Slider>();
        Slider effects = Engine.Find("SoundEffectsSlider").GetComponent<Slider>();
        // Both sliders start at full volume on a fresh save.
        Assert.Equal(1f, music.value);
        Assert.Equal(1f, effects.value);

        run.Call("SettingScript", "SoundClicked");
        Assert.True(Engine.Find("SettingBackdrop").GetComponent<Image>().enabled);
        music.value = 0.3f;
        // SetMusicVolume is called with no arguments, so the 0.3 that reaches BgMusic must come
        // from the slider value set just before.
        Engine.Call(music.GetComponent<VolumeController>(), "SetMusicVolume", null);
        effects.value = 0f;
        Engine.Call(effects.GetComponent<VolumeController>(), "SetSoundsVolume", null);
        Assert.Equal(0.3f, Engine.Find("BgMusic").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, Engine.Find("TapSound").GetComponent<AudioSource>().volume);

        run.Call("SettingScript", "SettingPopTabClicked");
        // The first tab click swaps the settings panel for the support panel.
        Assert.True(Engine.Find("SupportPanel").activeSelf);
        Assert.False(Engine.Find("SettingPanel").activeSelf);
        run.Call("SettingScript", "PrivacyPolicyClicked");
        // Opening the privacy policy is checked through the OpenURL line the run writes to its
        // output.
        Assert.Contains("[OpenURL] http://studio.example/privacy.html", run.Output);
        run.Call("SettingScript", "SettingPopTabClicked");
        run.Call("SettingScript", "HelpClicked");
        run.Call("SettingScript", "CupCakesHelp");
        Assert.True(Engine.Find("CupCakesHelpPanel").activeInHierarchy);
        run.Call("SettingScript", "LanguageSelect", "FrenchTick");
        Assert.True(Engine.Find("FrenchTick").activeSelf);
        Assert.False(Engine.Find("EnglishTick").activeSelf);
        run.Call("SettingScript", "SettingClosedClicked", "SettingPopup");
        // After the 1.2 s close animation the backdrop is off and the popup is back on its
        // settings panel with help hidden, so a reopened popup starts from the first panel.
        Engine.Run(1.2f);
        Assert.False(Engine.Find("SettingBackdrop").GetComponent<Image>().enabled);
        Assert.True(Engine.Find("SettingPanel").activeSelf);
        Assert.False(Engine.Find("HelpPanel").activeSelf);

        run.Restart();
        Engine.Run(5.1f);
        // After a restart, the saved 0.3 music level is both on the slider and applied to BgMusic,
        // and the muted effects stay at 0.
        Assert.Equal(0.3f, Engine.Find("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(0.3f, Engine.Find("BgMusic").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, Engine.Find("TapSound").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void MenuTextsShowTheirEnglishValuesAndAMissingKeyShowsTheFallback()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.3f);
        Assert.Equal("SETTINGS", TextOf("SettingTitle"));
        Assert.Equal("Music", TextOf("MusicText"));
        Assert.Equal("Redeem Code", TextOf("RedeemCodeTitle"));

        // Giving the title a key the English texts lack makes it show the fallback once the boost
        // help panel opens. The panel's other label still resolves.
        Engine.Find("BoostHelpTitle").GetComponent<LocalizedText>().key = "boost_help_title";
        run.Call("SettingScript", "SoundClicked");
        run.Call("SettingScript", "HelpClicked");
        run.Call("SettingScript", "BoostHelp");
        Engine.Run(0.2f);
        Assert.Equal("Boosts", TextOf("BoostHelpText"));
        Assert.Equal("Localized Text Not Found", TextOf("BoostHelpTitle"));
    }

    [Fact]
    public void EmailUsOpensAMailtoWithTheChosenSubjectAndTheDeviceDetails()
    {
        using GameRun run = new GameRun();
        Engine.Run(5.1f);
        run.Call("SettingScript", "SoundClicked");
        run.Call("SettingScript", "SettingPopTabClicked");
        // DropDownValueChanged is called by hand so the game picks up subject index 1, which
        // appears in the link as Bug Report.
        Engine.Find("Subject").GetComponent<Dropdown>().value = 1;
        run.Call("EmailUs", "DropDownValueChanged");
        Engine.Find("Message").GetComponent<InputField>().text = "Lost my coins";
        run.Call("EmailUs", "SendEmail");
        // Spaces in the subject and the message are percent-encoded and a newline becomes %0A. The
        // device model and the OS follow in the body.
        Assert.Contains("[OpenURL] mailto:support@mail.example?subject=Bug%20Report&body=Lost%20my%20coins%0A", run.Output);
        // The model goes through Uri.EscapeDataString, so the expectation matches whatever device
        // runs the test.
        Assert.Contains("Model%3A%20" + Uri.EscapeDataString(SystemInfo.deviceModel) + "%0A%0AOS%3A%20", run.Output);
    }

    [Fact]
    public void RedeemCodeOnAFirstInstallReplacesTheSaveFileAndTheFirstMapVisitOpensIt()
    {
        using GameRun run = new GameRun();
        using StaticFileServer server = new StaticFileServer();
        // The game is aimed at the local server before the menu loads, so redeem requests reach
        // the files in the test's server folder.
        StaticFileServer.PointGameAt(server.Address);
        Engine.Run(5.1f);
        run.Call("SettingScript", "SoundClicked");
        run.Call("SettingScript", "SettingPopTabClicked");
        run.Call("PopupAnimation", "PopUpMoveIn", "RedeemCodePopup");
        Button submit = Engine.Find("SubmitButton").GetComponent<Button>();
        // Each submit types the code, waits 0.5 s for the reply and returns the message shown.
        string Submit(string code)
        {
            Engine.Find("CodeInput").GetComponent<InputField>().text = code;
            run.Call("RedeemCodeManager", "Submit");
            Engine.Run(0.5f);
            return TextOf("RedeemMessage");
        }
        // A code with spaces gets its own message, and the button stays usable.
        Assert.Equal("SPACE FOUND", Submit("X C N1"));
        Assert.True(submit.interactable);
        Assert.Equal("WRONG CODE,PLEASE TRY AGAIN.", Submit("X-Q-N1"));
        // Two seconds after a wrong code, Submit is interactable again.
        Engine.Run(2f);
        Assert.True(submit.interactable);
        Assert.Equal("DOWNLOADED.", Submit("X-C-N1"));
        Engine.Run(2f);
        // A good code stores the server's file for that code, unchanged, as the player's currency
        // save.
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "GameState", "X-C-N1.dat")),
            File.ReadAllText(Path.Combine(run.DataFolder, "CurrencyConfig.dat")));
        server.Dispose();
        // With the server stopped, the same code that just downloaded is answered as wrong.
        Assert.Equal("WRONG CODE,PLEASE TRY AGAIN.", Submit("X-C-N1"));
        Engine.Run(2f);
        Assert.True(submit.interactable);

        run.Call("MainMenuManager", "PlayClicked");
        Engine.Run(3f);
        // The first map visit after the redeem shows the downloaded save's 2750 coins, 35 spoons
        // and levels up to 4, not the 500-coin first-visit start.
        Assert.Equal("2750", TextOf("CoinsText"));
        Assert.Equal("35", TextOf("SpoonsText"));
        Assert.True(Engine.Find("Level4").GetComponent<Button>().interactable);
        Assert.False(Engine.Find("Level5").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ARedeemCodeWhoseFileCannotBeSavedOrDownloadedSaysSoAndWritesNothing()
    {
        using GameRun run = new GameRun();
        using StaticFileServer server = new StaticFileServer();
        StaticFileServer.PointGameAt(server.Address);
        Engine.Run(5.1f);
        run.Call("SettingScript", "SoundClicked");
        run.Call("SettingScript", "SettingPopTabClicked");
        run.Call("PopupAnimation", "PopUpMoveIn", "RedeemCodePopup");
        string config = Path.Combine(run.DataFolder, "CurrencyConfig.dat");
        // A directory in place of the save file makes the write fail, which gives the not-saved
        // message. The directory is removed before the next case.
        Directory.CreateDirectory(config);
        Engine.Find("CodeInput").GetComponent<InputField>().text = "X-C-N1";
        run.Call("RedeemCodeManager", "Submit");
        Engine.Run(0.5f);
        Assert.Equal(RedeemCodeManager.FILE_NOT_SAVED, TextOf("RedeemMessage"));
        Engine.Run(2f);
        Directory.Delete(config);

        // A server that finds the file, then fails to send it.
        server.Dispose();
        using System.Net.HttpListener flaky = new System.Net.HttpListener();
        flaky.Prefixes.Add(server.Address + "/");
        flaky.Start();
        int requests = 0;
        System.Threading.Tasks.Task.Run(async () =>
        {
            while (true) { var c = await flaky.GetContextAsync(); c.Response.StatusCode = requests++ == 0 ? 200 : 500; c.Response.Close(); }
        });
        Engine.Find("CodeInput").GetComponent<InputField>().text = "X-C-N1";
        run.Call("RedeemCodeManager", "Submit");
        Engine.Run(0.5f);
        // The second request answers 500, so the download reports no connection and leaves no save
        // file behind.
        Assert.Equal(RedeemCodeManager.NO_INTERNET_CONNECTION, TextOf("RedeemMessage"));
        Assert.False(File.Exists(config));
    }
}
