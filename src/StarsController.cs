/*
 * Keeps the star tiers under starsRoot in step with a save file and with the player's progress. On
 * Start it loads each tier's counts from the file by child order, waits 0.2 seconds, then redraws
 * every tier as locked, waiting for cards, or open with silver and gold counted from the levels it
 * covers. That counting saves the file as it goes, and InLoading stops saves from running during a
 * load. The other methods open and close the card, unlock-level and tier popups through the
 * PopupAnimation singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml;
using UnityEngine.UI;


public class StarsController : MonoBehaviour
{
    /// <summary>
    /// Set to the first instance in Awake; a later duplicate destroys its own GameObject.
    /// </summary>
    public static StarsController Instance;
    public GameObject StarPanelParent;
    public GameObject starsInPanelGO;
    public GameObject tiersInPanelGO;
    public GameObject FindCardPanelBG;
    public GameObject CompleteTiersPanelBG;
    public GameObject UnlockInLevelPanel;
    /// <summary>
    /// Each child is one tier with a Stars component: child 0 is shown while the tier is locked,
    /// child 1 while cards are short, and child 2 once enough cards are held.
    /// </summary>
    public RectTransform starsRoot;
    /// <summary>
    /// Index 0 is set when a tier opens and index 1 when it reaches silver; tiersInPanelSPR
    /// switches the same way.
    /// </summary>
    public Sprite[] starsInPanelSPR;
    public Sprite[] tiersInPanelSPR;

    /// <summary>
    /// Index 0 goes on a tier's child 2 when silver is reached, and index 1 when gold is.
    /// </summary>
    public Sprite[] starsInSelection;
    public string configFilename;

    public bool InLoading;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // The duplicate goes at once, so its Start never runs LoadStars a second time.
            DestroyImmediate(gameObject);
        }
    }
    IEnumerator Start()
    {
        LoadStars();

        // UpdateStarLayout reads CurrencyController and the Level components, so they must be
        // ready once these 0.2 seconds have passed.
        yield return new WaitForSeconds(0.2f);
        UpdateStarLayout();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SaveStars()
    {
        if (InLoading)
            return;

        string filename = MyUtils.pathForDocumentsFile(configFilename);
        XmlDocument xmlDocument = new XmlDocument();
        // The sample child is cleared, leaving an empty item root that gets one Stars element per
        // tier.
        xmlDocument.LoadXml("<item><name>StarsConfig</name></item>");
        xmlDocument.DocumentElement.RemoveAll();

        // Tiers are written in child order, which LoadStars relies on to match them back; children
        // without Stars are skipped.
        Transform t = Instance.starsRoot.transform;
        Debug.Log("Kuch bhe 123");
        foreach (Transform child in t)
        {
            if (child.GetComponent<Stars>() == null)
                Debug.Log("Kuch bhe 456 " + child.gameObject.name);
            if (child.GetComponent<Stars>() != null)
            {

                Debug.Log("Child :" + child.name);
                Stars stars = child.GetComponent<Stars>();
                stars.SaveStarsItem(xmlDocument);
            }

        }

        // Overwrites the whole file on every call.
        xmlDocument.Save(filename);
    }

    public void LoadStars()
    {
        string filename = MyUtils.pathForDocumentsFile(configFilename);
        // With no file yet, the values set in the scene are saved first, so the load below has a
        // file to read.
        if (!File.Exists(filename))
        {
            SaveStars();
        }

        // Set while the file is read, so SaveStars writes nothing partway through a load.
        InLoading = true;

        // A file that fails to load still ends the load, so later saves are written.
        try
        {
            XmlDocument xmlDocument = new XmlDocument();
            // An exception from Load or LoadStarsItem is not caught here; it ends Start before the
            // layout update runs.
            xmlDocument.Load(filename);
            if (xmlDocument != null)
            {
                XmlElement oldItemList = xmlDocument.DocumentElement;
                XmlNodeList oldItemChilds = oldItemList.ChildNodes;
                int count = 0;

                // Elements and tiers are paired by position, as SaveStars writes every tier, shown or
                // not; elements past the last tier are skipped.
                foreach (XmlElement itemChild in oldItemChilds)
                {
                    // count advances only on Stars elements, so three of them fill children 0, 1
                    // and 2 in turn.
                    if (itemChild.Name == "Stars" && count < Instance.starsRoot.transform.childCount)
                    {
                        Stars stars = Instance.starsRoot.transform.GetChild(count).GetComponent<Stars>();
                        stars.LoadStarsItem(itemChild);
                        count++;
                    }
                }
            }
        }
        finally
        {
            InLoading = false;
        }
    }

    /// <summary>
    /// Visits tiers in child order: a tier below its UnlockInLevel shows child 0; otherwise it
    /// shows child 1 and the card text, and if CommentCardCount reaches CommentCardsNeeded it swaps
    /// to child 2 and recounts silver and gold from its levels.
    /// </summary>
    public void UpdateStarLayout()
    {

        for (int i = 0; i < starsRoot.childCount; i++)
        {

            if (CurrencyController.Instance.CurrentLevel >= starsRoot.GetChild(i).gameObject.GetComponent<Stars>().UnlockInLevel)
            {
                starsRoot.GetChild(i).transform.GetChild(1).gameObject.SetActive(true);
                // This shared text is rewritten for every unlocked tier, so it ends up showing the
                // last unlocked tier's need, for example "You Have 4/10" and then " Cards".
                FindCardPanelBG.transform.GetChild(2).GetComponent<Text>().text = "You Have " + CurrencyController.Instance.CommentCardCount.ToString() + "/" + starsRoot.GetChild(i).gameObject.GetComponent<Stars>().CommentCardsNeeded.ToString();
                FindCardPanelBG.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = " Cards";
                if (CurrencyController.Instance.CommentCardCount >= starsRoot.GetChild(i).GetComponent<Stars>().CommentCardsNeeded)
                {
                    starsRoot.GetChild(i).transform.GetChild(1).gameObject.SetActive(false);
                    starsRoot.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);

                    // Each open tier resets these panel sprites to 0, and silver moves them to 1,
                    // so the last open tier decides what the panel shows.
                    starsInPanelGO.GetComponent<Image>().sprite = starsInPanelSPR[0];
                    tiersInPanelGO.GetComponent<Image>().sprite = tiersInPanelSPR[0];

                    // Counted afresh on each pass, so the counts never run past the levels and a
                    // tier the file keeps as silver or gold shows its star again.
                    starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverCount = 0;
                    starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldCount = 0;
                    starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverUpgraded = false;
                    starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldUpgraded = false;

                    // With three levels whose SubLevelNo are 2, 3 and 3, SilverCount reaches 3 and
                    // silver is set; GoldCount reaches 2, short of 3, so gold is not.
                    for (int j = 0; j < starsRoot.GetChild(i).gameObject.GetComponent<Stars>().LevelRange.Length; j++)
                    {
                        Level levelScript = starsRoot.GetChild(i).gameObject.GetComponent<Stars>().LevelRange[j].gameObject.GetComponent<Level>();
                        // A SubLevelNo above 1 counts toward silver.
                        if (levelScript.SubLevelNo > 1 && !starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverUpgraded)
                        {
                            starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverCount++;
                            // The file is saved after every increment, so one pass can write it
                            // many times.
                            SaveStars();

                            // Equality comes only when every level in LevelRange has counted; an
                            // empty LevelRange skips the loop, so no star is set.
                            if (starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverCount == starsRoot.GetChild(i).gameObject.GetComponent<Stars>().LevelRange.Length)
                            {
                                starsRoot.GetChild(i).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = starsInSelection[0];

                                starsInPanelGO.GetComponent<Image>().sprite = starsInPanelSPR[1];
                                tiersInPanelGO.GetComponent<Image>().sprite = tiersInPanelSPR[1];

                                starsRoot.GetChild(i).gameObject.GetComponent<Stars>().SilverUpgraded = true;
                                SaveStars();
                            }
                        }
                        // A SubLevelNo above 2 counts toward gold, so the same level has also
                        // counted toward silver.
                        if (levelScript.SubLevelNo > 2 && !starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldUpgraded)
                        {
                            starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldCount++;
                            SaveStars();


                            if (starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldCount == starsRoot.GetChild(i).gameObject.GetComponent<Stars>().LevelRange.Length)
                            {

                                starsRoot.GetChild(i).transform.GetChild(2).gameObject.GetComponent<Image>().sprite = starsInSelection[1];
                                // Gold also turns off the button on child 2; silver leaves it
                                // clickable.
                                starsRoot.GetChild(i).transform.GetChild(2).GetComponent<Button>().interactable = false;

                                starsRoot.GetChild(i).gameObject.GetComponent<Stars>().GoldUpgraded = true;
                                SaveStars();

                            }
                        }

                    }
                }
            }
            else
            {
                // Only child 0 is turned on here; children 1 and 2 stay as the scene left them.
                starsRoot.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }

        }
    }

    public void FindCardsPopUpDisable(GameObject FindCardsPanel)
    {
        // PopUpScaleOut is started by name on the PopupAnimation object, so that object, not this
        // one, runs the coroutine.
        FindCardsPanel.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", FindCardsPanel);
    }

    public void FindCardsPopUpEnable(GameObject FindCardsPanel)
    {
        StarPanelParent.SetActive(true);
        FindCardsPanel.SetActive(true);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(FindCardsPanel);
    }

    public void UnlockInLevelPopUpEnable(GameObject StarLockImage)
    {
        // Reads UnlockInLevel from the passed object, which must carry Stars; 7 gives "To Unlock,
        // Complete Level 7".
        UnlockInLevelPanel.transform.GetChild(0).gameObject.GetComponent<Text>().text = "To Unlock, Complete Level " + StarLockImage.GetComponent<Stars>().UnlockInLevel;
        StarPanelParent.SetActive(true);
        UnlockInLevelPanel.SetActive(true);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(UnlockInLevelPanel);
    }
    public void UnlockInLevelPopUpDisable()
    {
        UnlockInLevelPanel.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", UnlockInLevelPanel);
    }

    /// <summary>
    /// Closes whatever object is passed, the same way FindCardsPopUpDisable does.
    /// </summary>
    public void CompleteTiersPopUpDisable(GameObject BronzeStarImage)
    {
        BronzeStarImage.GetComponentInChildren<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", BronzeStarImage);
    }

    /// <summary>
    /// Before silver, the text shows SilverCount against the level count, such as "Complete 2" and
    /// "/5". After silver it shows GoldCount and switches the panel sprites to index 1. With both
    /// stars earned the text is left unchanged, and the panel still opens.
    /// </summary>
    public void CompleteTiersPopUpEnable(GameObject CompleteTiersPanel)
    {
        if (!CompleteTiersPanel.GetComponent<Stars>().SilverUpgraded)
        {
            CompleteTiersPanelBG.transform.GetChild(0).GetComponent<Text>().text = "Silver Star!";
            CompleteTiersPanelBG.transform.GetChild(1).GetComponent<Text>().text = "Complete all levels for a Silver Star!";
            CompleteTiersPanelBG.transform.GetChild(2).GetComponent<Text>().text = "Complete " + CompleteTiersPanel.GetComponent<Stars>().SilverCount.ToString();
            CompleteTiersPanelBG.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = "/" + CompleteTiersPanel.GetComponent<Stars>().LevelRange.Length.ToString();

        }
        else if (!CompleteTiersPanel.GetComponent<Stars>().GoldUpgraded)
        {
            starsInPanelGO.GetComponent<Image>().sprite = starsInPanelSPR[1];
            tiersInPanelGO.GetComponent<Image>().sprite = tiersInPanelSPR[1];

            CompleteTiersPanelBG.transform.GetChild(0).GetComponent<Text>().text = "Golden Star!";
            CompleteTiersPanelBG.transform.GetChild(1).GetComponent<Text>().text = "Complete all levels for a Golden Star!";
            CompleteTiersPanelBG.transform.GetChild(2).GetComponent<Text>().text = "Complete " + CompleteTiersPanel.GetComponent<Stars>().GoldCount;
            CompleteTiersPanelBG.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = "/" + CompleteTiersPanel.GetComponent<Stars>().LevelRange.Length.ToString();
         
        }
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(CompleteTiersPanelBG);
    }

    IEnumerator IE_DisableGOOnPopUpClose(GameObject StarsPanel)
    {
        // The two objects are hidden only after the 0.9-second wait.
        yield return new WaitForSeconds(0.9f);
        StarPanelParent.SetActive(false);
        StarsPanel.SetActive(false);
    }
}
