/*
 * Keeps the player's economy and progress values (coins, spoons, boost stock, levels, upgrade
 * limits, cupcake and extra-shift state) in one component that survives scene loads. SaveCurrency
 * and LoadCurrency write these values to an XML file and read them back. Each value is stored as
 * an element named after its property, with a "value" attribute, and loading matches elements by
 * name, so file order does not matter. A second XML file holds only two timestamps, which
 * LoadHearts turns into elapsed seconds for TimeController and EventTimerController, while the
 * heart count itself lives in PlayerPrefs. The Add and Subtract helpers change one value and then
 * save, either at once or when the caller allows it, and the InLoading flags block saves while a
 * load is running.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;



public class CurrencyController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake. Several methods below act through it rather than
    /// through this, so a call made on any other copy still changes the shared values.
    /// </summary>
    public static CurrencyController Instance;
    /// <summary>
    /// True only while LoadCurrency is reading the file; SaveCurrency returns without writing while
    /// it is set. Because it is public, other code can also suppress saves by setting it.
    /// </summary>
    public bool InLoadingCurrency;
    /// <summary>
    /// Same role for the hearts file: SaveHearts does nothing while LoadHearts is running.
    /// </summary>
    public bool InLoadingHearts;
    

    /// <summary>
    /// Compared against required levels by CheckToItemsUnlock; the Christmas counterpart on the
    /// next line is compared by CheckToItemsUnlockChristmas.
    /// </summary>
    [SerializeField] private int currentLevel;
    [SerializeField] private int currentLevelChristmas;

    /// <summary>
    /// Christmas-event coins are kept apart from the main coins and have their own element in the
    /// currency file.
    /// </summary>
    [SerializeField] private int coinsChristmas;
    [SerializeField] private int eventCheckPoint;

    /// <summary>
    /// Coins and spoons are the two values with availability checks; subtraction of either is
    /// skipped when the balance is below the requested amount.
    /// </summary>
    [SerializeField] private int coins;
    [SerializeField] private int spoons;
    /// <summary>
    /// Not written to the currency file; LoadHearts fills it from PlayerPrefs instead.
    /// </summary>
    [SerializeField] private int hearts;
    /// <summary>
    /// Not written to either file by this class.
    /// </summary>
    [SerializeField] private int heartsTimeLeft;

    /// <summary>
    /// Boost stock counts. SubtractBoost draws down the first three according to which boosts
    /// BoostController reports as active.
    /// </summary>
    [SerializeField] private int burnProoferCount;
    [SerializeField] private int priceDoublerCount;
    [SerializeField] private int instaCookCount;
    [SerializeField] private int dazzlerCount;
    [SerializeField] private int cupCakeCount;

    [SerializeField] private int currentCupCakeUpgradeCount;

    [SerializeField] private int extraTimerCount;
    [SerializeField] private int extraCustomerCount;

    [SerializeField] private int winningsWithBurnProofer;

    /// <summary>
    /// One upgrade limit per food line, each saved and loaded as its own element.
    /// </summary>
    [SerializeField] private int maxUpgradeCountDonut;
    [SerializeField] private int maxUpgradeCountBurger;
    [SerializeField] private int maxUpgradeCountBreakfast;
    [SerializeField] private int maxUpgradeCountSteak;

    [SerializeField] private int commentCardCount;

    /// <summary>
    /// The cupcake pick flag is stored as "True" or "False" text, while the delivery count on the
    /// next line is set by assignment in AddCupCakesDeliveryCount rather than accumulated.
    /// </summary>
    [SerializeField] private bool isCupCakePicked;
    [SerializeField] private int cupCakeDeliveryCount;

    [SerializeField] private bool isBonusLevelTimerFinished;

    /// <summary>
    /// Not included in SaveCurrency or LoadCurrency.
    /// </summary>
    [SerializeField] private int subLevelNo;

    /// <summary>
    /// Extra-shift indices and played flags, one per food line; each is persisted, the flags as
    /// "True" or "False" text.
    /// </summary>
    [SerializeField] private int extraShiftDonutIndex;
    [SerializeField] private int extraShiftBurgerIndex;
    [SerializeField] private int extraShiftBreakfastIndex;
    [SerializeField] private int extraShiftSteakIndex;

    [SerializeField] private bool isExtraShiftDonutPlayed;
    [SerializeField] private bool isExtraShiftBurgerPlayed;
    [SerializeField] private bool isExtraShiftBreakfastPlayed;
    [SerializeField] private bool isExtraShiftSteakPlayed;



    /// <summary>
    /// These are file names only; MyUtils.pathForDocumentsFile turns each into the full path used
    /// for both reading and writing.
    /// </summary>
    private string configFilename = "CurrencyConfig.dat";
    private string configFilenameHearts = "HeartsConfig.dat";

    public int MaxLimit;


    #region Properties

    /// <summary>
    /// Every property below is a plain pass-through with no range check and no saving, so a change
    /// persists only when SaveCurrency next runs. All of them except Hearts, HeartsTimeLeft and
    /// SubLevelNo have a matching element in the currency file.
    /// </summary>
    public int CurrentLevel
    {
        get { return currentLevel; }
        set { currentLevel = value; }
    }

    public int CurrentLevelChristmas
    {
        get { return currentLevelChristmas; }
        set { currentLevelChristmas = value; }
    }

    public int CoinsChristmas
    {
        get { return coinsChristmas; }
        set { coinsChristmas = value; }
    }

    public int EventCheckPoint
    {
        get { return eventCheckPoint; }
        set { eventCheckPoint = value;}
    }

    public int Coins
    {
        get {  return coins; }
        set {  coins = value;  }
    }

    public int Spoons
    {
        get { return spoons; }
        set { spoons = value; }
    }

    public int Hearts
    {
        get { return hearts; }
        set { hearts = value; }
    }

    public int HeartsTimeLeft
    {
        get { return heartsTimeLeft; }
        set { heartsTimeLeft = value; }
    }

    public int BurnProoferCount
    {
        get { return burnProoferCount; }
        set { burnProoferCount = value; }
    }

    public int PriceDoublerCount
    {
        get { return priceDoublerCount; }
        set { priceDoublerCount = value; }
    }

    public int InstaCookCount
    {
        get { return instaCookCount; }
        set { instaCookCount = value; }
    }

    public int DazzlerCount
    {
        get { return dazzlerCount; }
        set { dazzlerCount = value; }
    }

    public int CupCakeCount
    {
        get { return cupCakeCount; }
        set { cupCakeCount = value; }
    }

    public int CurrentCupCakeUpgradeCount
    {
        get { return currentCupCakeUpgradeCount; }
        set { currentCupCakeUpgradeCount = value; }
    }


    public int ExtraTimerCount
    {
        get { return extraTimerCount; }
        set { extraTimerCount = value; }
    }

    public int ExtraCustomerCount
    {
        get { return extraCustomerCount; }
        set { extraCustomerCount = value; }
    }


    public int WinningsWithBurnProofer
    {
        get { return winningsWithBurnProofer; }
        set { winningsWithBurnProofer = value; }
    }

    public int MaxUpgradeCountDonut
    {
        get { return maxUpgradeCountDonut; }
        set { maxUpgradeCountDonut = value; }
    }

    public int MaxUpgradeCountBurger
    {
        get { return maxUpgradeCountBurger; }
        set { maxUpgradeCountBurger = value; }
    }

    public int MaxUpgradeCountBreakfast
    {
        get { return maxUpgradeCountBreakfast; }
        set { maxUpgradeCountBreakfast = value; }
    }

    public int MaxUpgradeCountSteak
    {
        get { return maxUpgradeCountSteak; }
        set { maxUpgradeCountSteak = value; }
    }

    public int CommentCardCount
    {
        get { return commentCardCount; }
        set { commentCardCount = value; }   
    }


    public bool IsCupCakePicked
    {
        get { return isCupCakePicked; }
        set { isCupCakePicked = value; }
    }

    public int CupCakeDeliveryCount
    {
        get { return cupCakeDeliveryCount; }
        set { cupCakeDeliveryCount = value; }
    }


    public bool IsBonusLevelTimerFinished
    {
        get { return isBonusLevelTimerFinished; }
        set { isBonusLevelTimerFinished = value; }
    }

    public int SubLevelNo
    {
        get { return subLevelNo; }
        set { subLevelNo = value; }
    }

    public int ExtraShiftDonutIndex
    {
        get { return extraShiftDonutIndex; }
        set { extraShiftDonutIndex = value; }
    }

    public int ExtraShiftBurgerIndex
    {
        get { return extraShiftBurgerIndex; }
        set { extraShiftBurgerIndex = value; }
    }

    public int ExtraShiftBreakfastIndex
    {
        get { return extraShiftBreakfastIndex; }
        set { extraShiftBreakfastIndex = value; }
    }

    public int ExtraShiftSteakIndex
    {
        get { return extraShiftSteakIndex; }
        set { extraShiftSteakIndex = value; }
    }

    public bool IsExtraShiftDonutPlayed
    {
        get { return isExtraShiftDonutPlayed; }
        set { isExtraShiftDonutPlayed = value; }
    }

    public bool IsExtraShiftBurgerPlayed
    {
        get { return isExtraShiftBurgerPlayed; }
        set { isExtraShiftBurgerPlayed = value; }
    }

    public bool IsExtraShiftBreakfastPlayed
    {
        get { return isExtraShiftBreakfastPlayed; }
        set { isExtraShiftBreakfastPlayed = value; }
    }

    public bool IsExtraShiftSteakPlayed
    {
        get { return isExtraShiftSteakPlayed; }
        set { isExtraShiftSteakPlayed = value; }
    }



    #endregion

    /// <summary>
    /// Keeps the first instance as Instance and at once destroys the whole GameObject of any later
    /// copy, so a scene that contains another copy does not replace the values already loaded.
    /// </summary>
    void Awake()
    {
        if(Instance==null)
        {
            Instance = this;
        }
        else if(Instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        // Runs only on the surviving instance, since duplicates are destroyed in Awake, and keeps
        // it alive across scene loads.
        DontDestroyOnLoad(this);
    }


    /// <summary>
    /// Returns true when the balance is at least amount, so an exact match passes: with 100 coins,
    /// a request for 100 returns true and one for 101 returns false.
    /// </summary>
    public bool CheckForCoinsAvailibility(int amount)
    {
        if(Coins<amount)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same inclusive rule for spoons as for coins.
    /// </summary>
    public bool CheckForSpoonsAvailibility(int amount)
    {
        if (Spoons < amount)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the whole currency file from the current property values on each call and
    /// overwrites it; there is no partial update. Returns without writing while InLoadingCurrency
    /// is set.
    /// </summary>
    public void SaveCurrency()
    {
        if (InLoadingCurrency)
        {
             return;
        }

        string filename = MyUtils.pathForDocumentsFile(configFilename);


        XmlDocument doc = new XmlDocument();


        // The template is parsed and then emptied, so the saved root is an empty item element and
        // the name text never reaches the file.
        doc.LoadXml("<item><name>" + "CurrencyConfig" + "</name></item>");

        doc.DocumentElement.RemoveAll();

        // Each element is named exactly like its property and like the matching case in
        // LoadCurrency. Renaming only one side stops that value from loading, and the in-memory
        // value is kept instead.
        XmlElement elem1 = doc.CreateElement("CurrentLevel");
        elem1.SetAttribute("value", CurrentLevel.ToString());

        doc.DocumentElement.AppendChild(elem1);

        XmlElement elemcurrentLevelChristmas = doc.CreateElement("CurrentLevelChristmas");
        elemcurrentLevelChristmas.SetAttribute("value", CurrentLevelChristmas.ToString());

        doc.DocumentElement.AppendChild(elemcurrentLevelChristmas);

        XmlElement elemcoinsChristmas = doc.CreateElement("CoinsChristmas");
        elemcoinsChristmas.SetAttribute("value", CoinsChristmas.ToString());

        doc.DocumentElement.AppendChild(elemcoinsChristmas);

        XmlElement eleventCheckPoint = doc.CreateElement("EventCheckPoint");
        eleventCheckPoint.SetAttribute("value", EventCheckPoint.ToString());

        doc.DocumentElement.AppendChild(eleventCheckPoint);


        XmlElement elem2 = doc.CreateElement("Coins");
        elem2.SetAttribute("value", Coins.ToString());

        doc.DocumentElement.AppendChild(elem2);

        XmlElement elem3 = doc.CreateElement("Spoons");
        elem3.SetAttribute("value", Spoons.ToString());

        doc.DocumentElement.AppendChild(elem3);

        XmlElement elem5 = doc.CreateElement("BurnProoferCount");
        elem5.SetAttribute("value", BurnProoferCount.ToString());

        doc.DocumentElement.AppendChild(elem5);

        XmlElement elem6 = doc.CreateElement("PriceDoublerCount");
        elem6.SetAttribute("value", PriceDoublerCount.ToString());

        doc.DocumentElement.AppendChild(elem6);

        XmlElement elem7 = doc.CreateElement("InstaCookCount");
        elem7.SetAttribute("value", InstaCookCount.ToString());

        doc.DocumentElement.AppendChild(elem7);

        XmlElement elem8 = doc.CreateElement("DazzlerCount");
        elem8.SetAttribute("value", DazzlerCount.ToString());

        doc.DocumentElement.AppendChild(elem8);

        XmlElement elemCupCakeCount = doc.CreateElement("CupCakeCount");
        elemCupCakeCount.SetAttribute("value", CupCakeCount.ToString());

        doc.DocumentElement.AppendChild(elemCupCakeCount);

        XmlElement elemextraTimerCount = doc.CreateElement("ExtraTimerCount");
        elemextraTimerCount.SetAttribute("value", ExtraTimerCount.ToString());

        doc.DocumentElement.AppendChild(elemextraTimerCount);

        XmlElement elemextraCustomerCount = doc.CreateElement("ExtraCustomerCount");
        elemextraCustomerCount.SetAttribute("value", ExtraCustomerCount.ToString());

        doc.DocumentElement.AppendChild(elemextraCustomerCount);


        XmlElement elemwinningsWithBurnProofer = doc.CreateElement("WinningsWithBurnProofer");
        elemwinningsWithBurnProofer.SetAttribute("value", WinningsWithBurnProofer.ToString());

        doc.DocumentElement.AppendChild(elemwinningsWithBurnProofer);

        XmlElement elemmaxUpgradeCountDonut = doc.CreateElement("MaxUpgradeCountDonut");
        elemmaxUpgradeCountDonut.SetAttribute("value", MaxUpgradeCountDonut.ToString());

        doc.DocumentElement.AppendChild(elemmaxUpgradeCountDonut);

        XmlElement elemmaxUpgradeCountBurger = doc.CreateElement("MaxUpgradeCountBurger");
        elemmaxUpgradeCountBurger.SetAttribute("value", MaxUpgradeCountBurger.ToString());

        doc.DocumentElement.AppendChild(elemmaxUpgradeCountBurger);

        XmlElement elemmaxUpgradeCountBreakfast = doc.CreateElement("MaxUpgradeCountBreakfast");
        elemmaxUpgradeCountBreakfast.SetAttribute("value", MaxUpgradeCountBreakfast.ToString());

        doc.DocumentElement.AppendChild(elemmaxUpgradeCountBreakfast);

        XmlElement elemmaxUpgradeCountSteak = doc.CreateElement("MaxUpgradeCountSteak");
        elemmaxUpgradeCountSteak.SetAttribute("value", MaxUpgradeCountSteak.ToString());

        doc.DocumentElement.AppendChild(elemmaxUpgradeCountSteak);

        XmlElement elemcommentCardCount = doc.CreateElement("CommentCardCount");
        elemcommentCardCount.SetAttribute("value", CommentCardCount.ToString());

        doc.DocumentElement.AppendChild(elemcommentCardCount);


        XmlElement elemcurrentCupCakeUpgradeCount = doc.CreateElement("CurrentCupCakeUpgradeCount");
        elemcurrentCupCakeUpgradeCount.SetAttribute("value", CurrentCupCakeUpgradeCount.ToString());

        doc.DocumentElement.AppendChild(elemcurrentCupCakeUpgradeCount);

        XmlElement elemisCupCakePicked = doc.CreateElement("IsCupCakePicked");
        // bool.ToString writes "True" or "False", which bool.Parse in LoadCurrency accepts.
        elemisCupCakePicked.SetAttribute("value", IsCupCakePicked.ToString());

        doc.DocumentElement.AppendChild(elemisCupCakePicked);

        XmlElement elemcupcakeDeliveryCount = doc.CreateElement("CupCakeDeliveryCount");
        elemcupcakeDeliveryCount.SetAttribute("value", CupCakeDeliveryCount.ToString());

        doc.DocumentElement.AppendChild(elemcupcakeDeliveryCount);


        XmlElement elemisBonusLevelTimerFinished = doc.CreateElement("IsBonusLevelTimerFinished");
        elemisBonusLevelTimerFinished.SetAttribute("value", IsBonusLevelTimerFinished.ToString());

        doc.DocumentElement.AppendChild(elemisBonusLevelTimerFinished);

        XmlElement elemextraShiftDonutIndex = doc.CreateElement("ExtraShiftDonutIndex");
        elemextraShiftDonutIndex.SetAttribute("value", ExtraShiftDonutIndex.ToString());

        doc.DocumentElement.AppendChild(elemextraShiftDonutIndex);

        XmlElement elemextraShiftBurgerIndex = doc.CreateElement("ExtraShiftBurgerIndex");
        elemextraShiftBurgerIndex.SetAttribute("value", ExtraShiftBurgerIndex.ToString());

        doc.DocumentElement.AppendChild(elemextraShiftBurgerIndex);

        XmlElement elemextraShiftBreakfastIndex = doc.CreateElement("ExtraShiftBreakfastIndex");
        elemextraShiftBreakfastIndex.SetAttribute("value", ExtraShiftBreakfastIndex.ToString());

        doc.DocumentElement.AppendChild(elemextraShiftBreakfastIndex);

        XmlElement elemextraShiftSteakIndex = doc.CreateElement("ExtraShiftSteakIndex");
        elemextraShiftSteakIndex.SetAttribute("value", ExtraShiftSteakIndex.ToString());

        doc.DocumentElement.AppendChild(elemextraShiftSteakIndex);


        XmlElement elemisExtraShiftDonutPlayed = doc.CreateElement("IsExtraShiftDonutPlayed");
        elemisExtraShiftDonutPlayed.SetAttribute("value", IsExtraShiftDonutPlayed.ToString());

        doc.DocumentElement.AppendChild(elemisExtraShiftDonutPlayed);

        XmlElement elemisExtraShiftBurgerPlayed = doc.CreateElement("IsExtraShiftBurgerPlayed");
        elemisExtraShiftBurgerPlayed.SetAttribute("value", IsExtraShiftBurgerPlayed.ToString());

        doc.DocumentElement.AppendChild(elemisExtraShiftBurgerPlayed);

        XmlElement elemisExtraShiftBreakfastPlayed = doc.CreateElement("IsExtraShiftBreakfastPlayed");
        elemisExtraShiftBreakfastPlayed.SetAttribute("value", IsExtraShiftBreakfastPlayed.ToString());

        doc.DocumentElement.AppendChild(elemisExtraShiftBreakfastPlayed);

        XmlElement elemisExtraShiftSteakPlayed = doc.CreateElement("IsExtraShiftSteakPlayed");
        elemisExtraShiftSteakPlayed.SetAttribute("value", IsExtraShiftSteakPlayed.ToString());

        doc.DocumentElement.AppendChild(elemisExtraShiftSteakPlayed);



        // Save replaces any existing file of that name.
        doc.Save(filename);
    }

    /// <summary>
    /// Reads the currency file into the properties. Elements are matched by name in any order,
    /// unknown names are ignored, and a missing element leaves the current value in place, so a
    /// newly added field keeps its serialized default when an older file is loaded.
    /// </summary>
    public void LoadCurrency()
    {
        string filename = MyUtils.pathForDocumentsFile(configFilename);

        // On first run there is no file, so the current serialized values are written out and then
        // read straight back. This save must happen before InLoadingCurrency is set, or it would
        // return early and the Load below would find no file.
        if( !File.Exists(filename) )
        {
           SaveCurrency();
        }


        InLoadingCurrency = true;

        XmlDocument doc = new XmlDocument();

        // Load parses the whole file, which must be well-formed XML.
        doc.Load(filename);

        if (doc != null)
        {
            XmlElement root = doc.DocumentElement;
            XmlNodeList elemList = root.ChildNodes;

            // Each child node is cast to XmlElement, so the file must hold only element children
            // under the root, as SaveCurrency writes it.
            foreach(XmlElement node in elemList)
            {
                // Each value is read from its "value" attribute with int.Parse or bool.Parse,
                // which throw on text they cannot read.
                if(node.Name== "CurrentLevel")
                {
                    CurrentLevel= int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CurrentLevelChristmas")
                {
                    CurrentLevelChristmas = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CoinsChristmas")
                {
                    CoinsChristmas = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "EventCheckPoint")
                {
                    EventCheckPoint = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "Coins")
                {
                    Coins = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "Spoons")
                {
                    Spoons = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "BurnProoferCount")
                {
                    BurnProoferCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "PriceDoublerCount")
                {
                    PriceDoublerCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "InstaCookCount")
                {
                    InstaCookCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "DazzlerCount")
                {
                    DazzlerCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CupCakeCount")
                {
                    CupCakeCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CurrentCupCakeUpgradeCount")
                {
                    CurrentCupCakeUpgradeCount = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraTimerCount")
                {
                    ExtraTimerCount= int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraCustomerCount")
                {
                    ExtraCustomerCount= int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "WinningsWithBurnProofer")
                {
                    WinningsWithBurnProofer= int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "MaxUpgradeCountDonut")
                {
                    MaxUpgradeCountDonut = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "MaxUpgradeCountBurger")
                {
                    MaxUpgradeCountBurger = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "MaxUpgradeCountBreakfast")
                {
                    MaxUpgradeCountBreakfast = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "MaxUpgradeCountSteak")
                {
                    MaxUpgradeCountSteak = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CommentCardCount")
                {
                    CommentCardCount = int.Parse(node.GetAttribute("value"));
                }

                else if (node.Name == "IsCupCakePicked")
                {
                    IsCupCakePicked = bool.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "CupCakeDeliveryCount")
                {
                    CupCakeDeliveryCount = int.Parse(node.GetAttribute("value"));
                }

                else if (node.Name == "IsBonusLevelTimerFinished")
                {
                    IsBonusLevelTimerFinished = bool.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraShiftDonutIndex")
                {
                    ExtraShiftDonutIndex = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraShiftBurgerIndex")
                {
                    ExtraShiftBurgerIndex = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraShiftBreakfastIndex")
                {
                    ExtraShiftBreakfastIndex = int.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "ExtraShiftSteakIndex")
                {
                    ExtraShiftSteakIndex = int.Parse(node.GetAttribute("value"));
                }

                else if (node.Name == "IsExtraShiftDonutPlayed")
                {
                    IsExtraShiftDonutPlayed = bool.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "IsExtraShiftBurgerPlayed")
                {
                    IsExtraShiftBurgerPlayed = bool.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "IsExtraShiftBreakfastPlayed")
                {
                    IsExtraShiftBreakfastPlayed = bool.Parse(node.GetAttribute("value"));
                }
                else if (node.Name == "IsExtraShiftSteakPlayed")
                {
                    IsExtraShiftSteakPlayed = bool.Parse(node.GetAttribute("value"));
                }
            }
        }

        // Cleared after the loop so that later changes can be saved again.
        InLoadingCurrency = false;
    }

    /// <summary>
    /// Writes the hearts file, which holds only two timestamps: the current local time under Time
    /// and again under ValentineTime. The heart count itself is kept in PlayerPrefs under
    /// MyConstants.HEARTS and is not written here.
    /// </summary>
    public void SaveHearts(bool isFirst)
    {
        if (InLoadingHearts)
        {
            return;
        }

        string filename = MyUtils.pathForDocumentsFile(configFilenameHearts);


        XmlDocument doc = new XmlDocument();


        // As in SaveCurrency, the template is emptied so that only the two timestamp elements are
        // saved.
        doc.LoadXml("<item><name>" + "HeartsConfig" + "</name></item>");

        doc.DocumentElement.RemoveAll();

        XmlElement elem1 = doc.CreateElement("Time");
        // Both entries are stamped with the same current local time, so after any save the next
        // load sees the same elapsed gap for both timers. The text is culture-invariant, so a
        // change of device language or region does not stop it parsing.
        elem1.SetAttribute("value", DateTime.Now.ToString(CultureInfo.InvariantCulture));

        doc.DocumentElement.AppendChild(elem1);

        XmlElement elem2 = doc.CreateElement("ValentineTime");
        elem2.SetAttribute("value", DateTime.Now.ToString(CultureInfo.InvariantCulture));

        doc.DocumentElement.AppendChild(elem2);


        // Overwrites the previous stamps, so each save restarts both elapsed-time measurements
        // from now.
        doc.Save(filename);
    }

    /// <summary>
    /// Turns the saved timestamps into elapsed seconds for the two timer controllers and restores
    /// the visible hearts from PlayerPrefs.
    /// </summary>
    public void LoadHearts()
    {
        string filename = MyUtils.pathForDocumentsFile(configFilenameHearts);


        // Without a file, both stamps are written as now, so a first launch reports close to zero
        // elapsed seconds.
        if (!File.Exists(filename))
        {
            SaveHearts(false);
        }


        InLoadingHearts= true;

        XmlDocument doc = new XmlDocument();

        doc.Load(filename);

        if (doc != null)
        {
            XmlElement root = doc.DocumentElement;
            XmlNodeList elemList = root.ChildNodes;

            // Each child node is cast to XmlElement; a file written by SaveHearts holds exactly
            // the Time and ValentineTime elements.
            foreach (XmlElement node in elemList)
            {
                if (node.Name == "Time")
                {

                    DateTime dtnow = DateTime.Now;

                    // Parsed with the invariant culture that SaveHearts writes it in.
                    DateTime timesaved = DateTime.Parse(node.GetAttribute("value"), CultureInfo.InvariantCulture);

                    Debug.Log("DTNOW ::: " + dtnow + ":::: DTSAVED :::: " + timesaved);


                    // The gap is taken as an absolute value, so a device clock set earlier than
                    // the saved stamp still yields a positive count. Example: saved 10:00:00 and
                    // now 10:05:30 gives 330 seconds; saved 10:00:00 and the clock moved back to
                    // 09:59:00 gives 60 seconds.
                    if (dtnow >= timesaved)
                    {
                        TimeController.timeAfterLastRun = dtnow.Subtract(timesaved).TotalSeconds;
                    }
                    else
                    {
                        TimeController.timeAfterLastRun = timesaved.Subtract(dtnow).TotalSeconds;
                    }
                    Debug.Log("timeAfterLastRun: " + TimeController.timeAfterLastRun);
                }
                else if (node.Name == "ValentineTime")
                {

                    // Same absolute-gap calculation for the event timer, based on the
                    // ValentineTime stamp.
                    DateTime dtnow = DateTime.Now;

                    DateTime timesaved = DateTime.Parse(node.GetAttribute("value"), CultureInfo.InvariantCulture);

                    Debug.Log("DTNOW ::: " + dtnow + ":::: DTSAVED :::: " + timesaved);


                    if (dtnow >= timesaved)
                    {
                        EventTimerController.timeAfterLastRun = dtnow.Subtract(timesaved).TotalSeconds;
                    }
                    else
                    {
                        EventTimerController.timeAfterLastRun = timesaved.Subtract(dtnow).TotalSeconds;
                    }
                    Debug.Log("timeAfterLastRun: " + EventTimerController.timeAfterLastRun);
                }

                // Runs once for every child element, so with the two-element file SaveHearts
                // writes it runs twice with the same result. Hearts is always taken from
                // PlayerPrefs, not from the file.
                Hearts = PlayerPrefs.GetInt(MyConstants.HEARTS);

                // Activates the first Hearts objects in the hearts array of HeartsController, so
                // that array must hold at least that many entries. Objects beyond the count are
                // not deactivated here.
                for (int i = 0; i < Hearts; i++)
                {
                    Singleton<HeartsController>.Instance.hearts[i].SetActive(true);
                }
            }
        }

        // Cleared so that SaveHearts writes again.
        InLoadingHearts = false;
    }

    /// <summary>
    /// Changes only the in-memory Hearts; PlayerPrefs and the hearts file are untouched. The guard
    /// checks only that Hearts is above zero.
    /// </summary>
    public void SubractHeart(int amount)
    {
        if(Hearts>0)
        {
            Hearts -= amount;
        }
    }

    /// <summary>
    /// Raises the PlayerPrefs count by one, up to five, and then restamps the hearts file so the
    /// elapsed time read by LoadHearts starts again from now. Example: 4 becomes 5 and a stamp is
    /// written; at 5 nothing changes and no stamp is written.
    /// </summary>
    public void AddLife()
    {
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) < 5)
        {
            PlayerPrefs.SetInt(MyConstants.HEARTS,PlayerPrefs.GetInt(MyConstants.HEARTS)+ 1);
            CurrencyController.Instance.SaveHearts(false);
        }
    }

    /// <summary>
    /// Lowers the PlayerPrefs count by one when it is above zero; the Hearts field is not changed.
    /// The file is restamped only when the count is five or more before the decrement, so the
    /// elapsed time starts when hearts first drop below five: 5 becomes 4 with a new stamp, while 3
    /// becomes 2 and keeps the earlier stamp.
    /// </summary>
    public void UseLife()
    {
        if (PlayerPrefs.GetInt(MyConstants.HEARTS) > 0)
        {
            if (PlayerPrefs.GetInt(MyConstants.HEARTS) >= 5)
            {
                CurrencyController.Instance.SaveHearts(true);
            }

            PlayerPrefs.SetInt(MyConstants.HEARTS, PlayerPrefs.GetInt(MyConstants.HEARTS) - 1);
        }
    }

    /// <summary>
    /// Returns true once CurrentLevel has reached amount, inclusive: at level 7 a requirement of 7
    /// unlocks and a requirement of 8 does not.
    /// </summary>
    public bool CheckToItemsUnlock (int amount)
    {
        if (CurrentLevel>=amount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same inclusive rule, checked against the Christmas level.
    /// </summary>
    public bool CheckToItemsUnlockChristmas(int amount)
    {
        if(CurrentLevelChristmas>=amount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies amount with no sign or balance check and saves at once, unlike SubtractCoins, which
    /// does not save.
    /// </summary>
    public void AddCoins(int amount)
    {
        Debug.Log("COIN AMOUNT ::: " + amount);

        Coins += amount;
        SaveCurrency();
    }

    /// <summary>
    /// Christmas coins have their own field and file element and are saved at once.
    /// </summary>
    public void AddCoinsChristmas(int amount)
    {
        CoinsChristmas += amount;
        SaveCurrency();
    }



    /// <summary>
    /// Adds one card per call and saves at once.
    /// </summary>
    public void AddCommentCard(int amount)
    {
        CommentCardCount++;
        SaveCurrency();
    }







    /// <summary>
    /// CanSaveCurrency lets a caller apply several grants and then save once at the end with a
    /// single SaveCurrency call.
    /// </summary>
    public void AddSpoons(int amount,bool CanSaveCurrency)
    {
        Spoons += amount;

        if(CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    /// <summary>
    /// Same add-then-optionally-save pattern, for burn-proofer stock.
    /// </summary>
    public void AddBurnProoferBoost(int amount,bool CanSaveCurrency)
    {
        BurnProoferCount += amount;
        if (CanSaveCurrency)
        {
            SaveCurrency();
        }
    }

    /// <summary>
    /// Deducts amount from every boost whose BoostController flag is set, so several can be charged
    /// in one call. With burn proofer and insta cook active and amount 1, both counts drop by one
    /// while the price-doubler count stays the same. The file is saved even when no flag is set.
    /// </summary>
    public void SubtractBoost(int amount)
    {
        if (BoostController.isBurnProoferActive)
        {
            BurnProoferCount -= amount;
        }
        if (BoostController.isPriceDoublerActive)
        {
            PriceDoublerCount -= amount;
        }
        if (BoostController.isInstaCookActive)
        {
            InstaCookCount -= amount;
        }                                      

        SaveCurrency();
    }

    /// <summary>
    /// When the balance is short, Coins stays unchanged and nothing is reported. This method does
    /// not save, so callers that need the change persisted call SaveCurrency afterwards. Example:
    /// 50 coins and a charge of 80 leaves 50.
    /// </summary>
    public void SubtractCoins(int amount)
    {
        if (CheckForCoinsAvailibility(amount))
        {
            Coins -= amount;
        }
    }

    /// <summary>
    /// Saves only when the subtraction actually happened and the caller asked for it.
    /// </summary>
    public void SubtractSpoons (int amount, bool CanSaveCurrency)
    {
        if (CheckForSpoonsAvailibility(amount))
        {
            Spoons -= amount;

            if (CanSaveCurrency)
            {
               CurrencyController.Instance.SaveCurrency();
            }
        }
    }

    /// <summary>
    /// Changes the shared Instance rather than this, then saves if asked; the following boost
    /// helpers use the same pattern.
    /// </summary>
    public void AddPriceDoublerBoost(int amount,bool CanSaveCurrency)
    {
        CurrencyController.Instance.PriceDoublerCount += amount;
        if (CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    public void AddInstaCookBoost(int amount, bool CanSaveCurrency)
    {
        CurrencyController.Instance.InstaCookCount += amount;
        if (CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    public void AddDazzlerBoost(int amount, bool CanSaveCurrency)
    {
        CurrencyController.Instance.DazzlerCount += amount;
        if (CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    public void AddExtraTimerBoost(int amount, bool CanSaveCurrency)
    {
        CurrencyController.Instance.ExtraTimerCount += amount;

        if (CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    public void AddExtraCustomerBoost(int amount, bool CanSaveCurrency)
    {
        CurrencyController.Instance.ExtraCustomerCount += amount;

        if (CanSaveCurrency)
        {
            CurrencyController.Instance.SaveCurrency();
        }
    }

    /// <summary>
    /// Adds to the stored cupcake count on Instance and saves if asked.
    /// </summary>
    public void AddCupCakes(int amount, bool CanSaveCurrency)
    {
        Instance.CupCakeCount+= amount;


        if (CanSaveCurrency)
        {
            Instance.SaveCurrency();
        }
    }

    /// <summary>
    /// Assigns amount as the new upgrade count instead of adding to it: passing 3 stores 3,
    /// whatever the previous value was.
    /// </summary>
    public void AddCupCakesUpgradeCount(int amount, bool CanSaveCurrency)
    {
        Instance.CurrentCupCakeUpgradeCount = amount;
       

        if (CanSaveCurrency)
        {
            Instance.SaveCurrency();
        }
    }

    /// <summary>
    /// Also assigns rather than adds: amount becomes the stored delivery count.
    /// </summary>
    public void AddCupCakesDeliveryCount(int amount, bool CanSaveCurrency)
    {
        Instance.CupCakeDeliveryCount = amount;


        if (CanSaveCurrency)
        {
            Instance.SaveCurrency();
        }
    }




    #region Achievement Controller

    /// <summary>
    /// The id is one-based, so id 1 addresses element 0 of the achievements array of
    /// AchievementController. The amount is added to that entry's current target and achievements
    /// are saved straight away. An id of 0 or one beyond the array length throws.
    /// </summary>
    public void UpdateAchievements(int id, int amount)
    {
        AchievementController.Instance.AchivementsArray[id - 1].CurrentTarget += amount;
        AchievementController.Instance.SaveAchievements(1);

    }

    #endregion



}
