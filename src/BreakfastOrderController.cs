/*
 * Handles taps on a breakfast holder that carries a finished item. Outside the breakfast tutorial,
 * a tap serves the item to a seated customer whose order has the same ingredient IDs, or sends it
 * to the bin when the tapping flag is set and isDontTrashOnDoubleTap is false. Update and the
 * SingleTap coroutine keep that flag, and OnMouseDown reads it to choose between trashing and
 * serving. The tutorial path never trashes, and it only acts when the current tutorial step equals
 * tutorialSTR. CheckForOrderServing matches the item against orders, does the customer-side
 * bookkeeping and records the served customer's position, which OnMouseDown then uses as the tween
 * target. After a serve or a trash the holder's HolderInfo is emptied and its collider is turned
 * off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakfastOrderController : MonoBehaviour
{
    /// <summary>
    /// True from a counted press until tapTime passes, or until another press lands within tapTime
    /// of the previous one. OnMouseDown trashes the item while this is true.
    /// </summary>
    public bool tapping;
    /// <summary>
    /// Tap window length in seconds, used both by the SingleTap wait and by the gap test in Update.
    /// </summary>
    public float tapTime = 0.3f;
    /// <summary>
    /// Time.time of the last press counted by Update, compared against the next press.
    /// </summary>
    public float LastTap;
    /// <summary>
    /// Set by OnMouseDown and cleared by OnMouseUp; Update only counts presses while it is true.
    /// </summary>
    public bool isClicked;
    /// <summary>
    /// Selects the single-item branch, which works with _BreakfastIceCreamController and plays no
    /// click feedback when no order matches.
    /// </summary>
    public bool isSingleItem;
    /// <summary>
    /// When true the trash branch is skipped, so every non-tutorial tap goes to serving.
    /// </summary>
    public bool isDontTrashOnDoubleTap;

    private int comboCount;
    private float lastClickedTime;
    private float maxComboDelay;

    /// <summary>
    /// The item that is tweened to the customer and destroyed on a serve, or destroyed at once on a
    /// trash.
    /// </summary>
    public GameObject itemToDestroyOnServe;
    public Animator animator;

    /// <summary>
    /// Written by CheckForOrderServing on a match; OnMouseDown tweens the item to this point plus 2
    /// units up.
    /// </summary>
    public Vector3 currentCustomerPos;
    public GameObject currentCustomer;

    public List<GameObject> TempIngredients;

    public BreakfastIceCreamController _BreakfastIceCreamController;

    /// <summary>
    /// In the breakfast tutorial, OnMouseDown acts only when
    /// GamePlayTutorialController.Instance.currentTutorial equals this string.
    /// </summary>
    public string tutorialSTR;

    /// <summary>
    /// Scratch counter of matched ingredients for CheckForOrderServing, reset before each order
    /// item and after each tap.
    /// </summary>
    public int count = 0;
    private void Awake()
    {
        comboCount = 0;
        maxComboDelay = 2f;
        lastClickedTime = 0f;
    }
    void Update()
    {
        // Example with tapTime 0.3: a press at 0 sets tapping and starts SingleTap; a press at 0.1
        // finds tapping already true, and because its 0.1 gap is under 0.3, tapping is cleared.
        // With no second press, SingleTap clears it at 0.3.
        if (Input.GetMouseButtonDown(0) && isClicked == true)
        {
            if (tapping == false)
            {
                tapping = true;
                StartCoroutine(SingleTap());
            }
            if (Time.time - LastTap < tapTime)
            {
                tapping = false;
            }
            LastTap = Time.time;
        }
    }


    /// <summary>
    /// Closes a tap window: after tapTime seconds it clears tapping if nothing else has.
    /// </summary>
    IEnumerator SingleTap()
    {
        yield return new WaitForSeconds(tapTime);
        if (tapping == true)
        {
            tapping = false;
            
        }
    }

    /// <summary>
    /// The tutorial branch can only serve. The normal branch trashes when tapping is true and
    /// isDontTrashOnDoubleTap is false, and tries to serve otherwise.
    /// </summary>
    private void OnMouseDown()
    {
        isClicked = true;
        if (!CommonManager.gameIsFinished)
        {
            HolderInfo _HolderInfo = this.gameObject.GetComponent<HolderInfo>();
            if (GamePlayTutorialController.isBreakfastTutorialActive == true)
            {
                Debug.Log("Serve karo123");
                // Taps during any other tutorial step do nothing, and the holder and item stay as
                // they are.
                if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                {
                    Debug.Log("Serve karo456");
                    if (CheckForOrderServing(_HolderInfo.deliveryQueueItemsContentOfHolder))
                    {
                        Debug.Log("Serve karo789");

                        Vector3 offSet = new Vector3(0, 2f, 0);
                        Vector3 dest = currentCustomerPos + offSet;
                        // A multi-item serve advances the tutorial according to the sub-tutorial
                        // that is running: pancake first, then egg, otherwise toast.
                        if (!isSingleItem)
                        {
                            Debug.Log("BurgerTutorialFinish :::: 0000000");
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
                            // Flies the item to the customer over 0.5 s while shrinking it to
                            // zero. ResetValues destroys it after 0.6 s, once both tweens have
                            // ended.
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", false));
                        }
                        else
                        {
                            GamePlayTutorialController.Instance.ChangeToFinishBreakfastTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", false));
                            _BreakfastIceCreamController.isMachineProcessing = false;

                            // With a liquid animation, the child at childNoToInstantiate - 1 is
                            // removed immediately rather than at frame end, so the holder's child
                            // count is already lower when CallGenerateGlass starts on this
                            // component.
                            if (_BreakfastIceCreamController.isLiquidAnimation == true)
                            {
                                DestroyImmediate(this.gameObject.transform.GetChild(_BreakfastIceCreamController.childNoToInstantiate - 1).gameObject);
                                Debug.Log("HOLDER CHILD COUNT :::" + this.gameObject.transform.childCount);
                                StartCoroutine(_BreakfastIceCreamController.CallGenerateGlass());
                            }
                        }

                        // Collider off keeps the emptied holder from taking more taps; HolderInfo
                        // is reset to empty with no queued items.
                        ResetValues(itemToDestroyOnServe.gameObject);
                        this.gameObject.GetComponent<Collider2D>().enabled = false;
                        _HolderInfo.isOccupied = "empty";
                        _HolderInfo.deliveryQueueItemsOfHolder = 0;
                        _HolderInfo.deliveryQueueItemsContentOfHolder.Clear();
                    }
                    else
                    {
                        // When nothing matches, only multi-item holders play the click animation
                        // on their item; the holder keeps its contents either way.
                        if (!isSingleItem)
                        {
                            CommonManager.Instance.ClickAnimation(_HolderInfo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.gameObject);
                        }
                    }
                      count = 0;


                }
            }
            else {
                Debug.Log("TAPPING ::" + tapping);
                // Trash: the item is destroyed at once instead of tweened, and the holder is
                // emptied just as on a serve.
                if (tapping == true && !isDontTrashOnDoubleTap)
                {
                    DustBinController.Instance.CallDustBinAnim();
                    Destroy(itemToDestroyOnServe.gameObject);
                    SoundController.Instance.BinSound();
                    this.gameObject.GetComponent<Collider2D>().enabled = false;
                    _HolderInfo.isOccupied = "empty";
                    _HolderInfo.deliveryQueueItemsOfHolder = 0;
                    _HolderInfo.deliveryQueueItemsContentOfHolder.Clear();
                    // Level completion is checked with the "trash" reason after the holder has
                    // been emptied.
                    CommonManager.Instance.CheckForLevelCompletion("trash");
                    count = 0;
                    // Closes the trash-tap tutorial: hides its hint and fill, disables the Image
                    // on the parent of the hint's parent, and enables the donut bin.
                    if (GamePlayTutorialController.isTrashTapActive)
                    {
                        GamePlayTutorialController.isTrashTapActive = false;
                        GamePlayTutorialController.Instance.trashTapTutorial.SetActive(false);
                        GamePlayTutorialController.Instance.trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;


                        GamePlayTutorialController.Instance.trashFill.SetActive(false);
                        GamePlayTutorialController.Instance.donutBin.enabled = true;
                    }

                }
                else
                {
                    // Same serve steps as the tutorial branch, with no tutorial step changes.
                    if (CheckForOrderServing(_HolderInfo.deliveryQueueItemsContentOfHolder))
                    {

                        Vector3 offSet = new Vector3(0, 2f, 0);
                        Vector3 dest = currentCustomerPos + offSet;
                        if (!isSingleItem)
                        {
                            // Unlike the tutorial serve, this path disables the Animator first and
                            // scales in local space.
                            animator.GetComponent<Animator>().enabled = false;
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                        }
                        else
                        {
                            iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                            _BreakfastIceCreamController.isMachineProcessing = false;
                            // The machine gets its collider back only while it is working on tap
                            // and its timer's isIceCreamTimer flag is set.
                            if (_BreakfastIceCreamController != null && _BreakfastIceCreamController.isWorkingOnTap == true && _BreakfastIceCreamController._CommonTimerController.isIceCreamTimer == true)
                            {
                                _BreakfastIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                            }

                            if (_BreakfastIceCreamController.isLiquidAnimation == true)
                            {
                                DestroyImmediate(this.gameObject.transform.GetChild(_BreakfastIceCreamController.childNoToInstantiate - 1).gameObject);
                                Debug.Log("HOLDER CHILD COUNT :::" + this.gameObject.transform.childCount);
                                StartCoroutine(_BreakfastIceCreamController.CallGenerateGlass());
                            }
                        }

                        ResetValues(itemToDestroyOnServe.gameObject);
                        this.gameObject.GetComponent<Collider2D>().enabled = false;
                        _HolderInfo.isOccupied = "empty";
                        _HolderInfo.deliveryQueueItemsOfHolder = 0;
                        _HolderInfo.deliveryQueueItemsContentOfHolder.Clear();
                    }
                    else
                    {
                        if (!isSingleItem)
                        {
                            CommonManager.Instance.ClickAnimation(_HolderInfo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.gameObject);
                        }
                    }
                    // Resets the scratch counter after every serve attempt, matched or not.
                    count = 0;

                }

            }
        }

    }

    /// <summary>
    /// Spawns a customer through CreateCustomer(2) and refreshes the top bar count. After 3.5 s it
    /// moves the tutorial to its serve-again step.
    /// </summary>
    IEnumerator IE_ChangeToServeOrderAgain()
    {
        CommonManager.Instance.CreateCustomer(2);
        TopBarController.Instance.UpdateCustomerCount();

        yield return new WaitForSeconds(3.5f);
        GamePlayTutorialController.Instance.ChangeToServeAgain(GamePlayTutorialController.Instance.serveOrderTutorial);
    }


    /// <summary>
    /// Started after the pancake tutorial serve; same as IE_ChangeToServeOrderAgain, but after 3.5
    /// s it moves to the egg bin tutorial. It runs on this component, so it stops if this object is
    /// destroyed or deactivated.
    /// </summary>
    IEnumerator IE_ChangeToServeOrderAgainBreakfast()
    {
        CommonManager.Instance.CreateCustomer(2);
        TopBarController.Instance.UpdateCustomerCount();

        yield return new WaitForSeconds(3.5f);
        GamePlayTutorialController.Instance.ChangeToEggBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
    }


    void OnMouseUp()
    {
        isClicked = false;
    }


    /// <summary>
    /// Walks CurrentlyAvailableCustomers in list order and finds the first seated, non-leaving
    /// customer with an order item whose ProductManager.ingredientIDs hold the same multiset as
    /// holderItems. It serves only that one order item and returns true. Otherwise it returns false
    /// and changes no customer.
    /// </summary>
    public bool CheckForOrderServing(List<int> holderItems)
    {
        Debug.Log("oye huay!");
        List<CustomerController> tempCustomers = CommonManager.Instance.CurrentlyAvailableCustomers;
        for (int i = 0; i < tempCustomers.Count; i++)
        {
            if (tempCustomers[i].isOnSeat)
            {
                Debug.Log("123");
                if (!tempCustomers[i].isLeaving)
                {
                    Debug.Log("45");
                    int[] orderedOrderList = new int[10];
                    // Each order item is tested in list order, and count is zeroed so a partial
                    // match from the previous item can't carry over.
                    for (int j = 0; j < tempCustomers[i].orderItem.Count; j++)
                    {
                        count = 0;

                        orderedOrderList = tempCustomers[i].orderItem[j].GetComponent<ProductManager>().ingredientIDs;
                        Debug.Log("order list " + orderedOrderList.Length + "holder item " + holderItems.Count);
                        // Only orders with the same number of ingredients as the holder are
                        // compared, which makes list order irrelevant. Each holder item can match
                        // one order item only, so order [1,1] and holder [1,2] don't match.
                        if (holderItems.Count == orderedOrderList.Length)
                        {
                            Debug.Log("556");
                            bool[] used = new bool[holderItems.Count];
                            // Each order ID takes the first unused holder slot with the same
                            // value, then break moves on. Because the lengths are equal, count
                            // reaches the length only if every ID found a slot. Example: order
                            // [2,1,1], holder [1,2,1]: 2 takes slot 1, the first 1 takes slot 0,
                            // and the second 1 skips the used slots and takes slot 2. Count
                            // becomes 3 and the order is served. Empty lists never match, because
                            // count stays 0.
                            for (int k = 0; k < orderedOrderList.Length; k++)
                            {
                                for (int c = 0; c < holderItems.Count; c++)
                                {

                                    Debug.Log("Before orderedList[" + k + "]: " + orderedOrderList[k] + " ---  Before holderItems[" + c + "]: " + holderItems[c]);

                                    if (orderedOrderList[k] == holderItems[c] && !used[c])
                                    {
                                        Debug.Log("orderedList[" + k + "]: " + orderedOrderList[k] + " --- holderItems[" + c + "]: " + holderItems[c]);
                                        used[c] = true;
                                        count++;
                                        Debug.Log("count: " + count);
                                        Debug.Log("count " + count + "order list" + orderedOrderList.Length + "holder items " + holderItems.Count);
                                        if (count == holderItems.Count || count == orderedOrderList.Length)
                                        {
                                            Debug.Log("6675");
                                            // ComboStuff, the hide and the tick all use index j
                                            // before RemoveAt(j), so they still refer to the
                                            // served item.
                                            ComboStuff(tempCustomers[i], j);
                                            tempCustomers[i].orderItem[j].gameObject.SetActive(false);
                                            tempCustomers[i].EnableTickImage(tempCustomers[i].orderItem[j].transform.parent.gameObject);
                                            tempCustomers[i].orderItem.RemoveAt(j);

                                            count = 0;
                                            // orderServingCount drops by one for each served item;
                                            // when it reaches zero below, the customer is made
                                            // happy and settled.
                                            tempCustomers[i].orderServingCount--;
                                            currentCustomer = tempCustomers[i].gameObject;
                                            currentCustomerPos = tempCustomers[i].transform.position;

                                            // Progress is reported for each served item, unless
                                            // the mode is OnComboCompletion. In that mode it is
                                            // reported once, when the customer's last order is
                                            // served.
                                            if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                            {
                                                Debug.Log("8867");
                                                Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, this.gameObject, tempCustomers[i]);
                                            }

                                            tempCustomers[i].RefillCustomerPatienceBar();
                                            if (tempCustomers[i].orderServingCount == 0)
                                            {
                                                if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                                {
                                                    Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, this.gameObject, tempCustomers[i]);
                                                }
                                                tempCustomers[i].orderServingCount = 0;
                                                tempCustomers[i].CallHappyAnimation();
                                                tempCustomers[i].Settle();
                                            }
                                            return true;
                                        }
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
    /// Enables the combo flag, runs the combo check and shows the combo text for this customer and
    /// order index. It is called once for each served item.
    /// </summary>
    public void ComboStuff(CustomerController customer, int orderIndex)
    {
        Singleton<_ComboController>.Instance.isComboEnabled = true;
        Singleton<_ComboController>.Instance.CheckForCombo();
        Singleton<_ComboController>.Instance.ComboTxtEnable(customer, orderIndex);

    }

    /// <summary>
    /// Destroys obj after 0.6 s rather than at once, so the 0.5 s serve tweens can finish first.
    /// </summary>
    public void ResetValues(GameObject obj)
    {
        StartCoroutine(DestroyGO(obj));


    }
    IEnumerator DestroyGO(GameObject obj)
    {
        yield return new WaitForSeconds(.6f);
        Destroy(obj);
    }

    /// <summary>
    /// Adds the StoreController FinalCoins of the first IngredientController on obj or its children
    /// to those of each direct child of that ingredient's object, then doubles the total while the
    /// price doubler is active. Example: a base of 10 with children of 5 and 3 gives 18, or 36 when
    /// doubled. Every direct child must carry an IngredientController, and grandchildren are not
    /// counted.
    /// </summary>
    public int GetCost(GameObject obj)
    {
        IngredientController _IngredientController = obj.transform.GetComponentInChildren<IngredientController>();
        int costAmount = 0;
        costAmount += StoreController.Instance.StoreItemArray[_IngredientController._StoreItems.ID].FinalCoins;
        for (int i = 0; i < _IngredientController.gameObject.transform.childCount; i++)
        {
            costAmount += StoreController.Instance.StoreItemArray[_IngredientController.gameObject.transform.GetChild(i).GetComponent<IngredientController>()._StoreItems.ID].FinalCoins;
        }

        if (BoostController.isPriceDoublerActive)
        {
            return costAmount * 2;
        }
        else
        {
            return costAmount;
        }
    }

}
