/*
 * Handles taps on a food holder. A tap serves the holder's item to a waiting customer whose order
 * has the same ingredient IDs. Outside the tutorial, a tap while the tapping flag is set throws
 * the item away instead. Update turns press timing into that flag. CheckForOrderServing finds and
 * updates the matching customer, then OnMouseDown tweens the item toward that customer, frees the
 * holder and lets ResetValues destroy the item after the tween. While the breakfast tutorial is
 * active, each serve also advances the tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CroissantOrderController : MonoBehaviour
{
    /// <summary>
    /// Set by a press in Update and cleared either by SingleTap after tapTime seconds or by a
    /// second press within tapTime of the previous one; outside the tutorial, OnMouseDown trashes
    /// the item while it is true.
    /// </summary>
    public bool tapping;
    /// <summary>
    /// Time.time of the previous press, compared with the next press in Update.
    /// </summary>
    public float LastTap;
    public float tapTime = 0.3f;
    /// <summary>
    /// True from OnMouseDown until OnMouseUp, so Update ignores presses while it is false.
    /// </summary>
    public bool isClicked;

    /// <summary>
    /// Selects the serve path: single items also release the linked ice cream machine and may
    /// regenerate its glass, while other items get the click animation when no order matches.
    /// </summary>
    public bool isSingleItem;
    /// <summary>
    /// When true, the trash branch is skipped and a tap falls through to the serve check.
    /// </summary>
    public bool isDontTrashOnDoubleTap;

    private int comboCount;

    private float lastClickedTime;

    private float maxComboDelay;

    public GameObject itemToDestroyOnServe;
    public Animator animator;
    public Vector3 currentCustomerPos;
    public GameObject currentCustomer;
    public List<GameObject> TempIngredients;
    public CroissantIceCreamController _BreakfastIceCreamController;
    public string tutorialSTR;
    /// <summary>
    /// Match counter written by CheckForOrderServing's loops and reset there, and by OnMouseDown
    /// after a failed serve or a trash.
    /// </summary>
    public int count;

    #region BuildFunctions

    void Awake()   
    {
        comboCount = 0;
        maxComboDelay = 2f;
        lastClickedTime = 0;

    }
    /// <summary>
    /// Worked example with tapTime 0.3 and LastTap 0: a press at 1.0 sets tapping and starts
    /// SingleTap, 1.0 is not under 0.3, and LastTap becomes 1.0; a press at 1.2 starts no coroutine
    /// because tapping is already true, and 0.2 &lt; 0.3 clears tapping.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (isClicked)
            {
                if (!tapping)
                {
                    tapping = true;
                    StartCoroutine(SingleTap());
                }
                // A press within tapTime of the previous one clears the flag at once instead of
                // waiting for SingleTap.
                if (Time.time - LastTap < tapTime)
                {
                    tapping = false;
                }
                LastTap = Time.time;
            }
        }
    }

    /// <summary>
    /// Waits tapTime seconds, then clears tapping if a quick second press has not already done so.
    /// </summary>
    IEnumerator SingleTap()
    {
        yield return new WaitForSeconds(tapTime);
        if (tapping)
        {
            tapping = false;
        }
    }
    #endregion SIMPLE

    #region MYFUNCTIONS

    /// <summary>
    /// Runs when this holder's collider is pressed; isClicked is set even after the game is
    /// finished, but nothing else happens then.
    /// </summary>
    void OnMouseDown()
    {
        isClicked = true;
        if (!CommonManager.gameIsFinished)
        {
            HolderInfo holderInfo = gameObject.GetComponent<HolderInfo>(); //Selected holder info
            // In the breakfast tutorial the trash path cannot be reached, and a serve is tried
            // only when this holder's tutorialSTR names the current tutorial step.
            if (GamePlayTutorialController.isBreakfastTutorialActive)
            {
                Debug.Log("Serve karo123");
                if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                {
                    Debug.Log("Serve karo456");
                    // CheckForOrderServing must run before dest is computed, because a successful
                    // match is what stores the served customer's position in currentCustomerPos.
                    if (CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
                    {
                        Debug.Log("Serve karo789");
                        // The item flies to a point 2 units above the customer; a customer at (4,
                        // -1, 0) gives the target (4, 1, 0).
                        Vector3 offset = new Vector3(0, 2, 0);
                        Vector3 dest = currentCustomerPos + offset;
                        if (!isSingleItem)
                        {
                            Debug.Log("BurgerTutorialFinish :::: 0000000");
                            // The next step depends on the active sub-tutorial: the pancake step
                            // hides its fill and moves on after a delay, the egg step goes to the
                            // juice serve step, and any other goes to the finish-toast step.
                            if (GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                            {
                                GamePlayTutorialController.Instance.serveOrderPanCakeFill.SetActive(false);
                                StartCoroutine(IE_ChangeToServeOrderAgainBreakfast());
                            }
                            else if (!GamePlayTutorialController.Instance.isPanCakeTutorialActive && GamePlayTutorialController.Instance.isEggTutorialActive)
                            {
                                GamePlayTutorialController.Instance.ChangeToServeJuiceTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);                               
                            }
                            else
                            {
                                GamePlayTutorialController.Instance.ChangeToFinishToastTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
                            }

                            // Move and shrink both last 0.5 s, which is shorter than the 0.6 s
                            // delay in ResetValues, so the item is not destroyed mid-tween.
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", false));
                        }
                        else
                        {
                            GamePlayTutorialController.Instance.ChangeToFinishBreakfastTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", false));
                            // Clears the linked ice cream machine's processing flag once its
                            // single item is served.
                            _BreakfastIceCreamController.isMachineProcessing = false;
                            if (_BreakfastIceCreamController.isLiquidAnimation)
                            {
                                // For liquid items the holder's child at index
                                // childNoToInstantiate - 1 is removed immediately, so the child
                                // count logged next already excludes it before CallGenerateGlass
                                // starts.
                                DestroyImmediate(gameObject.transform.GetChild(_BreakfastIceCreamController.childNoToInstantiate - 1).gameObject);
                                Debug.Log("HOLDER CHILD COUNT :::" + gameObject.transform.childCount);
                                StartCoroutine(_BreakfastIceCreamController.CallGenerateGlass());
                            }

                        }
                        ResetValues(itemToDestroyOnServe.gameObject); //Destroy food item on which you have clicked
                        // The collider is switched off and the holder's content reset, so another
                        // tap cannot serve or trash the same item again.
                        gameObject.GetComponent<Collider2D>().enabled = false;
                        holderInfo.isOccupied = "empty"; //Updating the conditions of holder that neighber items are now empty
                        holderInfo.deliveryQueueItemsOfHolder = 0;
                        holderInfo.deliveryQueueItemsContentOfHolder.Clear();
                    }
                    else
                    {
                        // No order matched: non-single items play the click animation on the
                        // itemToDestroyOnServe of this holder's BreakfastOrderController, and the
                        // match counter is cleared.
                        if (!isSingleItem)
                        {
                            Singleton<CommonManager>.Instance.ClickAnimation(holderInfo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.gameObject);
                        }
                        count = 0;
                    }
                }
            }
            else
            {
                Debug.Log("TAPPING ::" +tapping);
                if (tapping && !isDontTrashOnDoubleTap) //Double tap input used for throw out burgur
                {
                    DustBinController.Instance.CallDustBinAnim();
                    // Trashing destroys the item at once with no tween, then resets the holder the
                    // same way a serve does.
                    Destroy(itemToDestroyOnServe.gameObject);
                    SoundController.Instance.BinSound();
                    gameObject.GetComponent<Collider2D>().enabled = false;
                    holderInfo.isOccupied = "empty";
                    holderInfo.deliveryQueueItemsOfHolder = 0;
                    holderInfo.deliveryQueueItemsContentOfHolder.Clear();

                    // Reports the trash to the level check under the "trash" reason string.
                    Singleton<CommonManager>.Instance.CheckForLevelCompletion("trash");
                    count = 0;
                    // The trash-tap tutorial step is handled once: its static flag is cleared
                    // here, its prompt, fill and grandparent Image are hidden, and the donut bin
                    // is enabled.
                    if (GamePlayTutorialController.isTrashTapActive)
                    {
                        GamePlayTutorialController.isTrashTapActive = false;
                        GamePlayTutorialController.Instance.trashTapTutorial.SetActive(false);
                        GamePlayTutorialController.Instance.trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                        GamePlayTutorialController.Instance.trashFill.SetActive(false);
                        GamePlayTutorialController.Instance.donutBin.enabled = true;
                    }
                }
                else if (CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
                {
                    Vector3 offset = new Vector3(0, 2, 0);
                    Vector3 dest = currentCustomerPos + offset;
                    if (!isSingleItem)
                    {
                        // Outside the tutorial, non-single items have their Animator switched off
                        // before tweening; the shrink here runs in local space, unlike the
                        // world-space shrink in the tutorial path.
                        animator.GetComponent<Animator>().enabled = false;
                        iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                        iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                    }
                    else
                    {
                        iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                        iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                        _BreakfastIceCreamController.isMachineProcessing = false;
                        // The ice cream controller's collider is turned back on only when it is
                        // working on a tap and its timer is an ice-cream timer.
                        if (_BreakfastIceCreamController != null && _BreakfastIceCreamController.isWorkingOnTap && _BreakfastIceCreamController._CommonTimerController.isIceCreamTimer)
                        {
                            _BreakfastIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                        }
                        if (_BreakfastIceCreamController.isLiquidAnimation)
                        {
                            DestroyImmediate(gameObject.transform.GetChild(_BreakfastIceCreamController.childNoToInstantiate - 1).gameObject);
                            Debug.Log("HOLDER CHILD COUNT :::" + gameObject.transform.childCount);
                            StartCoroutine(_BreakfastIceCreamController.CallGenerateGlass());
                        }
                    }


                    ResetValues(itemToDestroyOnServe.gameObject); //Destroy food item on which you have clicked
                    gameObject.GetComponent<Collider2D>().enabled = false;
                    holderInfo.isOccupied = "empty"; //Updating the conditions of holder that neighber items are now empty
                    holderInfo.deliveryQueueItemsOfHolder = 0;
                    holderInfo.deliveryQueueItemsContentOfHolder.Clear();
                }
                else
                {
                    // Same failure handling as in the tutorial path.
                    if (!isSingleItem)
                    {
                        Singleton<CommonManager>.Instance.ClickAnimation(holderInfo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.gameObject);
                    }
                    count = 0;
                }
            }
        }
    }

    /// <summary>
    /// Spawns a customer through CreateCustomer(2), refreshes the customer count, then after 3.5 s
    /// switches the tutorial with ChangeToServeAgain.
    /// </summary>
    IEnumerator IE_ChangeToServeOrderAgain()
    {
        Singleton<CommonManager>.Instance.CreateCustomer(2);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(3.5f);
        GamePlayTutorialController.Instance.ChangeToServeAgain(GamePlayTutorialController.Instance.serveOrderTutorial);
    }
    /// <summary>
    /// Started by the pancake tutorial serve: spawns a customer the same way and, 3.5 s later,
    /// moves the tutorial to the egg bin step.
    /// </summary>
    IEnumerator IE_ChangeToServeOrderAgainBreakfast()
    {
        Singleton<CommonManager>.Instance.CreateCustomer(2);
        Singleton<TopBarController>.Instance.UpdateCustomerCount();
        yield return new WaitForSeconds(3.5f);
        GamePlayTutorialController.Instance.ChangeToEggBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
    }
    /// <summary>
    /// Ends the held state, so Update stops counting presses for this holder.
    /// </summary>
    void OnMouseUp()
    {
        isClicked = false;
    }

    /// <summary>
    /// Serves the first order item, of a seated customer who is not leaving, whose ingredient IDs
    /// match holderItems. It returns true after serving exactly one item, and false if none
    /// matches. The lengths must be equal, and count adds one for each holder ID matched once. For
    /// example, order [1,2] against holder [2,1] reaches 2 and matches. Two empty lists never match,
    /// because the inner loop never runs.
    /// </summary>
    public bool CheckForOrderServing(List<int> holderItems)
    {
        Debug.Log("oye huay!");
        List<CustomerController> Avail_Customers = Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers;  //List of available customers
        // Customers are checked in list order, and the first seated, non-leaving one with a
        // matching order item is served, even if a later customer orders the same item.
        for (int k = 0; k < Avail_Customers.Count; k++)   //Checking collider for each avail customer
        {
            if (Avail_Customers[k].isOnSeat)                         //Check if customer is sitting or not
            {
                Debug.Log("123");
                if (!Avail_Customers[k].isLeaving)
                {
                    Debug.Log("45");

                    // This array is replaced by each order item's ingredientIDs before it is read.
                    int[] orderedList = new int[10];
                    for (int j = 0; j < Avail_Customers[k].orderItem.Count; j++)
                    {
                        // The counter restarts for each order item, so a partial match on one item
                        // does not carry into the next.
                        count = 0;

                        orderedList = Avail_Customers[k].orderItem[j].GetComponent<ProductManager>().ingredientIDs;

                        Debug.Log("order list " + orderedList.Length + "holder item " + holderItems.Count);

                        // Length check first: an order of 3 IDs is never matched by a holder of 2
                        // or 4 IDs.
                        if (holderItems.Count == orderedList.Length)
                        {
                            Debug.Log("556");
                            // Each holder item can match one order item only.
                            bool[] used = new bool[holderItems.Count];
                            for (int i = 0; i < orderedList.Length; i++)
                            {
                                for (int l = 0; l < holderItems.Count; l++)
                                {
                                    Debug.Log("Before orderedList[" + i + "]: " + orderedList[i] + " ---  Before holderItems[" + l + "]: " + holderItems[l]);

                                    // Trace for order [3,3] against holder [3,4]: the first 3
                                    // takes index 0, the second 3 finds index 0 used and 4
                                    // unequal, count stays 1 and the item fails.
                                    if (orderedList[i] == holderItems[l] && !used[l])
                                    {
                                        Debug.Log("orderedList[" + i + "]: " + orderedList[i] + " --- holderItems[" + l + "]: " + holderItems[l]);
                                        used[l] = true;
                                        count += 1;
                                        Debug.Log("count: " + count);
                                        Debug.Log("count " + count + "order list" + orderedList.Length + "holder items " + holderItems.Count);

                                        // The lengths are equal here, so both tests become true on
                                        // the same match.
                                        if (count == holderItems.Count || count == orderedList.Length)
                                        {
                                            Debug.Log("6675");
                                            // ComboStuff, SetActive and EnableTickImage read
                                            // orderItem[j] before RemoveAt, because removal shifts
                                            // later items down and j would then point at the next
                                            // order.
                                            ComboStuff(Avail_Customers[k], j); //Call combo stuff function
                                            Avail_Customers[k].orderItem[j].gameObject.SetActive(false); //Order item is served so inactive it 
                                            Avail_Customers[k].EnableTickImage(Avail_Customers[k].orderItem[j].transform.parent.gameObject); //Enabling done icon and disable text
                                            Avail_Customers[k].orderItem.RemoveAt(j);  //Removing ordered item from list
                                            count = 0;
                                            // orderServingCount holds the customer's remaining
                                            // items; reaching 0 triggers the happy animation and
                                            // Settle.
                                            Avail_Customers[k].orderServingCount -= 1;
                                            // OnMouseDown reads these fields as the serve tween
                                            // target.
                                            currentCustomer = Avail_Customers[k].gameObject;  //current customer becomes customer
                                            currentCustomerPos = (Avail_Customers[k]).gameObject.transform.position;  ///postion
                                            // Progress is reported for each served item, except
                                            // with OnComboCompletion, where it is reported once
                                            // the customer's last item is served.
                                            if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                            {
                                                Debug.Log("8867");
                                                Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, gameObject, Avail_Customers[k]);
                                            }
                                            Avail_Customers[k].RefillCustomerPatienceBar();
                                            if (Avail_Customers[k].orderServingCount == 0)
                                            {
                                                if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                                {
                                                    Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, gameObject, Avail_Customers[k]);
                                                }
                                                Avail_Customers[k].orderServingCount = 0;
                                                Avail_Customers[k].CallHappyAnimation();
                                                Avail_Customers[k].Settle();

                                            }
                                            // Returning here stops the search, so one holder fills
                                            // one order item.
                                            return true;
                                        }
                                        // Ends the scan of holderItems after a match, so each
                                        // order ID takes at most one holder ID.
                                        break;
                                    }
                                }
                            }
                        }

                        count = 0;

                    }


                }
            }

        }
        return false;
    }

    /// <summary>
    /// Enables combos on the _ComboController singleton, runs its combo check, then shows the combo
    /// text for this customer and order index; it is called before the order item is removed, so
    /// the index still refers to that item.
    /// </summary>
    public void ComboStuff(CustomerController customer, int orderIndex)
    {
        Singleton<_ComboController>.Instance.isComboEnabled = true;
        Singleton<_ComboController>.Instance.CheckForCombo();   //Checking If combo index goes beyong then combo array count
        Singleton<_ComboController>.Instance.ComboTxtEnable(customer, orderIndex);   //To enable combo animation
    }
    /// <summary>
    /// Destroys obj after the 0.6 s wait in DestroyGO, which outlasts the 0.5 s serve tweens.
    /// </summary>
    public void ResetValues(GameObject obj)
    {
        StartCoroutine(DestroyGO(obj));
    }
    IEnumerator DestroyGO(GameObject obj)
    {
        yield return new WaitForSeconds(0.6f);
        Destroy(obj);
    }

    /// <summary>
    /// Sums FinalCoins from StoreItemArray for the first IngredientController on obj or its
    /// children, plus each direct child of that ingredient's object, and doubles the sum while the
    /// price doubler is active; a main item of 10 with children of 5 and 3 gives 18, or 36 doubled.
    /// </summary>
    public int GetCost(GameObject obj)
    {
        IngredientController IngredientController_main = obj.transform.GetComponentInChildren<IngredientController>();
        int sum = 0;
        //Calculating sales for the main item of order
        sum += StoreController.Instance.StoreItemArray[IngredientController_main._StoreItems.ID].FinalCoins;
        // Each direct child is read for an IngredientController and its store ID.
        for (int i = 0; i < IngredientController_main.gameObject.transform.childCount; i++)
        {
            //Adding sales of each sub item of tap ie Donut Donut + icing etc
            sum += StoreController.Instance.StoreItemArray[IngredientController_main.gameObject.transform.GetChild(i).GetComponent<IngredientController>()._StoreItems.ID].FinalCoins;
        }
        if (BoostController.isPriceDoublerActive)
        {
            return sum * 2;
        }
        else
        {
            return sum;
        }
    }
    #endregion
}
