/*
 * Exercises the map's upgrade store, comment cards and star tiers, restaurant downloads and the
 * cupcake bakery, and follows some of them into a kitchen scene. Tests set up progress through
 * CurrencyController fields with SaveCurrency and level fields with DataControl.SaveGame, then
 * restart so the map reads them back. Buttons are pressed either with run.Call or with Press,
 * which finds a component by object name and type name. StoreConfig.dat and StarsConfig.dat in
 * run.DataFolder are loaded with XmlDocument to check what the map saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The level map's upgrade store, comment cards and star tiers, restaurant downloads and the cupcake
/// bakery, played from the start command. A player's earlier progress is written as the kitchens
/// write it (the currency and level files) before a restart.
/// </summary>
public class MapStoreTests
{

    /// <summary>
    /// Shown here means active in the hierarchy, so a child under an inactive parent counts as
    /// hidden.
    /// </summary>
    static bool Shown(string name) { return Engine.Find(name).activeInHierarchy; }

    /// <summary>
    /// Reads the Button's interactable flag, whether or not the object is active.
    /// </summary>
    static bool Pressable(string name) { return Engine.Find(name).GetComponent<Button>().interactable; }

    /// <summary>A button press on the component of a named object.</summary>
    static void Press(string component, string method, string argument = null)
    {
        // component has the form "Object/TypeName". parts[0] finds the object, and parts[1] picks
        // the first MonoBehaviour on it whose class name matches exactly. First throws when
        // nothing matches, so a misspelt type fails the test at once.
        string[] parts = component.Split('/');
        Engine.Call(Engine.ComponentsOf(Engine.Find(parts[0])).OfType<MonoBehaviour>().First(c => c.GetType().Name == parts[1]), method, argument);
        // One short frame lets the press take effect before the caller reads any text.
        Engine.Frame(0.02f);
    }

    /// <summary>Presses a store item, then its popup's Upgrade button.</summary>
    static void Upgrade(GameRun run, int id)
    {
        // Store items are named StoreItemN, and ItemClicked receives that same name. The popup
        // gets 0.6 s to come in before its button is pressed and 1 s to leave afterwards.
        Press("StoreItem" + id + "/StoreItems", "ItemClicked", "StoreItem" + id);
        Engine.Run(0.6f);
        run.Call("StoreManager", "PopupUpgradeClicked", "UpgradeItemButton");
        Engine.Run(1f);
    }

    [Fact]
    public void UpgradesAreBoughtWithCoinsKeptInTheStoreFileAndUsedByTheKitchen()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // The store opens for a chosen level. Its coin label starts at 500, and the fryer, item 6,
        // costs 200.
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "UpgradeClicked");
        Assert.Equal("500", TextOf("DonutStoreCoins"));
        Assert.Equal("200", TextOf("StoreItem6/Cost"));

        // The fryer: its popup shows the cook time and the stoves now and at the next level.
        Press("StoreItem6/StoreItems", "ItemClicked", "StoreItem6");
        Assert.Equal("Fryer", TextOf("ItemNameText"));
        Assert.Equal("4", TextOf("TimerBeforeText"));
        Assert.Equal("3", TextOf("TimerAfterText"));
        Assert.Equal("2", TextOf("QuantityBeforeText"));
        Assert.Equal("4", TextOf("QuantityAfterText"));
        Engine.Run(0.6f);
        run.Call("StoreManager", "PopupUpgradeClicked", "UpgradeItemButton");
        Engine.Run(1f);
        // 500 - 200 = 300 coins, and item 6's next level now costs 500.
        Assert.Equal("300", TextOf("DonutStoreCoins"));
        Assert.Equal("500", TextOf("StoreItem6/Cost"));
        Upgrade(run, 0);
        Upgrade(run, 1);
        // Items 0 and 1 together cost 250, which leaves 300 - 250 = 50.
        Assert.Equal("50", TextOf("CoinsText"));

        // Too few coins, too low a level: the popup says so and offers no Upgrade.
        Press("StoreItem8/StoreItems", "ItemClicked", "StoreItem8");
        // Item 8 costs 150, as the later 500 - 150 = 350 shows, so with 50 coins the popup asks
        // for 100 more.
        Assert.Equal("Need 100", TextOf("CoinsNeedText"));
        Assert.False(Shown("UpgradeItemButton"));
        run.Call("StoreManager", "PopupDisable", "UpgradeItemButton");
        Engine.Run(1f);
        Press("StoreItem4/StoreItems", "ItemClicked", "StoreItem4");
        Assert.StartsWith("To Unlock, Reach Level", TextOf("LevelReqText"));
        Assert.False(Shown("UpgradeItemButton"));
        run.Call("StoreManager", "PopupDisable", "UnlockOKButton");
        Engine.Run(1f);
        run.Call("StoreManager", "DisableStore");

        // The kitchens pay 1000 coins; a later start finds the store file's levels.
        CurrencyController.Instance.Coins = 1000;
        // The coin value reaches storage only through SaveCurrency, so the restart sees 1000.
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level1");
        run.Call("SelectionManager", "UpgradeClicked");
        // After the restart the upgrades are still there: item 6 is at 500 and item 0 at its next
        // price of 400.
        Assert.Equal("500", TextOf("StoreItem6/Cost"));
        Assert.Equal("400", TextOf("StoreItem0/Cost"));
        // Upgrading item 6 again replaces its price with stars and raises MaxUpgradeCountDonut to
        // 1.
        Upgrade(run, 6);
        Assert.True(Shown("StoreItem6/Stars"));
        Assert.False(Shown("StoreItem6/Cost"));
        Assert.Equal(1, CurrencyController.Instance.MaxUpgradeCountDonut);
        // 1000 - 500 - 150 = 350 coins remain.
        Upgrade(run, 8);
        Assert.Equal("350", TextOf("CoinsText"));
        run.Call("StoreManager", "DisableStore");

        // The kitchen: four stoves, four trays, a donut cooked in 2 s, and a chocolate donut priced
        // at the upgraded donut (12) and chocolate (6).
        MyUtils.SetBool("isTutorialActive", true);
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
        Assert.True(Shown("Stove4"));
        Assert.True(Shown("Tray4"));
        Assert.False(Shown("Tray5"));
        // WaitFor waits until a seated customer orders a chocolate donut. That customer is kept so
        // the test can check that it leaves after being served.
        WaitFor(() => CommonManager.Instance.CurrentlyAvailableCustomers.Any(c => c.isOnSeat && c.orderItem.Any(o => o.GetComponent<Text>().text == "chocolate donut")));
        CustomerController customer = CommonManager.Instance.CurrentlyAvailableCustomers.First(c => c.isOnSeat && c.orderItem.Any(o => o.GetComponent<Text>().text == "chocolate donut"));
        Tap("DonutBin");
        // The cook time is bracketed: not cooked at 1.8 s, cooked by 2.2 s.
        Engine.Run(1.8f);
        Assert.NotEqual("cooked", Engine.Find("Stove1/Donut").GetComponent<CookingController>().Status);
        Engine.Run(0.4f);
        Assert.Equal("cooked", Engine.Find("Stove1/Donut").GetComponent<CookingController>().Status);
        // The order of taps is cooked donut, chocolate, then a tray, and the customer starts
        // leaving at once.
        Tap("Stove1/Donut");
        Tap("ChocolateBin");
        Tap("Tray1");
        Assert.True(customer.isLeaving);
        Assert.Contains("PRICE LOCAL :::18", run.Output);
        // 18 coins, and a tip of up to 18 / 5 for the patience left.
        Assert.InRange(TopBarController.Instance.currentCount, 19, 21);
    }

    [Fact]
    public void ABurgerStoveBoughtOnTheMapCooksThePattyFasterOnAThirdStove()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Level 12 and 3000 coins are saved before the restart so that the store opens as the
        // burger store for that level.
        CurrencyController.Instance.CurrentLevel = 12;
        CurrencyController.Instance.Coins = 3000;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level12");
        run.Call("SelectionManager", "UpgradeClicked");
        Assert.Equal("3000", TextOf("BurgerStoreCoins"));
        // Item 20 costs 250, so 3000 - 250 = 2750, and its next level is priced at 550.
        Upgrade(run, 20);
        Assert.Equal("2750", TextOf("BurgerStoreCoins"));
        Assert.Equal("550", TextOf("StoreItem20/Cost"));
        run.Call("StoreManager", "DisableStore");

        // The burger kitchen: a third stove, and a patty cooked in 6 s instead of 7.
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("BurgerGamePlay", Engine.SceneName);
        // The upgrade adds a third burger stove group, and the fourth stays hidden.
        Assert.True(Shown("BurgerStoveGroup3"));
        Assert.False(Shown("BurgerStoveGroup4"));
        WaitFor(() => CommonManager.Instance.CurrentlyAvailableCustomers.Any(c => c.isOnSeat));
        Tap("BunBin");
        Tap("PattyBin");
        // The patty time is bracketed around 6 s: not cooked at 5.8 s, cooked by 6.2 s.
        Engine.Run(5.8f);
        Assert.NotEqual("cooked", Engine.Find("BurgerStove1/Patty").GetComponent<CookingController>().Status);
        Engine.Run(0.4f);
        Assert.Equal("cooked", Engine.Find("BurgerStove1/Patty").GetComponent<CookingController>().Status);
    }

    [Fact]
    public void EachRecommendationLooksFromTheLowestUpgradeLevelAgain()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        CurrencyController.Instance.CurrentLevel = 3;
        CurrencyController.Instance.SaveCurrency();
        run.Restart();
        MapTests.ToMap(run);
        run.Call("SelectionManager", "LevelClicked", "Level3");
        run.Call("SelectionManager", "UpgradeClicked");
        // At level 3, item 0 is marked recommended when the store opens.
        Assert.True(Shown("StoreItem0/Recommended"));
        StoreOnEnable store = Engine.Find("DonutStorePanel").GetComponent<StoreOnEnable>();

        // A look that finds nothing to recommend (a shelf without items) leaves the next look
        // starting again from items not yet upgraded.
        store.RecommentItems(Engine.Find("DonutStoreCoins"));
        // DonutStoreCoins holds no store items, so the look above finds nothing. The flag is then
        // cleared by hand, so only the next look can set it again.
        Engine.Find("StoreItem0/Recommended").SetActive(false);
        // The look on the real shelf marks item 0 again, so the empty look did not stop the search
        // from starting at the lowest levels.
        store.RecommentItems(Engine.Find("DonutStoreShelf"));
        Assert.True(Shown("StoreItem0/Recommended"));
    }

    [Fact]
    public void ACardWonInAKitchenOpensTheBuildingAndTheStarTiersKeepTheirColours()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Levels 1 to 4 fully cleared (a card each), level 5 up to its third shift, level 11 reached.
        CurrencyController.Instance.CurrentLevel = 11;
        CurrencyController.Instance.CommentCardCount = 4;
        CurrencyController.Instance.SaveCurrency();
        // Index i is level i + 1. SubLevelNo is 3 for levels 1-4, 2 for level 5 and 1 for levels
        // 6-10.
        for (int i = 0; i < 10; i++) LevelInfoController.Instance.levels[i].SubLevelNo = i < 4 ? 3 : i == 4 ? 2 : 1;
        for (int i = 0; i < 4; i++) LevelInfoController.Instance.levels[i].HaveGotCommentCard = true;
        // SaveGame writes the level file so that the restart reads these values.
        DataControl.Instance.SaveGame();

        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(0.5f);
        // The burger building needs five cards, so with four, level 11 cannot be pressed.
        Assert.Equal("4 / 5", TextOf("BurgerCardsNeeded"));
        Assert.False(Pressable("Level11"));
        Press("BurgerBuilding/NewCategoryUnlock", "BuildingClicked");
        // The message is split across two text objects, so the test joins them before comparing.
        Assert.Equal("You Have 4/5 Cards", TextOf("FindCardsText") + TextOf("FindCardsWord"));
        // Tier 1 (levels 1-5) is silver: every level is past its second shift; tier 2 waits for cards.
        Assert.True(Shown("Tier1Star"));
        Assert.Equal("SilverStar", Engine.Find("Tier1Star").GetComponent<Image>().sprite.name);
        Assert.True(Shown("Tier2Cards"));
        // The tier 2 card count reads 4 of 6.
        Assert.Equal("You Have 4/6", TextOf("StarFindCardsText"));

        // Level 5's third shift is won in the kitchen.
        MyUtils.SetBool("isTutorialActive", true);
        run.Call("SelectionManager", "LevelClicked", "Level5");
        run.Call("SelectionManager", "PlayClicked");
        Engine.Run(1f);
        Assert.Equal("DonutGamePlay", Engine.SceneName);
        // LevelCompletePopupEnable awards level 5's card, which brings the count to 5.
        CommonManager.Instance.LevelCompletePopupEnable();
        Assert.Equal(5, CurrencyController.Instance.CommentCardCount);

        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(0.5f);
        // With five cards the burger building is built and level 11 opens. Tier 1 turns gold now
        // that level 5 has its third shift, and the gold star can no longer be pressed.
        Assert.True(Shown("BurgerConstructed"));
        Assert.False(Shown("BurgerUnderConstruction"));
        Assert.True(Pressable("Level11"));
        Assert.Equal("GoldStar", Engine.Find("Tier1Star").GetComponent<Image>().sprite.name);
        Assert.False(Pressable("Tier1Star"));

        // The stars file keeps the tier's silver and gold.
        XmlDocument stars = new XmlDocument();
        stars.Load(Path.Combine(run.DataFolder, "StarsConfig.dat"));
        // Tier 1 is the first child of the root in the stars file, and its flags are stored as the
        // strings True and False.
        XmlElement tier1 = (XmlElement)stars.DocumentElement.ChildNodes[0];
        Assert.Equal("True", tier1.GetAttribute("SilverUpgraded"));
        Assert.Equal("True", tier1.GetAttribute("GoldUpgraded"));
        Assert.Equal("5", tier1.GetAttribute("GoldCount"));
        // A second restart shows the gold is read back from the file, with SilverCount also at 5.
        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(0.5f);
        Assert.Equal("GoldStar", Engine.Find("Tier1Star").GetComponent<Image>().sprite.name);
        stars.Load(Path.Combine(run.DataFolder, "StarsConfig.dat"));
        Assert.Equal("5", ((XmlElement)stars.DocumentElement.ChildNodes[0]).GetAttribute("SilverCount"));
    }

    [Fact]
    public void ARestaurantIsDownloadedWithItsHashKeptAndAStoppedServerSaysNoConnection()
    {
        using GameRun run = new GameRun();
        using StaticFileServer server = new StaticFileServer();
        // PointGameAt makes the game fetch its bundles from the test server.
        StaticFileServer.PointGameAt(server.Address);
        MapTests.ToMap(run);
        // Level 32 and 25 cards are saved so that the breakfast building can be downloaded after
        // the restart.
        CurrencyController.Instance.CurrentLevel = 32;
        CurrencyController.Instance.CommentCardCount = 25;
        CurrencyController.Instance.SaveCurrency();

        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Pressable("BreakfastDownloadButton"));
        Assert.True(Shown("BreakfastChefPop"));
        Assert.False(Shown("BreakfastConstructed"));
        Press("BreakfastBuilding/AssetsLoadingScript", "DownloadAsset", "breakfastgameplay");
        // The download has up to 5 s to finish and show the built restaurant.
        WaitFor(() => Shown("BreakfastConstructed"), 5f);
        Assert.False(Shown("BreakfastUnderConstruction"));
        Assert.False(Pressable("BreakfastDownloadButton"));
        Assert.EndsWith("%", TextOf("BreakfastDownloadPercent"));
        // A finished download is stored as PlayerPrefs flag 1 under the bundle name, and its hash
        // is stored under AssetBundleHash plus that name.
        Assert.Equal(1, PlayerPrefs.GetInt("breakfastgameplay"));
        string manifest = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "AssetBundles"));
        // The stored hash must appear, in quotes, in the manifest file the server serves.
        Assert.Contains("\"" + PlayerPrefs.GetString("AssetBundleHashbreakfastgameplay") + "\"", manifest);
        Assert.Contains("BreakfastGamePlay", run.Output);

        // A later start finds the restaurant kept and opens it without a press.
        run.Restart();
        MapTests.ToMap(run);
        // Because the flag is kept, the map opens the restaurant by itself after a restart.
        WaitFor(() => Shown("BreakfastConstructed"), 5f);
        Assert.False(Pressable("BreakfastDownloadButton"));

        // With the server stopped, the check says there is no connection and offers the button again.
        StaticFileServer.PointGameAt("http://127.0.0.1:9");
        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(1f);
        // When the server cannot be reached, the check shows the no-connection message, enables
        // the download button again and leaves the building unbuilt.
        Assert.Equal(APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, TextOf("BreakfastDownloadText"));
        Assert.True(Pressable("BreakfastDownloadButton"));
        Assert.False(Shown("BreakfastConstructed"));
    }

    [Fact]
    public void TheBakeryOpensAtEighteenCardsBakesForFourHoursAndUpgradesWithSpoons()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        // Below 18 cards the bakery stays locked.
        Assert.False(Shown("CupCakesUnlocked"));
        CurrencyController.Instance.CommentCardCount = 18;
        CurrencyController.Instance.SaveCurrency();

        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Shown("CupCakesUnlocked"));
        // The first bake starts when the bakery unlocks: 0 of 25 cupcakes held and about four
        // hours to go.
        Assert.Equal("0/25", TextOf("CupCakesLeft"));
        Assert.StartsWith("3h 59m", TextOf("CupCakesTimerText"));
        Assert.False(Shown("CupCakesCollect"));

        // Four hours later (the bake's saved start time moved back), the cupcakes wait to be collected.
        PlayerPrefs.SetString(MyConstants.CUPCAKE_LAST_TIMER_OPEN, DateTime.Now.AddHours(-4).AddMinutes(-1).Ticks.ToString());
        // The restart reads a start time 4 h 1 min in the past, so the bake is already done.
        run.Restart();
        MapTests.ToMap(run);
        Assert.True(Shown("CupCakesCollect"));
        Assert.True(Shown("CupCakesGlow"));
        // Collecting adds two cupcakes, 0 to 2, and starts the next bake straight away.
        run.Call("CupCakesController", "CupCakesCollect");
        // The next bake starts at once; its first second shows as 59, not 60.
        Assert.Equal("2/25", TextOf("CupCakesLeft"));
        Assert.Matches("^(4h 00m 00s|3h 59m 59s)$", TextOf("CupCakesTimerText"));

        // An upgrade spends the tier's 10 spoons: three cupcakes a bake from then on.
        run.Call("CupCakesController", "UpgradePopUpEnable", "CupCakesUpgradePopup");
        // LoadCupCakeLayOut fills the popup: 2 cupcakes per bake now, 3 after the upgrade, for 10
        // spoons.
        run.Call("CupCakesController", "LoadCupCakeLayOut");
        Assert.Equal("2", TextOf("CupCakesBeforeUpgrade"));
        Assert.Equal("3", TextOf("CupCakesAfterUpgrade"));
        Assert.Equal("10", TextOf("CupCakesSpoonsNeeded"));
        // The upgrade spends all 10 starting spoons, and the next upgrade asks for 20.
        run.Call("CupCakesController", "UpgradeCupCakeLayOut");
        Assert.Equal(0, CurrencyController.Instance.Spoons);
        Assert.Equal("3", TextOf("CupCakesBeforeUpgrade"));
        Assert.Equal("20", TextOf("CupCakesSpoonsNeeded"));
        Assert.Equal(2, CurrencyController.Instance.CupCakeDeliveryCount);
        // With 0 spoons the second upgrade is refused: the upgrade count stays at 2 and the
        // out-of-spoons image turns on.
        run.Call("CupCakesController", "UpgradeCupCakeLayOut");
        Assert.Equal(2, CurrencyController.Instance.CurrentCupCakeUpgradeCount);
        Assert.True(Engine.Find("CupCakesOutOfSpoons").GetComponent<Image>().enabled);

        // 24 held: the next bake fills the bakery to 25.
        CurrencyController.Instance.CupCakeCount = 24;
        CurrencyController.Instance.SaveCurrency();
        // Moving the start time five hours back makes the next bake ready at the restart.
        PlayerPrefs.SetString(MyConstants.CUPCAKE_LAST_TIMER_OPEN, DateTime.Now.AddHours(-5).Ticks.ToString());
        run.Restart();
        MapTests.ToMap(run);
        run.Call("CupCakesController", "CupCakesCollect");
        // 24 + 3 is capped at 25. A further collect adds nothing and shows the full image.
        Assert.Equal("25/25", TextOf("CupCakesLeft"));
        run.Call("CupCakesController", "CupCakesCollect");
        Assert.Equal(25, CurrencyController.Instance.CupCakeCount);
        Assert.True(Engine.Find("CupCakesFull").GetComponent<Image>().enabled);
    }

    [Fact]
    public void AStoreFileCutShortOrAStarsFileWithATierMoreIsReadAndTheMapStillSavesBoth()
    {
        using GameRun run = new GameRun();
        MapTests.ToMap(run);
        string store = Path.Combine(run.DataFolder, "StoreConfig.dat");
        // Only the first 100 characters of the store XML are kept, so the file is left unclosed.
        // The map still loads afterwards and later writes a whole file that can be parsed.
        File.WriteAllText(store, File.ReadAllText(store).Substring(0, 100));
        string tier = "<Stars SilverCount=\"0\" GoldCount=\"0\" SilverUpgraded=\"False\" GoldUpgraded=\"False\" />";
        // The stars file is given three identical tiers, all at zero, under an item root.
        File.WriteAllText(Path.Combine(run.DataFolder, "StarsConfig.dat"), "<item>" + tier + tier + tier + "</item>");
        CurrencyController.Instance.CurrentLevel = 6;
        CurrencyController.Instance.CommentCardCount = 2;
        CurrencyController.Instance.SaveCurrency();
        // Levels 1-5 at shift 2 put all of tier 1 past its second shift, which earns silver.
        for (int i = 0; i < 5; i++) LevelInfoController.Instance.levels[i].SubLevelNo = 2;
        DataControl.Instance.SaveGame();

        run.Restart();
        MapTests.ToMap(run);
        Engine.Run(0.5f);
        Assert.Equal("SilverStar", Engine.Find("Tier1Star").GetComponent<Image>().sprite.name);
        XmlDocument stars = new XmlDocument();
        stars.Load(Path.Combine(run.DataFolder, "StarsConfig.dat"));
        // The map rewrote the stars file with tier 1 marked as silver.
        Assert.Equal("True", ((XmlElement)stars.DocumentElement.ChildNodes[0]).GetAttribute("SilverUpgraded"));

        run.Call("SelectionManager", "LevelClicked", "Level6");
        run.Call("SelectionManager", "UpgradeClicked");
        Upgrade(run, 6);
        XmlDocument saved = new XmlDocument();
        saved.Load(store);
        // ChildNodes[6] is item 6, and its saved level of 1 shows that the store file was written
        // out again after the upgrade.
        Assert.Equal("1", ((XmlElement)saved.DocumentElement.ChildNodes[6]).GetAttribute("CurrentUpgradeLevel"));
    }
}
