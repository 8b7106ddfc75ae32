/*
 * Checks that hearts come back correctly after a restart. Refill progress comes from stamps saved
 * in HeartsConfig.dat, and the saved hearts must load whatever culture the device uses. Both tests
 * spend hearts through CurrencyController, relaunch, and read the count from PlayerPrefs.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;
using Xunit;

public class HeartsTests
{
    [Fact]
    public void AGameClosedLongerThanOneRefillStartsWithOneMoreHeart()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // From a full five, two lives leave 3.
        CurrencyController.Instance.UseLife();
        CurrencyController.Instance.UseLife();
        Assert.Equal(3, PlayerPrefs.GetInt(MyConstants.HEARTS));

        // The game is closed for an hour and a bit (one heart takes an hour): the stamp moves back.
        string path = MyUtils.pathForDocumentsFile("HeartsConfig.dat");
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        // Every child's stamp is set 3700 s back, which is one hour plus 100 s. The relaunch adds
        // one heart, and the timer shows 58 minutes and some seconds, since 100 s of the next hour
        // are already spent.
        foreach (XmlElement e in doc.DocumentElement.ChildNodes) e.SetAttribute("value", DateTime.Now.AddSeconds(-3700).ToString());
        doc.Save(path);

        run.Restart();
        MapTests.ToMap(run);
        Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.HEARTS));
        Assert.True(Engine.Find("Hearts/Heart4/Icon").activeSelf);
        Assert.False(Engine.Find("Hearts/Heart5/Icon").activeSelf);
        Assert.StartsWith("58:", Engine.Find("HeartsTimeText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void HeartsSavedInOneLanguageLoadAfterTheDeviceLanguageChanges()
    {
        using GameRun run = new GameRun();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Hearts are saved under Thai culture and read under US English. The finally block
            // restores the culture even if a step throws.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            MapTests.ToMap(run);
            CurrencyController.Instance.UseLife();
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            run.Restart();
            MapTests.ToMap(run);
        }
        finally { CultureInfo.CurrentCulture = culture; }
        // Loading finished rather than staying in progress, and the count of 4 survived.
        Assert.False(CurrencyController.Instance.InLoadingHearts);
        Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.HEARTS));
    }
}
