/*
 * Runs the step-by-step tutorials that open certain levels. PlayIntroductionTutorial chooses at
 * most one tutorial from the current level, sub-level and category. Starting a tutorial writes a
 * saved flag, raises a static flag that other code can read, and disables the colliders the player
 * should not use yet. It then shows an intro panel, either at once or after a coroutine has
 * created customers. Each later step is a public ChangeTo... method that hides the panel it is
 * handed, shows the next panel, fires "circleFill" on the next highlight's Animator, writes the
 * step name into currentTutorial and turns back on the collider that step needs. A finish method
 * for each chain turns off the overlay Image, clears the flags and enables the colliders the start
 * had locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ConsoliDLL;
using TMPro;
using UnityEngine.Events;

public class GamePlayTutorialController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, and the way other scripts reach the step methods without
    /// holding a reference.
    /// </summary>
    public static GamePlayTutorialController Instance;
    /// <summary>
    /// Name of the step now showing, such as "donut" or "servingSteak". Only the finish methods
    /// write "empty" back. Because the field is public and holds plain strings, any code that
    /// compares against these names must change with them.
    /// </summary>
    public string currentTutorial = "empty";
    /// <summary>
    /// Static, so they can be read without the instance. Each start branch raises its own flag and
    /// the matching finish clears it. isSteakGPTutorialActive is also raised by every branch from
    /// level 71 on (71, 73, 81, 87, 90), so it marks any of those five chains as running. Levels 32
    /// and 34 share isBreakfastTutorialActive.
    /// </summary>
    public static bool isTutorialActive, isComboTutorialActive, isTrashTutorialActive, isBurgerTutorialActive, isTrashTapActive, isBreakfastTutorialActive,
        isSteakGPTutorialActive, isCheeseCakeTutorialActive, isCoffeeTutorialActive, isParsleyBisqueTutorialActive,
         isSOFTutorialActive, isOnionTutorialActive, isFriesTutorialActive, isFishTutorialActive, isGreenTutorialActive;
    /// <summary>
    /// isSteakTutorialActive is raised by ChangeToSteakBinTutorial and handed over when the bisque
    /// or cheesecake step starts. isBisqueTutorialActive stays up until
    /// ChangeToFinishSteakTutorial.
    /// </summary>
    public static bool isSteakTutorialActive, isBisqueTutorialActive;

    /// <summary>
    /// Panels, one per step. The object two levels above each intro panel carries an Image that the
    /// start branch switches on and the chain's finish method switches off.
    /// </summary>
    public GameObject introductionTutorial, cookingBinTutorial, putInTrayTutorial, addToppingTutorial, serveOrderTutorial,
        serveOrderAgainTutorial, trashTapTutorial, comboIntroTutorial, comboServeFirstTutorial, comboServeSecondTutorial, comboServeThirdTutorial, trashTutorial,
        burnTutorial, burgerIntroTutorial, burgerBinTutorial, pattyBinTutorial, breakfastIntroTutorial, panCakeBinTutorial, eggBinTutorial, steakIntroTutorial, syrupBinTutorial
        , eggToastIntroTutorial, eggBinToastTutorial, steakBinTutorial, bisqueBinTutorial, cheeseCakeIntroTutorial, parsleyBisqueIntroTutorial, SOFIntroTutorial, fishIntroTutorial, greenFishIntroTutorial;

    /// <summary>
    /// Colliders of the tappable bins and machines. A disabled Collider2D takes no 2D physics hits,
    /// which is how each step confines the player to what it highlights.
    /// </summary>
    public Collider2D donutBin, burgerBunBin, pattyBin, panCakeSyrupBin, eggsBin,
        PanCakeBin, steakBin, CoffeeHolderColl, onionBin, friesBin, fishBin, cucumberBin, juiceHolderColls, toastBinColl;

    /// <summary>
    /// Locking and unlocking loop over each array in full. Only ChangeToAddToastTut skips entries
    /// whose object is inactive in the hierarchy.
    /// </summary>
    public Collider2D[] toastMachineColls, bisquePotColls, cheeseCakeOvenColls;

    /// <summary>
    /// Highlight objects. Each one's Animator takes the "circleFill" trigger when its step opens.
    /// Usually the next step, or the finish, hides the previous highlight with SetActive(false).
    /// </summary>
    public GameObject burgerBinFill, pattyBinFill, putInTrayBurgerFill, serveOrderBurgerFill, panCakeBinFill, putInTrayPanCakeFill, serveOrderPanCakeFill, eggBinFill,
        putInTrayEggFill, serveOrderEggFill, serveOrderJuiceFill, syrupBinFill, toastMachineFill, toastBinFill, steakBinFill, bisqueBinFill, putInTraySteakFill, serveOrderSteakFill
     , serveOrderBisqueFill, cheeseCakeBinFill, serveOrderCheeseCakeFill, serveCoffeeFill, parsleyBinFill, onionBinFill, friesBinFill, fishBinFill, greenBinFill, putInTrayFishFill, serveOrderFishFill;

    /// <summary>
    /// Made non-interactable by the first burger step, so the intro button can start that step only
    /// once.
    /// </summary>
    public Button burgerIntroTutorialBtn;

    /// <summary>
    /// One-shot latches for the later burger steps. Each is set when its step runs, and nothing
    /// here clears it, so each of those steps runs at most once per instance.
    /// </summary>
    private bool changeToPattyBin, changeToPutInTray, changeToServeOrderBurger, changeToTutorialFinish,
        changeToServeOrderBreakfast;
    /// <summary>
    /// Per-instance markers for the two halves of the level-32 breakfast chain. The pancake step
    /// sets the first, the egg step swaps to the second, and the juice step clears the second.
    /// </summary>
    public bool isPanCakeTutorialActive, isEggTutorialActive;

    //Introduction Tutorials
    public GameObject cookingBinFill, putInTrayFill, addToppingFill, serveOrderFill, serveOrderAgainFill, serveFirstOrderFill,
        serveSecondOrderFill, serveThirdOrderFill, trashFill, burnFill;
    /// <summary>
    /// Cooking slots scanned by the burn helpers. A slot counts only if it has a child, and only
    /// child 0 is examined.
    /// </summary>
    public GameObject[] cookingHolder;
    /// <summary>
    /// Progress value raised from 0 to just past 1 by IE_FillAmountAnim, then reset to 0.
    /// </summary>
    private float fillAmountImg;


    private void Awake()
    {
        // Here we save our singleton instance
        if (Instance == null)
        {
            Instance = this;
        }
        // If another instance already exists, we destroy this one
        else if (Instance != this)
        {
            // DestroyImmediate removes the duplicate at once rather than at the end of the frame.
            DestroyImmediate(gameObject);
        }

        // The tutorial is chosen here in Awake. MyConstants.LEVEL_NO, SUB_LEVEL_NO and CATEGORY
        // must therefore already describe the level being entered before this object wakes.
        PlayIntroductionTutorial();
    }

    void Start()
    {        
    }

    public void PlayIntroductionTutorial()
    {
        // The static flags outlive a level left partway through a tutorial, so they start cleared.
        isTutorialActive = isComboTutorialActive = isTrashTapActive = isBreakfastTutorialActive = false;
        isSteakGPTutorialActive = isSteakTutorialActive = isBisqueTutorialActive = isCheeseCakeTutorialActive = isCoffeeTutorialActive = isParsleyBisqueTutorialActive
            = isSOFTutorialActive = isOnionTutorialActive = isFriesTutorialActive = isFishTutorialActive = isGreenTutorialActive = false;
        // The croissant kitchen numbers its levels 1 to 10 under the donut category and runs its own
        // tutorials (GamePlayTutorialControllerParis), so New York's are not started there.
        if (FindObjectOfType<GamePlayTutorialControllerParis>() != null) return;
        // Every level number checked is different and every branch also needs sub-level 0. So at
        // most one tutorial starts: level 11 sub-level 0 in a non-Christmas category starts the
        // burger chain, while level 11 sub-level 1 starts nothing. Only levels 1, 2, 3 and 11
        // exclude the Christmas category.
        if (MyConstants.LEVEL_NO == 1 && MyConstants.SUB_LEVEL_NO == 0 && MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
        {
            // The saved flag is written when the tutorial starts, not when it finishes. Once it
            // reads true, the tutorial is not offered again, even if it was left part-way.
            if (!MyUtils.GetBool("isTutorialActive"))
            {
                // The donut bin stays locked until ChangeToCookingTutorial enables it through
                // IE_EnableBoxCollider.
                donutBin.enabled = false;
                isTutorialActive = true;
                MyUtils.SetBool("isTutorialActive", true);
                introductionTutorial.SetActive(true);
                // Turns on the overlay Image two levels up. ChangeToTutorialFinish turns the same
                // Image off.
                introductionTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }
        else if (MyConstants.LEVEL_NO == 2 && MyConstants.SUB_LEVEL_NO == 0 && MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
        {
            if (!MyUtils.GetBool("isComboTutorialActive"))
            {
                isComboTutorialActive = true;
                MyUtils.SetBool("isComboTutorialActive", true);
                comboIntroTutorial.SetActive(true);
                // ChangeToComboTutorialFinish turns this overlay off again.
                comboIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
                
            }
        }
        else if (MyConstants.LEVEL_NO == 3 && MyConstants.SUB_LEVEL_NO == 0 && MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
        {
            if (!MyUtils.GetBool("isTrashTapActive"))
            {
                // Locks the donut bin while the trash-tap panel shows, as level 1 does for its
                // intro.
                donutBin.enabled = false;
                isTrashTapActive = true;
                MyUtils.SetBool("isTrashTapActive", true);
                trashTapTutorial.SetActive(true);
                trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }
        
        if (MyConstants.LEVEL_NO == 11 && MyConstants.SUB_LEVEL_NO == 0 && MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
        {
            if (!MyUtils.GetBool("isBurgerTutorialActive"))
            {
                // Both burger colliders are locked. ChangeToBurgerBinTutorial frees the bun bin
                // and ChangeToPattyBinTutorial frees the patty bin, so they become usable in that
                // order.
                burgerBunBin.enabled = false;
                pattyBin.enabled = false;
                isBurgerTutorialActive = true;
                MyUtils.SetBool("isBurgerTutorialActive", true);
                burgerIntroTutorial.SetActive(true);
                burgerIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }

        if (MyConstants.LEVEL_NO == 32 && MyConstants.SUB_LEVEL_NO == 0)
        {
            if (!MyUtils.GetBool("isBreakfastTutorialActive"))
            {
                // The pancake bin is left as it is. Juice stays locked until
                // ChangeToServeJuiceTutorial, and syrup until ChangeToAddSyrupTutorial.
                juiceHolderColls.enabled = false;
                panCakeSyrupBin.enabled = false;
                eggsBin.enabled = false;
                isBreakfastTutorialActive = true;
                MyUtils.SetBool("isBreakfastTutorialActive", true);
                breakfastIntroTutorial.SetActive(true);
                breakfastIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }

        if (MyConstants.LEVEL_NO == 34 && MyConstants.SUB_LEVEL_NO == 0)
        {
            // Level 34 has its own saved key but reuses isBreakfastTutorialActive. Code reading
            // that flag cannot tell this chain from level 32's.
            if (!MyUtils.GetBool("isEggToastTutorialActive"))
            {
                panCakeSyrupBin.enabled = false;
                eggsBin.enabled = false;
                PanCakeBin.enabled = false;

                // Locks every toast machine. ChangeToAddToastTut later enables only the active
                // ones, and ChangeToFinishToastTutorial enables them all.
                for (int i = 0; i < toastMachineColls.Length; i++)
                {
                    toastMachineColls[i].enabled = false;
                }

                isBreakfastTutorialActive = true;
                MyUtils.SetBool("isEggToastTutorialActive", true);
                // The panel is shown by the coroutine, after customers exist, not here.
                StartCoroutine(IE_EggToastTutorialDelay());
            }
        }

        if (MyConstants.LEVEL_NO == 71 && MyConstants.SUB_LEVEL_NO == 0)
        {
            if (!MyUtils.GetBool("isSteakTutorialActive"))
            {
                // Locks the steak bin, every bisque pot and every cheesecake oven. The steps
                // re-enable one group at a time, and ChangeToFinishSteakTutorial or
                // ChangeToFinishCheeseCakeTutorial re-enables all of them.
                steakBin.enabled = false;

                for (int i = 0; i < bisquePotColls.Length; i++)
                {
                    bisquePotColls[i].enabled = false;
                }

                for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
                {
                    cheeseCakeOvenColls[i].enabled = false;
                }

                // Raises only the shared flag. isSteakTutorialActive waits for
                // ChangeToSteakBinTutorial.
                isSteakGPTutorialActive = true;
                MyUtils.SetBool("isSteakTutorialActive", true);
                steakIntroTutorial.SetActive(true);
                steakIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }

        if (MyConstants.LEVEL_NO == 73 && MyConstants.SUB_LEVEL_NO == 0)
        {
            if (!MyUtils.GetBool("isParsleyBisqueTutorialActive"))
            {
                // Locks only coffee and the steak bin. The parsley-bisque steps never turn a
                // collider on, so the pots and ovens are left enabled here.
                CoffeeHolderColl.enabled = false;
                steakBin.enabled = false;
                isSteakGPTutorialActive = true;
                isParsleyBisqueTutorialActive = true;

                MyUtils.SetBool("isParsleyBisqueTutorialActive", true);

                // The intro panel appears from IE_ParsleyBisqueTutorialDelay, about 4 s later.
                StartCoroutine(IE_ParsleyBisqueTutorialDelay());
            }
        }

        if (MyConstants.LEVEL_NO == 81 && MyConstants.SUB_LEVEL_NO == 0)
        {
            if (!MyUtils.GetBool("isSOFTutorialActive"))
            {
                // Locks coffee, pots, ovens, onions and fries but leaves the steak bin enabled.
                // ChangeToSOFBinTutorial only animates the steak highlight and never enables that
                // bin itself.
                CoffeeHolderColl.enabled = false;
                for (int i = 0; i < bisquePotColls.Length; i++)
                {
                    bisquePotColls[i].enabled = false;
                }
                for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
                {
                    cheeseCakeOvenColls[i].enabled = false;
                }
                onionBin.enabled = false;
                friesBin.enabled = false;
                isSteakGPTutorialActive = true;
                isSOFTutorialActive = true;
                MyUtils.SetBool("isSOFTutorialActive", true);

                // Creates two customers, against three in the other delayed chains.
                StartCoroutine(IE_SOFTutorialDelay());
            }         
        }

        if (MyConstants.LEVEL_NO == 87 && MyConstants.SUB_LEVEL_NO == 0)
        {            
            if (!MyUtils.GetBool("isFishTutorialActive"))
            {
                // Locks coffee, pots, ovens and onions. The fish bin stays enabled until
                // ChangeToPutInTrayFish locks it.
                CoffeeHolderColl.enabled = false;
                for (int i = 0; i < bisquePotColls.Length; i++)
                {
                    bisquePotColls[i].enabled = false;
                }
                for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
                {
                    cheeseCakeOvenColls[i].enabled = false;
                }
                onionBin.enabled = false;
                isSteakGPTutorialActive = true;
                isFishTutorialActive = true;
                MyUtils.SetBool("isFishTutorialActive", true);
                // Levels 71 and 87 are the only branches from 71 on that show their panel at once
                // instead of through a coroutine.
                fishIntroTutorial.SetActive(true);
                fishIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
            }
        }

        if (MyConstants.LEVEL_NO == 90 && MyConstants.SUB_LEVEL_NO == 0)
        {
            if (!MyUtils.GetBool("isGreenFishTutorialActive"))
            {
                // Locks the same set as level 87. The panel follows from
                // IE_GreenFishTutorialDelay.
                CoffeeHolderColl.enabled = false;
                for (int i = 0; i < bisquePotColls.Length; i++)
                {
                    bisquePotColls[i].enabled = false;
                }
                for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
                {
                    cheeseCakeOvenColls[i].enabled = false;
                }
                onionBin.enabled = false;
                isSteakGPTutorialActive = true;
                isGreenTutorialActive = true;
                MyUtils.SetBool("isGreenFishTutorialActive", true);
                StartCoroutine(IE_GreenFishTutorialDelay());
            }
        }
    }

    /// <summary>
    /// Waits 0.5 s, creates three customers, refreshes the top-bar count and waits 4 s more. The
    /// intro therefore appears about 4.5 s after the level wakes. WaitForSeconds uses scaled time,
    /// so a time scale of 0 holds the panel back.
    /// </summary>
    IEnumerator IE_EggToastTutorialDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<CommonManager>.Instance.CreateCustomer(3);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(4f);
        eggToastIntroTutorial.SetActive(true);
        eggToastIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// First burger step, and the only one without a latch. Turning off the intro button stops that
    /// button from running it again.
    /// </summary>
    public void ChangeToBurgerBinTutorial(GameObject previousTutorial)
    {
        burgerBunBin.enabled = true;
        burgerIntroTutorialBtn.interactable = false;
        currentTutorial = "burger";
        previousTutorial.SetActive(false);
        burgerBinTutorial.SetActive(true);
        burgerBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// The changeToPattyBin latch makes any repeat call do nothing. It also hides the bun highlight
    /// left running by the previous step.
    /// </summary>
    public void ChangeToPattyBinTutorial(GameObject previousTutorial)
    {
        if (!changeToPattyBin)
        {
            pattyBin.enabled = true;
            burgerBinFill.SetActive(false);
            changeToPattyBin = true;
            currentTutorial = "patty";
            previousTutorial.SetActive(false);
            pattyBinTutorial.SetActive(true);
            pattyBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        }
    }

    /// <summary>
    /// Latched like the patty step. It clears the patty highlight before opening the tray step.
    /// </summary>
    public void ChangeToPutInTrayBurger(GameObject previousTutorial)
    {
        if (!changeToPutInTray)
        {
            pattyBinFill.SetActive(false);
            changeToPutInTray = true;
            currentTutorial = "cookedPatty";
            previousTutorial.SetActive(false);
            putInTrayTutorial.SetActive(true);
            putInTrayBurgerFill.GetComponent<Animator>().SetTrigger("circleFill");
        }        
    }

    /// <summary>
    /// Latched serve step. It reuses serveOrderTutorial, the same panel used by the donut and
    /// breakfast chains.
    /// </summary>
    public void ChangeToServeOrderBurger(GameObject previousTutorial)
    {
        if (!changeToServeOrderBurger)
        {
            putInTrayBurgerFill.SetActive(false);
            changeToServeOrderBurger = true;
            currentTutorial = "servingBurger";
            previousTutorial.SetActive(false);
            serveOrderTutorial.SetActive(true);
            serveOrderBurgerFill.GetComponent<Animator>().SetTrigger("circleFill");
        }        
    }

    /// <summary>
    /// The first and last Debug.Log run on every call. The middle one, and the body, run only on
    /// the first call. The bun and patty bins were already enabled by their steps, so nothing needs
    /// unlocking.
    /// </summary>
    public void ChangeToTutorialFinishBurger(GameObject previousTutorial)
    {
        Debug.Log("BurgerTutorialFinish :::: ");
        if (!changeToTutorialFinish)
        {
            serveOrderBurgerFill.SetActive(false);
            Debug.Log("BurgerTutorialFinish :::: 123");
            changeToTutorialFinish = true;
            currentTutorial = "empty";
            previousTutorial.SetActive(false);
            burgerIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            isBurgerTutorialActive = false;
        }
        Debug.Log("BurgerTutorialFinish :::: 456");
    }

    //Breakfast Category
    public void ChangeToPanCakeBinTutorial(GameObject previousTutorial)
    {
        // Opens the breakfast chain. It marks the pancake half as running and enables the pancake
        // bin.
        isPanCakeTutorialActive = true;
        PanCakeBin.enabled = true;
        currentTutorial = "pancake";
        previousTutorial.SetActive(false);
        panCakeBinTutorial.SetActive(true);
        panCakeBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// No collider changes; only the highlight moves from the pancake bin to the tray.
    /// </summary>
    public void ChangeToPutInTrayBreakfast(GameObject previousTutorial)
    {
        panCakeBinFill.SetActive(false);
        previousTutorial.SetActive(false);
        currentTutorial = "cookedPanCake";
        putInTrayTutorial.SetActive(true);
        putInTrayPanCakeFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToAddSyrupTutorial(GameObject previousTutorial)
    {
        // Enables the syrup bin locked at level 32's start and clears the tray highlight.
        panCakeSyrupBin.enabled = true;
        previousTutorial.SetActive(false);
        currentTutorial = "syrup";
        putInTrayPanCakeFill.SetActive(false);
        syrupBinTutorial.SetActive(true);
        syrupBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Hides the syrup highlight and opens the shared serve panel with the pancake highlight.
    /// </summary>
    public void ChangeToServeOrderBreakfast(GameObject previousTutorial)
    {
        syrupBinFill.SetActive(false);
        changeToServeOrderBreakfast = true;
        currentTutorial = "servingPanCake";
        previousTutorial.SetActive(false);
        serveOrderTutorial.SetActive(true);
        serveOrderPanCakeFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Serve step of the toast chain. It writes "servingEgg", as ChangeToServeEggTutorial does, so
    /// currentTutorial alone does not tell the two chains apart.
    /// </summary>
    public void ChangeToServeOrderToast(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);
        toastBinFill.SetActive(false);
        currentTutorial = "servingEgg";
        serveOrderTutorial.SetActive(true);      
        serveOrderEggFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    //Egg of Panner
    public void ChangeToEggBinTutorial(GameObject previousTutorial)
    {
        // Switches the breakfast chain to its egg half. The pancake bin is locked again and the
        // egg bin enabled, so only eggs can be taken.
        isPanCakeTutorialActive = false;
        isEggTutorialActive = true;
        eggBinTutorial.SetActive(true);
        eggBinFill.GetComponent<Animator>().SetTrigger("circleFill");      
        Debug.Log("BurgerTutorialFinish :::: 123");
        currentTutorial = "egg";
        previousTutorial.SetActive(false);
        eggsBin.enabled = true;
        PanCakeBin.enabled = false;
        
    }

    /// <summary>
    /// Opens the tray step for the egg. No collider changes.
    /// </summary>
    public void ChangeToPutInTrayEgg(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);
        putInTrayTutorial.SetActive(true);
        currentTutorial = "cookedEgg";
        putInTrayEggFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Locks the egg bin again once the chain moves to serving, so no more eggs can be taken during
    /// this step.
    /// </summary>
    public void ChangeToServeEggTutorial(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);        
        currentTutorial = "servingEgg";
        putInTrayEggFill.SetActive(false);
        serveOrderEggFill.GetComponent<Animator>().SetTrigger("circleFill");
        serveOrderTutorial.SetActive(true);
        eggsBin.enabled = false;
    }

    /// <summary>
    /// Ends the egg half and enables the juice holder. No new panel opens; only the juice highlight
    /// is animated.
    /// </summary>
    public void ChangeToServeJuiceTutorial(GameObject previousTutorial)
    {
        isEggTutorialActive = false;
        juiceHolderColls.enabled = true;
        previousTutorial.SetActive(false);
        serveOrderEggFill.SetActive(false);
        currentTutorial = "servingJuice";
        serveOrderJuiceFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Enables pancake, syrup and egg colliders. The juice holder was already enabled by the juice
    /// step.
    /// </summary>
    public void ChangeToFinishBreakfastTutorial(GameObject previousTutorial)
    {        
        serveOrderJuiceFill.SetActive(false);
        previousTutorial.SetActive(false);
        currentTutorial = "empty";
        breakfastIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        
        isBreakfastTutorialActive = false;
        panCakeSyrupBin.enabled = true;
        PanCakeBin.enabled = true;
        eggsBin.enabled = true;
    }

    /// <summary>
    /// Finish for the level-34 chain. It enables everything that start locked, plus the juice
    /// holder, and sets every toast machine enabled whether or not its object is active.
    /// </summary>
    public void ChangeToFinishToastTutorial(GameObject previousTutorial)
    {
        serveOrderEggFill.SetActive(false);
        previousTutorial.SetActive(false);
        currentTutorial = "empty";
        eggToastIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;

        isBreakfastTutorialActive = false;
        panCakeSyrupBin.enabled = true;
        PanCakeBin.enabled = true;
        eggsBin.enabled = true;
        juiceHolderColls.enabled = true;

        for (int i = 0; i < toastMachineColls.Length; i++)
        {
            toastMachineColls[i].enabled = true;
        }
    }

    /// <summary>
    /// First toast-chain step. It enables the egg bin; unlike ChangeToEggBinTutorial, it leaves the
    /// pancake bin locked from level 34's start.
    /// </summary>
    public void ChangeToEggBinToastTut(GameObject previousTutorial)
    {        
        eggBinToastTutorial.SetActive(true);
        eggBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        Debug.Log("BurgerTutorialFinish :::: 123");
        currentTutorial = "egg";
        previousTutorial.SetActive(false);
        eggsBin.enabled = true;
    }

    /// <summary>
    /// Locks the egg bin and enables only the toast machines active in the hierarchy. A machine
    /// whose object is inactive now keeps its collider off until ChangeToFinishToastTutorial.
    /// </summary>
    public void ChangeToAddToastTut(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);
        putInTrayEggFill.SetActive(false);
        toastMachineFill.GetComponent<Animator>().SetTrigger("circleFill");
        currentTutorial = "toastMachine";
        eggsBin.enabled = false;

        for (int i = 0; i < toastMachineColls.Length; i++)
        {
            if (toastMachineColls[i].gameObject.activeInHierarchy)
            {
                toastMachineColls[i].enabled = true;
            }
        }        
    }

    /// <summary>
    /// Enables the toast bin and animates its highlight. ChangeToServeOrderToast hides that
    /// highlight.
    /// </summary>
    public void ChangeToToastBinTutorial(GameObject previousTutorial)
    {        
        previousTutorial.SetActive(false);
        currentTutorial = "toast";
        toastBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        toastBinColl.enabled = true;
    }

    //Regular Tutorials
    public void ChangeToCookingTutorial(GameObject previousTutorial)
    {
        // The panel and highlight show at once, while the donut bin is enabled 0.3 s later by the
        // coroutine.
        currentTutorial = "donut";
        previousTutorial.SetActive(false);

        StartCoroutine(IE_EnableBoxCollider());        
        cookingBinTutorial.SetActive(true);
        cookingBinFill.GetComponent<Animator>().SetTrigger("circleFill");        
    }

    /// <summary>
    /// Turns the donut bin on after 0.3 s of scaled time.
    /// </summary>
    IEnumerator IE_EnableBoxCollider()
    {
        yield return new WaitForSeconds(0.3f);
        donutBin.enabled = true;
    }

    /// <summary>
    /// Level-1 tray step. It hides the bin highlight and opens the tray panel.
    /// </summary>
    public void ChangeToPutInTray(GameObject previousTutorial)
    {
        cookingBinFill.SetActive(false);
        currentTutorial = "cookedDonut";
        previousTutorial.SetActive(false);
        putInTrayTutorial.SetActive(true);
        putInTrayFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Level-1 topping step. It hides the tray highlight and opens the topping panel.
    /// </summary>
    public void ChangeToAddTopping(GameObject previousTutorial)
    {
        putInTrayFill.SetActive(false);
        currentTutorial = "chocolate";
        previousTutorial.SetActive(false);
        addToppingTutorial.SetActive(true);
        addToppingFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Level-1 serve step on the shared serve panel.
    /// </summary>
    public void ChangeToServeOrder(GameObject previousTutorial)
    {
        addToppingFill.SetActive(false);
        currentTutorial = "servingDonut";
        previousTutorial.SetActive(false);
        serveOrderTutorial.SetActive(true);
        serveOrderFill.GetComponent<Animator>().SetTrigger("circleFill");
        
    }

    /// <summary>
    /// Second serve step of level 1. The step name it writes is "juice".
    /// </summary>
    public void ChangeToServeAgain(GameObject previousTutorial)
    {
        serveOrderFill.SetActive(false);
        currentTutorial = "juice";
        previousTutorial.SetActive(false);
        serveOrderAgainTutorial.SetActive(true);
        serveOrderAgainFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Ends the level-1 chain. The donut bin is already enabled, so only the overlay and flag
    /// change.
    /// </summary>
    public void ChangeToTutorialFinish(GameObject previousTutorial)
    {
        serveOrderAgainFill.SetActive(false);
        currentTutorial = "empty";
        previousTutorial.SetActive(false);
        introductionTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        isTutorialActive = false;
    }

    //Combo Tutorial 
    public void ChangeToServeFirstOrder(GameObject previousTutorial)
    {
        // Hands off to a coroutine so the next panel can wait after the customers are created.
        StartCoroutine(IE_ServeFirstOrderDelay(previousTutorial));
    }

    IEnumerator IE_ServeFirstOrderDelay(GameObject previousTutorial)
    {
        // The step name, customers and hidden old panel are all set before the 2 s wait. The first
        // serve panel appears only after that wait.
        currentTutorial = "ServeFirstOrder";
        Singleton<CommonManager>.Instance.CreateCustomer(3);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        previousTutorial.SetActive(false);
        yield return new WaitForSeconds(2f);
        comboServeFirstTutorial.SetActive(true);
        serveFirstOrderFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToServeSecondOrder(GameObject previousTutorial)
    {
        // Hides the previous panel before opening the next, as in the other steps.
        previousTutorial.SetActive(false);
        serveFirstOrderFill.SetActive(false);
        currentTutorial = "ServeSecondOrder";
        comboServeSecondTutorial.SetActive(true);
        serveSecondOrderFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToServeThirdOrder(GameObject previousTutorial)
    {
        // Third serve step of the combo chain.
        serveSecondOrderFill.SetActive(false);
        currentTutorial = "ServeThirdOrder";
        previousTutorial.SetActive(false);
        comboServeThirdTutorial.SetActive(true);
        serveThirdOrderFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Ends the combo chain and turns off the level-2 overlay.
    /// </summary>
    public void ChangeToComboTutorialFinish(GameObject previousTutorial)
    {
        serveThirdOrderFill.SetActive(false);
        currentTutorial = "empty";
        Debug.Log("Finishing Combo Tutorial");
        previousTutorial.SetActive(false);
        comboIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        isComboTutorialActive = false;
    }

    /// <summary>
    /// Stands apart from the chains: it shows its own overlay and panel without touching
    /// currentTutorial or any flag. FinishTrashTutorial undoes these changes and also hides the
    /// highlight.
    /// </summary>
    public void TrashTutorial()
    {
        Debug.Log("Here ::: Trash Tutorial");
        trashTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
        trashTutorial.SetActive(true);
        trashFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void FinishTrashTutorial()
    {
        trashFill.SetActive(false);
        Debug.Log("Here ::: Finish Trash Tutorial");
        trashTutorial.SetActive(false);
        trashTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
    }

    public void BurnTutorial()
    {
        // Moves burnFill onto a slot whose first child's CookingController reports "burned". The
        // loop does not stop at a match, so with slots 0 and 2 burned, the highlight ends on slot
        // 2. With none burned it stays where it was, and the panel still shows. Each examined
        // child must carry a CookingController.
        for(int i = 0; i < cookingHolder.Length; i++)
        {
            Debug.Log("Here ::: In Burn Tutorial");
            if (cookingHolder[i].transform.childCount != 0 && cookingHolder[i].transform.GetChild(0).GetComponent<CookingController>().Status == "burned")
            {
                burnFill.transform.position = cookingHolder[i].transform.position;
            }
        }
        
        burnTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
        burnTutorial.SetActive(true);
        burnFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void BurnTutorialBreakfast()
    {
        // Same scan, with the controller type chosen by category: BreakfastCookingController for
        // breakfast, SteakCookingController for steak. In any other category no slot is examined,
        // and burnFill keeps its old position.
        for (int i = 0; i < cookingHolder.Length; i++)
        {
            Debug.Log("Here ::: In Burn Tutorial");
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
            {
                if (cookingHolder[i].transform.childCount != 0 && cookingHolder[i].transform.GetChild(0).GetComponent<BreakfastCookingController>().Status == "burned")
                {
                    burnFill.transform.position = cookingHolder[i].transform.position;
                }
            }
            else if (MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
            {
                if (cookingHolder[i].transform.childCount != 0 && cookingHolder[i].transform.GetChild(0).GetComponent<SteakCookingController>().Status == "burned")
                {
                    burnFill.transform.position = cookingHolder[i].transform.position;
                }
            }
            
            
        }

        burnTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
        burnTutorial.SetActive(true);
        burnFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Closes the burn panel opened by either burn helper.
    /// </summary>
    public void FinishBurnTutorial()
    {
        burnFill.SetActive(false);
        burnTutorial.SetActive(false);
        burnTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Adds 0.07 every 0.03 s until the value reaches 1. From 0 that takes 15 passes (14 × 0.07 =
    /// 0.98, 15 × 0.07 = 1.05), about 0.45 s of scaled time, after which the value drops to 0. Two
    /// runs at once would both add to the same field.
    /// </summary>
    IEnumerator IE_FillAmountAnim()
    {
        Debug.Log("fillAmountImg" + fillAmountImg);
        while (fillAmountImg < 1)
        {
            fillAmountImg += 0.07f;
            yield return new WaitForSeconds(0.03f);
        }

        if (fillAmountImg >= 1)
        {
            fillAmountImg = 0;
        }
    }

    //Steak Category
    public void ChangeToSteakBinTutorial(GameObject previousTutorial)
    {
        // Enables the steak bin and raises isSteakTutorialActive for the steak step of level 71.
        isSteakTutorialActive = true;
        steakBin.enabled = true;
        currentTutorial = "steak";
        previousTutorial.SetActive(false);
        steakBinTutorial.SetActive(true);
        steakBinFill.GetComponent<Animator>().SetTrigger("circleFill");

    }

    public void ChangeToPutInTraySteak(GameObject previousTutorial)
    {
        // Locks the steak bin again. It stays locked until a finish method runs.
        steakBin.enabled = false;
        steakBinFill.SetActive(false);
        previousTutorial.SetActive(false);
        currentTutorial = "cookedSteak";
        putInTrayTutorial.SetActive(true);
        putInTraySteakFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToServeSteakTutorial(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);
        currentTutorial = "servingSteak";
        putInTraySteakFill.SetActive(false);
        serveOrderSteakFill.GetComponent<Animator>().SetTrigger("circleFill");
        serveOrderTutorial.SetActive(true);
        steakBin.enabled = false;
    }

    public void ChangeToPrepareBisque(GameObject previousTutorial)
    {
        // Hands the flag from steak to bisque and enables every bisque pot. The ovens stay locked.
        isSteakTutorialActive = false;
        isBisqueTutorialActive = true;
        previousTutorial.SetActive(false);
        currentTutorial = "bisque";
        bisqueBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }

    }

    public void ChangeToServeBisque(GameObject previousTutorial)
    {
        // Only moves the highlight; the pots stay enabled.
        Debug.Log("IN METHOD ::: CHANGE TO SERVE BISQUE");
        currentTutorial = "servingBisque";
        previousTutorial.SetActive(false);
        serveOrderBisqueFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToFinishSteakTutorial(GameObject previousTutorial)
    {
        // Bisque-path finish for level 71. It enables the steak bin, pots and ovens. Coffee was
        // not locked by level 71, so it is left alone.
        serveOrderBisqueFill.SetActive(false);
        previousTutorial.SetActive(false);
        currentTutorial = "empty";
        steakIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        isSteakGPTutorialActive = false;
        isBisqueTutorialActive = false;
        steakBin.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
    }

    /// <summary>
    /// Alternative to ChangeToPrepareBisque after the steak step. It hands the flag from steak to
    /// cheesecake and enables the ovens, leaving the pots locked.
    /// </summary>
    public void ChangeToCheeseCakeBinTut(GameObject previousTutorial)
    {
        isSteakTutorialActive = false;
        isCheeseCakeTutorialActive = true;
        previousTutorial.SetActive(false);
        currentTutorial = "cheesecake";
        cheeseCakeBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
    }

    /// <summary>
    /// Takes no panel argument; only the step name and the serve highlight change.
    /// </summary>
    public void ChangeToServeCheeseCakeTutorial()
    {
        currentTutorial = "servingCheeseCake";
        serveOrderCheeseCakeFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Enables the coffee holder and moves the flag from cheesecake to coffee, which
    /// ChangeToFinishCheeseCakeTutorial clears.
    /// </summary>
    public void ChangeToServeCoffee()
    {
        currentTutorial = "coffee";
        CoffeeHolderColl.enabled = true;
        serveCoffeeFill.GetComponent<Animator>().SetTrigger("circleFill");
        isCheeseCakeTutorialActive = false;
        isCoffeeTutorialActive = true;
    }

    /// <summary>
    /// This finish unlocks the steak bin, the bisque pots, the cake ovens (the tapped oven
    /// turned its collider off) and coffee.
    /// </summary>
    public void ChangeToFinishCheeseCakeTutorial()
    {
        steakBin.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
        // Clears the shared flag along with the coffee flag, so code reading either sees the chain
        // as over.
        isSteakGPTutorialActive = false;
        isCoffeeTutorialActive = false;
        CoffeeHolderColl.enabled = true;
        currentTutorial = "empty";
        serveCoffeeFill.SetActive(false);
        cheeseCakeIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// First parsley-chain step. No collider is enabled, because level 73 left the pots enabled.
    /// </summary>
    public void ChangeToBisqueBinTutorial(GameObject previousTutorial)
    {
        previousTutorial.SetActive(false);
        currentTutorial = "bisque";
        bisqueBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToAddParsleyTutorial()
    {
        // Hides the bisque highlight and moves to the parsley step.
        bisqueBinFill.SetActive(false);
        currentTutorial = "parsley";
        parsleyBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToServeBisqueTutorial()
    {
        // Hides the parsley highlight and opens the bisque serve highlight, which the finish
        // hides.
        currentTutorial = "servingBisque";
        parsleyBinFill.SetActive(false);
        serveOrderBisqueFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToFinishParsleyBisqueTutorial()
    {
        // Enables the steak bin and coffee locked at level 73's start, and sets every pot and oven
        // enabled.
        steakBin.enabled = true;
        CoffeeHolderColl.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
        isParsleyBisqueTutorialActive = false;
        currentTutorial = "empty";
        isSteakGPTutorialActive = false;
        parsleyBisqueIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        serveOrderBisqueFill.SetActive(false);
    }

    public void ChangeToSOFBinTutorial(GameObject previousTutorial)
    {
        // First SOF step. It animates the steak highlight; the steak bin was left enabled at level
        // 81's start.
        previousTutorial.SetActive(false);
        steakBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        currentTutorial = "steak";
    }

    public void ChangeToOnionBinTutorial()
    {
        // Takes no panel argument and hides the tray panel and steak tray highlight itself. It
        // locks the steak bin, enables onions and moves the flag from SOF to onion.
        putInTrayTutorial.SetActive(false);
        putInTraySteakFill.SetActive(false);
        onionBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        currentTutorial = "onion";
        onionBin.enabled = true;
        steakBin.enabled = false;
        isSOFTutorialActive = false;
        isOnionTutorialActive = true;
    }

    public void ChangeToFriesBintutorial()
    {
        // Moves the flag from onion to fries and enables the fries bin. The onion bin stays
        // enabled.
        isOnionTutorialActive = false;
        isFriesTutorialActive = true;
        onionBinFill.SetActive(false);
        currentTutorial = "fries";
        friesBin.enabled = true;
        friesBinFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    public void ChangeToServeSOFTutorial()
    {
        // Hides the fries highlight and animates the steak serve highlight, which the finish
        // hides.
        serveOrderSteakFill.GetComponent<Animator>().SetTrigger("circleFill");
        currentTutorial = "servingSteak";
        friesBinFill.SetActive(false);
    }

    public void ChangeToFinishSOFTutorial()
    {
        // Enables everything level 81 locked, plus the steak bin locked by the onion step.
        CoffeeHolderColl.enabled = true;
        currentTutorial = "empty";
        steakBin.enabled = true;
        friesBin.enabled = true;
        onionBin.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
        serveOrderSteakFill.SetActive(false);
        SOFIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        isFriesTutorialActive = false;
        isSteakGPTutorialActive = false;
    }

    public void ChangeToFishBinTutorial(GameObject previousTutorial)
    {
        // First fish step. The fish bin was left enabled by level 87's start.
        currentTutorial = "fish";
        fishBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        previousTutorial.SetActive(false);
    }

    public void ChangeToPutInTrayFish()
    {
        // Locks the fish bin once the chain reaches the tray step.
        fishBinFill.SetActive(false);       
        putInTrayFishFill.GetComponent<Animator>().SetTrigger("circleFill");
        currentTutorial = "cookedFish";
        fishBin.enabled = false;
    }

    public void ChangeToServeOrderFish()
    {
        // Moves the highlight from the tray to serving. No collider changes.
        currentTutorial = "servingFish";
        putInTrayFishFill.SetActive(false);       
        serveOrderFishFill.GetComponent<Animator>().SetTrigger("circleFill");       
    }

    public void FinishFishTutorial()
    {
        // Enables everything level 87 locked, plus the fish bin, and also sets the steak and fries
        // bins enabled.
        CoffeeHolderColl.enabled = true;
        currentTutorial = "empty";
        serveOrderFishFill.SetActive(false);
        isSteakGPTutorialActive = false;
        isFishTutorialActive = false;
        fishIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        fishBin.enabled = true;
        steakBin.enabled = true;
        onionBin.enabled = true;
        friesBin.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
    }

    public void ChangeToGreenBinTutorial()
    {
        // Cucumber step. It hides putInTrayFishFill, the highlight opened by
        // ChangeToPutInTrayFish.
        currentTutorial = "cucumber";
        greenBinFill.GetComponent<Animator>().SetTrigger("circleFill");
        putInTrayFishFill.SetActive(false);
    }

    public void ChangeToServeOrderFishGreen()
    {
        // Ends the level-90 chain. It writes "empty", clears both flags, turns off the green
        // overlay and enables everything level 90 locked, along with the fish, steak, onion and
        // fries bins.
        currentTutorial = "empty";
        serveOrderFishFill.SetActive(false);
        isSteakGPTutorialActive = false;
        isGreenTutorialActive = false;
        greenFishIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = false;
        fishBin.enabled = true;
        CoffeeHolderColl.enabled = true;
        steakBin.enabled = true;
        onionBin.enabled = true;
        friesBin.enabled = true;
        for (int i = 0; i < bisquePotColls.Length; i++)
        {
            bisquePotColls[i].enabled = true;
        }
        for (int i = 0; i < cheeseCakeOvenColls.Length; i++)
        {
            cheeseCakeOvenColls[i].enabled = true;
        }
    }

    public void ChangeToServerOrderGreenFish()
    {        
        // Serve step of the green chain. It hides the cucumber highlight and animates
        // serveOrderFishFill, which ChangeToServeOrderFishGreen hides.
        currentTutorial = "servingFish";
        greenBinFill.SetActive(false);
        serveOrderFishFill.GetComponent<Animator>().SetTrigger("circleFill");
    }

    /// <summary>
    /// Same pattern as the egg-toast delay with a shorter second wait: 0.5 + 3.5 = 4 s from start
    /// to panel.
    /// </summary>
    IEnumerator IE_ParsleyBisqueTutorialDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<CommonManager>.Instance.CreateCustomer(3);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(3.5f);
        parsleyBisqueIntroTutorial.SetActive(true);
        parsleyBisqueIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// 0.5 s, two customers, 3.5 s, then the SOF intro. ChangeToFinishSOFTutorial turns the same
    /// overlay off.
    /// </summary>
    IEnumerator IE_SOFTutorialDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<CommonManager>.Instance.CreateCustomer(2);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(3.5f);
        SOFIntroTutorial.SetActive(true);
        SOFIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Three customers and a 4 s total delay before the green intro. ChangeToServeOrderFishGreen
    /// turns its overlay off.
    /// </summary>
    IEnumerator IE_GreenFishTutorialDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<CommonManager>.Instance.CreateCustomer(3);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(3.5f);
        greenFishIntroTutorial.SetActive(true);
        greenFishIntroTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<Image>().enabled = true;
    }
}
