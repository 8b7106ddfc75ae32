/*
 * Runs the level-complete screen once, when its object first becomes active. Start picks the combo
 * value and then chooses one reward branch from four things: whether this is a bonus level, the
 * Christmas category, the sub-level's comment-card flag and the extra-shift flag. Each branch
 * fills that card's coins and combo texts, adds currency through CurrencyController, and starts a
 * coroutine that reveals the matching card panel and later stops the fireworks. After the branch,
 * achievements are updated and currency is saved, and the star images are hidden and passed to an
 * endless twinkle coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteOnEnable : MonoBehaviour
{
    public Text coinsEarnedText1Cards, coinsEarnedText2Cards, coinsEarnedText3Cards;
    public Text comboText1Cards, comboText2Cards, comboText3Cards;
    public GameObject _1Card, _2Cards, _3Cards;
    public Image[] starsImgs;
    public Image targetIcon3Cards;
    public Image targetIcon2Cards;
    public Image targetIcon1Card;
    public Animator chefAnim;
    public GameObject[] popUpStars;
    public ParticleSystem levelCompleteFireWorks;
    public ParticleSystem levelCompleteFireWorks2;
    public ParticleSystem levelCompleteFireWorks3;
    public ParticleSystem levelCompleteFireWorks4;
    public ParticleSystem levelCompleteConfetti;
    // Start is called before the first frame update
    void Start()
    {
        // WaitForSeconds runs on scaled time, so time is reset to normal speed here; if gameplay
        // had left it at 0, the card and star coroutines would never advance.
        Time.timeScale = 1;
        BoostController.ResetSelectionBoosts();
        GamePlayBoostController.ResetInGameBoost();
        levelCompleteConfetti.Play();
        levelCompleteFireWorks.Play();
        levelCompleteFireWorks2.Play();
        levelCompleteFireWorks3.Play();
        levelCompleteFireWorks4.Play();
        chefAnim.SetTrigger("happyEntry");
        // Bonus levels pay a fixed 10 instead of the combo controller's bonus. The combo labels
        // below still test ComboBonus, so on a bonus level with ComboBonus 0 the label is blank
        // while 10 coins are still added.
        int combo;
        if (!BonusLevelController.Instance.isBonusLevel)
        {
            combo = Singleton<_ComboController>.Instance.ComboBonus;
        }
        else
        {
            combo = 10;
        }
        Debug.Log("CURRENT LEVEL ::: " + MyConstants.LEVEL_NO + "CURRENT SUB LEVEL :: " + MyConstants.SUB_LEVEL_NO);

        if (!BonusLevelController.Instance.isBonusLevel)
        {
            if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
            {
                // Every pop-up star must carry a TweenRotation component, or this line throws.
                for (int i = 0; i < popUpStars.Length; i++)
                {
                    popUpStars[i].GetComponent<TweenRotation>().enabled = true;
                }
                // LEVEL_NO is one-based (level 1 reads index 0), while SUB_LEVEL_NO indexes
                // subLevel directly. The flag is cleared right away, so a later completion of the
                // same sub-level, read from this same data, falls through to the other branches
                // instead of the three-card reward.
                if (LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard)
                {
                    LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard = false;
                    Debug.Log("CURRENT COINS COUNT ::: " + Singleton<TopBarController>.Instance.currentCount);
                    coinsEarnedText3Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
                    Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon3Cards, false);
                    if (Singleton<_ComboController>.Instance.ComboBonus == 0)
                    {
                        comboText3Cards.text = string.Empty;
                    }
                    else
                    {
                        comboText3Cards.text = "+" + combo + " COMBO";
                    }
                    CurrencyController.Instance.Spoons += 2;
                    CurrencyController.Instance.Coins += combo;
                    StartCoroutine(IE_3CardsAnim());
                }
                else if (MyConstants.IS_EXTRA_SHIFT)
                {
                    Debug.Log("CURRENT COINS COUNT ::: " + Singleton<TopBarController>.Instance.currentCount);
                    coinsEarnedText1Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
                    Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon1Card, false);
                    if (Singleton<_ComboController>.Instance.ComboBonus == 0)
                    {
                        comboText1Cards.text = string.Empty;
                    }
                    else
                    {
                        comboText1Cards.text = "+" + combo + " COMBO";
                    }
                    CurrencyController.Instance.Coins += combo;
                    StartCoroutine(IE_1CardAnim());
                }
                else
                {
                    Debug.Log("CURRENT COINS COUNT ::: " + Singleton<TopBarController>.Instance.currentCount);
                    coinsEarnedText2Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
                    Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon2Cards, false);
                    if (Singleton<_ComboController>.Instance.ComboBonus == 0)
                    {
                        comboText2Cards.text = string.Empty;
                    }
                    else
                    {
                        comboText2Cards.text = "+" + combo + " COMBO";
                    }
                    CurrencyController.Instance.Spoons += 2;
                    CurrencyController.Instance.Coins += combo;
                    StartCoroutine(IE_2CardsAnim());
                }
            }
            //=============================Event Section==================================================
            else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
            {
                for (int i = 0; i < popUpStars.Length; i++)
                {
                    popUpStars[i].GetComponent<TweenRotation>().enabled = true;
                }

                if (LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard)
                {
                    LevelManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].haveCommentCard = false;
                    Debug.Log("CURRENT COINS COUNT ::: " + Singleton<TopBarController>.Instance.currentCount);
                    coinsEarnedText3Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
                    Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon3Cards, false);
                    if (Singleton<_ComboController>.Instance.ComboBonus == 0)
                    {
                        comboText3Cards.text = string.Empty;
                    }
                    else
                    {
                        comboText3Cards.text = "+" + combo + " COMBO";
                    }
                    CurrencyController.Instance.Spoons ++ ;
                    CurrencyController.Instance.CoinsChristmas += combo;
                    StartCoroutine(IE_3CardsAnim());
                }
                else
                {
                    Debug.Log("CURRENT COINS COUNT ::: " + Singleton<TopBarController>.Instance.currentCount);
                    coinsEarnedText2Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
                    Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon2Cards, false);
                    if (Singleton<_ComboController>.Instance.ComboBonus == 0)
                    {
                        comboText2Cards.text = string.Empty;
                    }
                    else
                    {
                        comboText2Cards.text = "+" + combo + " COMBO";
                    }
                    CurrencyController.Instance.Spoons ++ ;
                    CurrencyController.Instance.CoinsChristmas += combo;
                    StartCoroutine(IE_2CardsAnim());
                }

            }

        }
        else
        {
            // Bonus levels use the one-card panel, report completion through
            // SelectionManager.isLevelFailed and call UpdateAchievements with id 18 and amount 1.
            CurrencyController.Instance.UpdateAchievements(18, 1);
            coinsEarnedText1Cards.text = Singleton<TopBarController>.Instance.currentCount.ToString();
            SelectionManager.isLevelFailed = "completed";
            if (Singleton<_ComboController>.Instance.ComboBonus == 0)
            {
                comboText1Cards.text = string.Empty;
            }
            else
            {
                comboText1Cards.text = "+" + combo + " COMBO";
            }
            CurrencyController.Instance.Coins += combo;
            StartCoroutine(IE_1CardAnim());
        }

        // Runs after every branch, passing the same combo value that was credited above.
        CurrencyController.Instance.UpdateAchievements(7, combo);


        // Comes after all the currency changes above, so the save includes the spoons and coins
        // just awarded.
        CurrencyController.Instance.SaveCurrency();

        // Alpha 0 with duration 0 hides each star instantly, so StarsAnim fades them in from
        // invisible.
        for (int i = 0; i < starsImgs.Length; i++)
        {
            starsImgs[i].CrossFadeAlpha(0f, 0, true);
        }
        StarsAnim();
    }
    /// <summary>
    /// The three card coroutines differ only in which panel they activate. The panel appears 1 s
    /// after Start and the four firework systems stop 4 s later, 5 s in total, while the confetti
    /// is left playing.
    /// </summary>
    IEnumerator IE_3CardsAnim()
    {
        yield return new WaitForSeconds(1);
        _3Cards.SetActive(true);
        yield return new WaitForSeconds(4);
        levelCompleteFireWorks.Stop();
        levelCompleteFireWorks2.Stop();
        levelCompleteFireWorks3.Stop();
        levelCompleteFireWorks4.Stop();
    }

    IEnumerator IE_2CardsAnim()
    {
        yield return new WaitForSeconds(1);

        _2Cards.SetActive(true);
        yield return new WaitForSeconds(4);
        levelCompleteFireWorks.Stop();
        levelCompleteFireWorks2.Stop();
        levelCompleteFireWorks3.Stop();
        levelCompleteFireWorks4.Stop();
    }
    IEnumerator IE_1CardAnim()
    {
        yield return new WaitForSeconds(1);
        _1Card.SetActive(true);
        yield return new WaitForSeconds(4);
        levelCompleteFireWorks.Stop();
        levelCompleteFireWorks2.Stop();
        levelCompleteFireWorks3.Stop();
        levelCompleteFireWorks4.Stop();
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void StarsAnim()
    {
        StartCoroutine(IE_StarsAnim());
    }
    /// <summary>
    /// Fades all stars to full alpha over 0.5 s, then loops forever, picking one star to dip out
    /// and back in, 0.6 s per cycle. The loop ends only when the coroutine is stopped, for example
    /// when this object is deactivated or destroyed.
    /// </summary>
    IEnumerator IE_StarsAnim()
    {
        for (int i = 0; i < starsImgs.Length; i++)
        {
            starsImgs[i].CrossFadeAlpha(1f, 0.5f, true);
        }
        while (true)
        {
            // Random.Range with ints excludes the maximum, giving indices 0 to 6, so starsImgs
            // needs at least 7 entries.
            int random = Random.Range(0, 7);
            starsImgs[random].CrossFadeAlpha(0, 0.2f, true);
            yield return new WaitForSeconds(0.3f);
            starsImgs[random].CrossFadeAlpha(1, 0.2f, true);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
