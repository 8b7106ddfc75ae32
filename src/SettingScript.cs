/*
 * Drives the settings popup: opening it slides it in through PopupAnimation, and a single toggle
 * tracked in isSettingOpen swaps its two tabs, settings and support. Help buttons open a help
 * list, with detail panels on top of it. A language list shows only the chosen tick. Closing
 * starts the shared scale-out animation; once that finishes, the popup is reset to the settings
 * tab with every help panel hidden, so it always reopens in the same state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour
{
    public GameObject settingPopBg;
    public GameObject SupportPanelGO;
    public GameObject SettingPanelGO;
    public Image SupportBtnImg;
    public Image SettingBtnImg;
    public Image SupportPanelImg;
    public Image SettingPanelImg;
    public Button supportSectionButton;
    public Button settingSectionButton;
    public GameObject settingTag;
    public GameObject supportTag;
    /// <summary>
    /// True while the settings tab is selected; every tab switch flips it.
    /// </summary>
    bool isSettingOpen = true;

    public GameObject[] languagesTickImgs;

    public GameObject HelpPanel;
    public GameObject BoostHelpPanel;
    public GameObject ComboHelpPanel;
    public GameObject CommentCardHelpPanel;
    public GameObject CupCakesHelpPanel;
    public GameObject CoinsSpoonsHelpPanel;

    void Start()
    {
        Debug.Log("isSettingOpen :::: " + isSettingOpen);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void SoundClicked()
    {
        PopupAnimation.Instance.PopUpMoveIn(settingPopBg);

    }

    public void SettingClosedClicked(GameObject settingsPanel)
    {
        // The scale-out is started by method name on PopupAnimation, so the coroutine belongs to
        // that object rather than this one.
        PopupAnimation.Instance.StartCoroutine("PopUpScaleOut", settingsPanel);
        StartCoroutine(IE_ActiveSettingPanel());
    }

    IEnumerator IE_ActiveSettingPanel()
    {
        // 1.1 s outlasts the 0.9 s scale-out, so the panels switch only after the popup is hidden.
        yield return new WaitForSeconds(1.1f);
        // Closed on the support tab: the settings tab is selected again, as the popup shows it.
        if (!isSettingOpen)
        {
            SettingPopTabClicked();
        }
        SettingPanelGO.SetActive(true);
        SupportPanelGO.SetActive(false);
        HelpPanel.SetActive(false);
        BoostHelpPanel.SetActive(false);
        CupCakesHelpPanel.SetActive(false);
        CommentCardHelpPanel.SetActive(false);
        CoinsSpoonsHelpPanel.SetActive(false);
        ComboHelpPanel.SetActive(false);
    }

    /// <summary>
    /// Flips between the tabs. The selected tab's button image is hidden, its button made
    /// non-interactable and its label set to the accent colour 0xB0, 0x54, 0x00. The other tab gets
    /// its image back, a white label and a clickable button. Switching to support also hides every
    /// help panel.
    /// </summary>
    public void SettingPopTabClicked()
    {
        Debug.Log("isSettingOpen :::: " + isSettingOpen);
        if (isSettingOpen)
        {
            isSettingOpen = false;
            SupportBtnImg.enabled = false;
            SettingBtnImg.enabled = true;
            SupportPanelImg.enabled = true;
            supportSectionButton.interactable = false;
            SupportPanelGO.SetActive(true);
            SettingPanelGO.SetActive(false);
            SettingPanelImg.enabled = true;
            settingSectionButton.interactable = true;
            SupportBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color32(0xB0, 0x54, 0x00, 0xFF);
            SettingBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
            HelpPanel.SetActive(false);
            BoostHelpPanel.SetActive(false);
            CupCakesHelpPanel.SetActive(false);
            CommentCardHelpPanel.SetActive(false);
            CoinsSpoonsHelpPanel.SetActive(false);
            ComboHelpPanel.SetActive(false);
            // Moves the tag of the now unselected tab to sibling index 3, changing its draw order
            // among its siblings.
            settingTag.transform.SetSiblingIndex(3);
        }
        else
        {
            Debug.Log("isSettingOpen123 :::: " + isSettingOpen);
            isSettingOpen = true;
            SupportBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
            SettingBtnImg.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color32(0xB0, 0x54, 0x00, 0xFF);
            SupportBtnImg.enabled = true;
            SettingBtnImg.enabled = false;
            SupportPanelImg.enabled = false;
            supportSectionButton.interactable = true;
            SupportPanelGO.SetActive(false);
            SettingPanelGO.SetActive(true);
            SettingPanelImg.enabled = true;
            settingSectionButton.interactable = false;
            Debug.Log("isSettingOpen456 :::: " + isSettingOpen);
            supportTag.transform.SetSiblingIndex(3);
        }
    }

    public void PrivacyPolicyClicked()
    {
        Application.OpenURL(MyConstants.PRIVACY_URL);
    }

    public void MoreGamesClicked()
    {
        Application.OpenURL(MyConstants.MORE_APP_URL);
    }

    public void RateUsClicked()
    {
        Application.OpenURL(MyConstants.RATE_APP_URL);
    }

    public void LanguageClicked()
    {
        SettingPanelGO.SetActive(false);
        settingSectionButton.interactable = false;
    }

    /// <summary>
    /// Replaces the settings content with the help list; the settings tab button stays
    /// non-interactable while help is shown.
    /// </summary>
    public void HelpClicked()
    {
        SettingPanelGO.SetActive(false);
        settingSectionButton.interactable = false;
        settingSectionButton.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        HelpPanel.SetActive(true);
    }

    /// <summary>
    /// Hides every tick in languagesTickImgs, then shows the given one; this only changes which
    /// tick is visible and stores nothing.
    /// </summary>
    public void LanguageSelect(GameObject tickToEnable)
    {
        for (int i = 0; i < languagesTickImgs.Length; i++)
        {
            if (languagesTickImgs[i].activeSelf)
            {
                languagesTickImgs[i].SetActive(false);
            }
        }
        tickToEnable.SetActive(true);
    }

    public void BoostHelp()
    {
        BoostHelpPanel.SetActive(true);
    }

    public void ComboHelp()
    {
        ComboHelpPanel.SetActive(true);
    }

    public void CommentCardHelp()
    {
        CommentCardHelpPanel.SetActive(true);
    }

    public void CupCakesHelp()
    {
        CupCakesHelpPanel.SetActive(true);
    }

    public void CoinsSpoonsHelp()
    {
        CoinsSpoonsHelpPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the five detail panels but leaves HelpPanel open, returning to the help list.
    /// </summary>
    public void CloseHelpDescriptionPanel()
    {
        BoostHelpPanel.SetActive(false);
        ComboHelpPanel.SetActive(false);
        CommentCardHelpPanel.SetActive(false);
        CupCakesHelpPanel.SetActive(false);
        CoinsSpoonsHelpPanel.SetActive(false);
    }
}
