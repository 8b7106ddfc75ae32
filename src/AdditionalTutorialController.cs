/*
 * Drives one-time tutorial overlays for the selection screen and for gameplay. Start loads the
 * currency data, then starts a gameplay tutorial only when CommonManager.Instance exists and the
 * level and a persisted MyUtils flag allow it. Most tutorials are Start/Finish pairs: Start shows
 * a popup and a blocking transparent image and locks other buttons, and Finish undoes this. Some
 * steps chain through coroutines that wait 0.7 or 3 seconds. Each tutorial saves its own flag,
 * some when they start and some when they finish, and public static bools expose whether a
 * tutorial is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Facebook.Unity;
public class AdditionalTutorialController : Singleton<AdditionalTutorialController>
{
    [Space]
    [Header("Selection Tutorials")]
    public GameObject Level7TierPop;
    public Button rewardedBtn, shopPlusBtn, shopBtn, homeBtn, cupCakesBtn, settingsBtn, achievementBtn;
    public GameObject DailyReward1Pop, DailyReward2Pop;
    public Image DailyRewardTransparent;
    public Button shopCloseBtn, spoonBtn, boostBtn;
    public GameObject AchievementReward1Pop, AchievementReward2Pop;
    public Image achievementTransparent;
    public Button achievementCloseBtn;
    public static bool canStartDRSecondTut, canStartAchSecondTut = false;
    public GameObject bakeryClickPop;
    public GameObject CupCakeCollectPop;
    public GameObject UpgradeClickPop;
    public Button CupCakeCloseBtn, CupCakeUpgradeBtn, StarterPackBtn;
    public Image bakeryTransparent;
    public ScrollRect SelectionScroller;
    public static bool isCupCakeTutActive;
    public static bool isUIOpened;
    public GameObject UpgradePop, UpgradeBtnFill;
    public Image TimeToUpgradeTransparent;
    public Button PlayBtn;
    public static bool isTimeToUpgradeTutActive;

    [Space]
    [Header("GamePlay Tutorials")]
    public GameObject DazzlerPop;
    public static bool DazzlerBoostEnabled;
    public Image DazzlerBoostTutorialTransparent;
    public GameObject CupCakePop;
    public Image CupCakeBoostTutorialTransparent;
    public static bool CupCakeBoostEnabled;
    public GameObject ConstraintPop;
    public GameObject ConstraintIconFill;
    public Image ConstraintTransparent;
    public GameObject LikeIntroPop, LikeFill;
    public SpriteRenderer LikeTransparent;

    void Start()
    {
        // Called first so the CurrentLevel and CupCakeCount checks below run after loading.
        CurrencyController.Instance.LoadCurrency();

        // The flag is saved before the popup opens, so this shows at most once even if
        // FinishLevel_7_SecondTierTut is never reached; it needs CommonManager.Instance to be
        // null.
        if (CurrencyController.Instance.CurrentLevel == 8 && !MyUtils.GetBool("SecondTierTut") && CommonManager.Instance == null)
        {
            MyUtils.SetBool("SecondTierTut", true);
            StartLevel_7_SecondTierTut();
        }

        Debug.LogError("Current Level - " + CurrencyController.Instance.CurrentLevel);
        // StartDazzlerBoostTut does its own CommonManager.Instance check, so this branch does
        // nothing outside gameplay.
        if(CurrencyController.Instance.CurrentLevel == 10)
        {
            if (!MyUtils.GetBool("DazzlerBoostTut"))
                StartDazzlerBoostTut();
        }

        // Runs only in gameplay, and only once the player owns at least one cupcake.
        if (!MyUtils.GetBool("CupCakeUsageTut"))
            if (CurrencyController.Instance.CupCakeCount > 0)
                if (CommonManager.Instance != null)
                {
                    StartCupCakeUsageTut();
                    Debug.Log("CupCakeUsageTutorialControllerStartCall");
                }

        if (!MyUtils.GetBool("ConstraintTut"))
            if (CurrencyController.Instance.CurrentLevel == 12)
                if (CommonManager.Instance != null)
                    StartConstraintTut();

        if(!MyUtils.GetBool("LikesIntroTut"))
            if (CurrencyController.Instance.CurrentLevel == 7)
                if (CommonManager.Instance != null)
                    StartLikeIntroTut();
    }

    public void StartLevel_7_SecondTierTut()
    {
        // The popup's parent Image serves as the backdrop, so it is toggled together with the
        // popup.
        Level7TierPop.transform.parent.gameObject.GetComponent<Image>().enabled = true;
        Level7TierPop.SetActive(true);
    }

    public void FinishLevel_7_SecondTierTut()
    {
        Level7TierPop.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        Level7TierPop.SetActive(false);
    }

    /// <summary>
    /// Step one of two; it disables the listed buttons, and those stay off until
    /// FinishDailyReward2Tut turns them back on.
    /// </summary>
    public void StartDailyReward1Tut()
    {
        if(!MyUtils.GetBool("DailyRewardTut"))
        {
            DailyRewardTransparent.enabled = true;
            DailyReward1Pop.SetActive(true);
            shopPlusBtn.interactable = false;
            rewardedBtn.interactable = false;
            homeBtn.interactable = false;
            cupCakesBtn.interactable = false;
            settingsBtn.interactable = false;
            achievementBtn.interactable = false;
            canStartDRSecondTut = true;
        }
    }

    public void FinishDailyReward1Tut()
    {
        DailyReward1Pop.SetActive(false);
        // These three stay locked between the two steps; the next popup appears 0.7 seconds later.
        shopCloseBtn.interactable = false;
        spoonBtn.interactable = false;
        boostBtn.interactable = false;

        StartCoroutine(IE_DailyReward2Delay());
    }

    IEnumerator IE_DailyReward2Delay()
    {
        yield return new WaitForSeconds(0.7f);
        StartDailyReward2Tut();
    }

    public void StartDailyReward2Tut()
    {
        
        // The flag is checked again because this runs after a delay and can also be called
        // directly.
        if (!MyUtils.GetBool("DailyRewardTut"))
        {
            DailyReward2Pop.SetActive(true);
        }
    }

    /// <summary>
    /// Saves DailyRewardTut and turns back on every button the two steps turned off.
    /// </summary>
    public void FinishDailyReward2Tut()
    {
        DailyRewardTransparent.enabled = false;
        DailyReward2Pop.SetActive(false);
        shopCloseBtn.interactable = true;
        spoonBtn.interactable = true;
        boostBtn.interactable = true;
        MyUtils.SetBool("DailyRewardTut", true);
        shopPlusBtn.interactable = true;
        rewardedBtn.interactable = true;
        homeBtn.interactable = true;
        cupCakesBtn.interactable = true;
        settingsBtn.interactable = true;
        achievementBtn.interactable = true; 

    }

    /// <summary>
    /// Unlike the daily reward tutorial, this locks shopBtn and leaves achievementBtn usable.
    /// </summary>
    public void StartAchievementReward1Tut()
    {
        Debug.Log("HERE :::: StartAchievementReward1Tut :::::::: ");

        if (!MyUtils.GetBool("AchRewardTut"))
        {
            achievementTransparent.enabled = true;
            AchievementReward1Pop.SetActive(true);
            shopBtn.interactable = false;
            shopPlusBtn.interactable = false;
            rewardedBtn.interactable = false;
            homeBtn.interactable = false;
            cupCakesBtn.interactable = false;
            settingsBtn.interactable = false;
            canStartAchSecondTut = true;
        }
    }

    public void FinishAchievementReward1Tut()
    {
        Debug.Log("HERE :::: FinishAchievementReward1Tut :::::::: ");

        AchievementReward1Pop.SetActive(false);
        achievementCloseBtn.interactable = false;
        // The second step follows at once, with no coroutine delay.
        StartAchievementReward2Tut();
    }

    public void StartAchievementReward2Tut()
    {
        if (!MyUtils.GetBool("AchRewardTut"))
        {
            AchievementReward2Pop.SetActive(true);
        }
    }

    public void FinishAchievementReward2Tut()
    {
        achievementTransparent.enabled = false;
        AchievementReward2Pop.SetActive(false);
        achievementCloseBtn.interactable = true;
        // AchRewardTut is saved only here, so a run that stops after step one starts again next
        // time.
        MyUtils.SetBool("AchRewardTut", true);
        shopBtn.interactable = true;
        shopPlusBtn.interactable = true;
        rewardedBtn.interactable = true;
        homeBtn.interactable = true;
        cupCakesBtn.interactable = true;
        settingsBtn.interactable = true;
    }


    /// <summary>
    /// First of a four-step chain: bakery click, collect after 0.7 seconds, upgrade, finish.
    /// CupCakesTut is saved only in FinishCupCakeUpgradeTut, so an interrupted chain starts again
    /// from the beginning.
    /// </summary>
    public void StartCupCakeBakeryClickTut()
    {
        if (!MyUtils.GetBool("CupCakesTut")) {
            isCupCakeTutActive = true;
            shopBtn.interactable = false;
            shopPlusBtn.interactable = false;
            rewardedBtn.interactable = false;
            homeBtn.interactable = false;
            cupCakesBtn.interactable = false;
            settingsBtn.interactable = false;
            achievementBtn.interactable = false;

            CupCakeCloseBtn.interactable = false;
            CupCakeUpgradeBtn.interactable = false;
            StarterPackBtn.interactable = false;

            // The scroller is set to 0.1 before it is disabled, so the view stays at that point
            // while the popup is up.
            SelectionScroller.horizontalNormalizedPosition = 0.1f;
            SelectionScroller.enabled = false;
            Debug.Log("bakery Click POP :::: " + bakeryClickPop.name);

            bakeryClickPop.SetActive(true);

            bakeryTransparent.enabled = true;
        }
    }

    public void FinishCupCakeBakeryClickTut()
    {
        Debug.Log("CUP CAKE BAKERY TUT FINISH CALLING");
        bakeryClickPop.SetActive(false);
        Debug.Log("CUP CAKE BAKERY TUT FINISH CALLING 22234" + bakeryClickPop.name);
        StartCoroutine(IE_StartCollectTutDelay());
    }

    IEnumerator IE_StartCollectTutDelay()
    {
        yield return new WaitForSeconds(0.7f);
        // isCupCakeTutActive is true only during the bakery step and is cleared just before the
        // collect popup opens.
        isCupCakeTutActive = false;
        StartCupCakeCollectClickTut();
    }

    public void StartCupCakeCollectClickTut()
    {
        CupCakeCollectPop.SetActive(true);
    }

    public void FinishCupCakeCollectClickTut()
    {
        CupCakeCollectPop.SetActive(false);
        StartCupCakeUpgradeTut();
    }

    public void StartCupCakeUpgradeTut()
    {
        // Only the upgrade button is turned back on here; close, starter pack and the main buttons
        // stay locked until the finish.
        CupCakeUpgradeBtn.interactable = true;
        UpgradeClickPop.SetActive(true);
    }

    public void FinishCupCakeUpgradeTut()
    {
        UpgradeClickPop.SetActive(false);

        shopBtn.interactable = true;
        shopPlusBtn.interactable = true;
        rewardedBtn.interactable = true;
        homeBtn.interactable = true;
        cupCakesBtn.interactable = true;
        settingsBtn.interactable = true;
        achievementBtn.interactable = true;

        CupCakeCloseBtn.interactable = true;
        CupCakeUpgradeBtn.interactable = true;
        StarterPackBtn.interactable = true;

        bakeryTransparent.enabled = false;
        // The rect snaps while the scroller is still disabled, and only then is scrolling turned
        // back on.
        SelectionManager.Instance.SnapScrollRect();
        SelectionScroller.enabled = true;
        MyUtils.SetBool("CupCakesTut", true);
    }

    /// <summary>
    /// TimeToUpgradeTut is checked here and saved only in FinishTimeToUpgradeTut; PlayBtn stays
    /// locked until then.
    /// </summary>
    public void StartTimeToUpgradeTut()
    {
        if (MyUtils.GetBool("TimeToUpgradeTut")) return;
        isTimeToUpgradeTutActive = true;
        PlayBtn.interactable = false;
        StartCoroutine(IE_TimeToUpgradeDelay());
    }
    
    IEnumerator IE_TimeToUpgradeDelay()
    {
        yield return new WaitForSeconds(0.7f);
        UpgradePop.SetActive(true);
        TimeToUpgradeTransparent.enabled = true;
        // Sets the "circleFill" trigger on UpgradeBtnFill's Animator, so that object must carry an
        // Animator.
        UpgradeBtnFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void FinishTimeToUpgradeTut()
    {
        isTimeToUpgradeTutActive = false;
        PlayBtn.interactable = true;
        TimeToUpgradeTransparent.enabled = false;
        UpgradePop.SetActive(false);
        // Written on finish and read by StartTimeToUpgradeTut, so the tutorial shows once.
        MyUtils.SetBool("TimeToUpgradeTut", true);
    }

    public void StartDazzlerBoostTut()
    {
        if (CommonManager.Instance != null)
        {
            // The flag is saved at the start, so the tutorial does not come back even if it is
            // never finished; gameIsFinished stays true until FinishDazzlerBoostTut clears it, and
            // the popup appears after 3 seconds.
            CommonManager.Instance.CreateCustomer(3);
            TopBarController.Instance.UpdateCustomerCount();
            DazzlerBoostEnabled = true;
            MyUtils.SetBool("DazzlerBoostTut", true);
            CommonManager.gameIsFinished = true;
            StartCoroutine(StartDazzlerTutDelay());
        }
    }

    IEnumerator StartDazzlerTutDelay()
    {
        yield return new WaitForSeconds(3f);
        DazzlerBoostTutorialTransparent.enabled = true;
        DazzlerPop.SetActive(true);
    }

    public void FinishDazzlerBoostTut()
    {
        DazzlerBoostEnabled = false;
        DazzlerBoostTutorialTransparent.enabled = false;
        CommonManager.gameIsFinished = false;
        DazzlerPop.SetActive(false);
    }

    //  CUP CAKE BOOST TUT START, SAME AS DAZZLER'S

    public void StartCupCakeUsageTut()
    {
        // There is no CommonManager.Instance check here, so callers must make sure it exists, as
        // Start does. The flag is saved at the start, as in the Dazzler tutorial.
        CommonManager.gameIsFinished = true;
        CupCakeBoostEnabled = true;
        CommonManager.Instance.CreateCustomer(3);
        TopBarController.Instance.UpdateCustomerCount();
        MyUtils.SetBool("CupCakeUsageTut", true);
        Debug.Log("StartCupCakeUsageTutorial");
        StartCoroutine(IE_CupCakeTutDelay());
    }

    IEnumerator IE_CupCakeTutDelay()
    {
        yield return new WaitForSeconds(3);
        CupCakeBoostTutorialTransparent.enabled = true;
        CupCakePop.SetActive(true);
        Debug.Log("IE_CupCakeDelay");
    }

    public void FinishCupCakeUsageTut()
    {
        CupCakeBoostEnabled = false;
        CupCakeBoostTutorialTransparent.enabled = false;
        CommonManager.gameIsFinished = false;
        CupCakePop.SetActive(false);
    }

    public void StartConstraintTut()
    {
        // Shows at once with no delay; ConstraintTut is saved only in FinishConstraintTut.
        CommonManager.gameIsFinished = true;
        ConstraintPop.SetActive(true);
        ConstraintIconFill.SetActive(true);
        ConstraintIconFill.GetComponent<Animator>().SetTrigger("circleFill");
        ConstraintTransparent.enabled = true;
    }

    public void FinishConstraintTut()
    {
        CommonManager.gameIsFinished = false;
        ConstraintPop.SetActive(false);
        ConstraintIconFill.SetActive(false);
        MyUtils.SetBool("ConstraintTut", true);
        ConstraintTransparent.enabled = false;
    }

    public void StartLikeIntroTut()   //  ON LEVEL 7 FOR LIKE INTRO
    {
        CommonManager.gameIsFinished = true;
        CommonManager.Instance.CreateCustomer(3);
        TopBarController.Instance.UpdateCustomerCount();
        // LikesIntroTut is not saved here; it is written only at the end of IE_LikeFinishDelay.
        StartCoroutine(IE_LikeTutDelay());
    }

    IEnumerator IE_LikeTutDelay()
    {
        yield return new WaitForSeconds(3f);
        LikeTransparent.enabled = true;
        LikeIntroPop.SetActive(true);
        LikeFill.SetActive(true);
        LikeFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void FinishLikeIntroTut()
    {
        // Everything stays visible for 3 more seconds. If that wait never completes, the flag is
        // not saved and the tutorial runs again next time.
        StartCoroutine(IE_LikeFinishDelay());
    }

    IEnumerator IE_LikeFinishDelay()
    {
        yield return new WaitForSeconds(3f);
        CommonManager.gameIsFinished = false;
        LikeTransparent.enabled = false;
        LikeFill.SetActive(false);
        LikeIntroPop.SetActive(false);
        MyUtils.SetBool("LikesIntroTut", true);
    }
}
