/*
 * Chooses which level buttons in levelsRoot show an extra-shift marker, the second child (index 1)
 * of each button. It counts levels below CurrentLevel whose SubLevelNo is 3 or more. Each category
 * becomes eligible once that count reaches its CategoryNMaxLevels value. The category limits act
 * as cumulative end indices in levelsRoot, so each category picks from the range after the
 * previous one. A persisted one-time flag per category marks the first pick; the chosen index and
 * a played flag live in CurrencyController, which is reloaded before the scan and saved after each
 * category.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraShiftManager : Singleton<ExtraShiftManager>
{
    public int Category1MaxLevels;
    public int Category2MaxLevels;
    public int Category3MaxLevels;
    public int Category4MaxLevels;
    /// <summary>
    /// Set to zero in Start and only increased by CheckForExtraShiftEnable, so its value carries
    /// over between calls in the same scene.
    /// </summary>
    int count;
    public GameObject levelsRoot;

    void Start()
    {
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs LevelInfoController.levels to hold at least CurrentLevel entries, since each index
    /// below CurrentLevel is read.
    /// </summary>
    public void CheckForExtraShiftEnable()
    {
        Debug.Log("HERE :::: CHECK FOR EXTRA SHIFT");
        CurrencyController.Instance.LoadCurrency();
        for (int i = 0; i < CurrencyController.Instance.CurrentLevel; i++)
        {
            Debug.Log("LevelInfoController.Instance.levels[i].SubLevelNo>>>>" + LevelInfoController.Instance.levels[i].SubLevelNo + ":::::I>>>>" + i);
            // Only levels with a sub-level of 3 or more count toward unlocking categories.
            if (LevelInfoController.Instance.levels[i].SubLevelNo >= 3)
            {
                Debug.Log("COUNT VAL ::::: " + count);
                count++;
                // Once count passes the threshold, this block runs again for every later
                // qualifying level. On those passes it only turns the stored marker back on and
                // saves.
                if (Category1MaxLevels <= count)
                {
                    Debug.Log("Enable Donut Extra Shift");
                    if (!MyUtils.GetBool("isOneTimeCategory1"))
                    {
                        MyUtils.SetBool("isOneTimeCategory1", true);
                        // Random.Range with integers excludes the upper bound: with
                        // Category1MaxLevels 10, r is between 0 and 8.
                        int r = Random.Range(0, Category1MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftDonutIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                    }
                    Debug.Log("CurrencyController.Instance.IsExtraShiftDonutPlayed:::: " + CurrencyController.Instance.IsExtraShiftDonutPlayed);
                    // On the first pass the index chosen just above is activated a second time,
                    // which has no further effect.
                    if (!CurrencyController.Instance.IsExtraShiftDonutPlayed && MyUtils.GetBool("isOneTimeCategory1"))
                    {
                        levelsRoot.transform.GetChild(CurrencyController.Instance.ExtraShiftDonutIndex).transform.GetChild(1).gameObject.SetActive(true);
                    }

                    else if (CurrencyController.Instance.IsExtraShiftDonutPlayed && MyUtils.GetBool("isOneTimeCategory1"))
                    {
                        // After the donut shift has been played, a new level is picked and the
                        // played flag is cleared. Later passes in the same loop then only
                        // reactivate this new pick.
                        int r = Random.Range(0, Category1MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftDonutIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                        CurrencyController.Instance.IsExtraShiftDonutPlayed = false;
                    }

                    CurrencyController.Instance.SaveCurrency();
                }
                if (Category2MaxLevels <= count)
                {
                    // Same flow as the donut category; indices count from child 0 of levelsRoot,
                    // so the pick starts after the previous category's levels.
                    if (!MyUtils.GetBool("isOneTimeCategory2"))
                    {
                        MyUtils.SetBool("isOneTimeCategory2", true);
                        // With Category1MaxLevels 10 and Category2MaxLevels 20, r is between 10
                        // and 18.
                        int r = Random.Range(Category1MaxLevels, Category2MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftBurgerIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                    }
                    if (!CurrencyController.Instance.IsExtraShiftBurgerPlayed && MyUtils.GetBool("isOneTimeCategory2"))
                    {
                        levelsRoot.transform.GetChild(CurrencyController.Instance.ExtraShiftBurgerIndex).transform.GetChild(1).gameObject.SetActive(true);
                    }

                    else if (CurrencyController.Instance.IsExtraShiftBurgerPlayed && MyUtils.GetBool("isOneTimeCategory2"))
                    {
                        int r = Random.Range(Category1MaxLevels, Category2MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftBurgerIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                        CurrencyController.Instance.IsExtraShiftBurgerPlayed = false;
                    }
                    CurrencyController.Instance.SaveCurrency();
                }
                if (Category3MaxLevels <= count)
                {

                    if (!MyUtils.GetBool("isOneTimeCategory3"))
                    {
                        MyUtils.SetBool("isOneTimeCategory3", true);
                        // Same selection for the breakfast category, drawn between
                        // Category2MaxLevels and Category3MaxLevels - 1, exclusive.
                        int r = Random.Range(Category2MaxLevels, Category3MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftBreakfastIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                    }
                    if (!CurrencyController.Instance.IsExtraShiftBreakfastPlayed && MyUtils.GetBool("isOneTimeCategory3"))
                    {
                        levelsRoot.transform.GetChild(CurrencyController.Instance.ExtraShiftBreakfastIndex).transform.GetChild(1).gameObject.SetActive(true);
                    }

                    else if (CurrencyController.Instance.IsExtraShiftBreakfastPlayed && MyUtils.GetBool("isOneTimeCategory3"))
                    {
                        int r = Random.Range(Category2MaxLevels, Category3MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftBreakfastIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                        CurrencyController.Instance.IsExtraShiftBreakfastPlayed = false;
                    }
                    CurrencyController.Instance.SaveCurrency();
                }
                if (Category4MaxLevels <= count)
                {
                    if (!MyUtils.GetBool("isOneTimeCategory4"))
                    {
                        MyUtils.SetBool("isOneTimeCategory4", true);
                        // Same selection for the steak category, drawn between Category3MaxLevels
                        // and Category4MaxLevels - 1, exclusive.
                        int r = Random.Range(Category3MaxLevels, Category4MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftSteakIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                    }
                    if (!CurrencyController.Instance.IsExtraShiftSteakPlayed && MyUtils.GetBool("isOneTimeCategory4"))
                    {
                        levelsRoot.transform.GetChild(CurrencyController.Instance.ExtraShiftSteakIndex).transform.GetChild(1).gameObject.SetActive(true);
                    }

                    else if (CurrencyController.Instance.IsExtraShiftSteakPlayed && MyUtils.GetBool("isOneTimeCategory4"))
                    {
                        int r = Random.Range(Category3MaxLevels, Category4MaxLevels - 1);
                        CurrencyController.Instance.ExtraShiftSteakIndex = r;
                        levelsRoot.transform.GetChild(r).transform.GetChild(1).gameObject.SetActive(true);
                        CurrencyController.Instance.IsExtraShiftSteakPlayed = false;
                    }
                    CurrencyController.Instance.SaveCurrency();
                }
            }
        }
    }

    public void ExtraShiftLevelClicked()
    {

    }


}
