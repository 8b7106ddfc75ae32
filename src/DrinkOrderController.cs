/*
 * Serves a prepared drink when the player clicks this object. CheckForOrderServing walks the
 * seated, non-leaving customers' order items and compares each item's ingredient IDs with the ID
 * list of each holder in _HoldersDetails[0], serving the first order a holder matches one for one.
 * A serve updates combo, customer and progress state, resets the holder to "empty", flies the
 * served object to the customer and destroys it. It also clears isMachineProcessing on the linked
 * DrinkPrepareController, whose Update then restarts its timer for empty holders. Update and
 * SingleTap track tap timing in tapping and LastTap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrinkOrderController : MonoBehaviour
{
    [Serializable]
    public class HoldersDetails
    {
        [Serializable]
        public class HolderNo
        {
            /// <summary>
            /// Copied into DrinkPrepareController.SortingOrder when this holder is found empty; the
            /// product placed here draws at that order and the empty glass one below it.
            /// </summary>
            public int sortingOrder;

            /// <summary>
            /// Compared as a string: "empty" makes DrinkPrepareController start its timer, "full"
            /// is written once a product is placed, and a serve writes "empty" back.
            /// </summary>
            public string isOccupied;

            public GameObject holderGO;

            public ServingHelper _ServingHelper;

            public int deliveryQueueItemsOfHolder;

            /// <summary>
            /// IDs of the items placed in this holder; a serve needs the same length as the order's
            /// ingredientIDs and a one-for-one value match in any order. Cleared on serve.
            /// </summary>
            public List<int> deliveryQueueItemsContentOfHolder = new List<int>();

            public Animator animator;

            /// <summary>
            /// The placed product; on serve it is tweened to the customer, shrunk and destroyed 0.6
            /// s later.
            /// </summary>
            public GameObject itemToDestroyOnServe;

            /// <summary>
            /// Set when DrinkPrepareController places a product and cleared on serve; while true,
            /// no second product is placed in this holder.
            /// </summary>
            public bool isInstGlass;
        }

        public HolderNo[] holderNo;
    }

    /// <summary>
    /// Both controllers read only element 0.
    /// </summary>
    public HoldersDetails[] _HoldersDetails;

    public float tapTime = 0.3f;

    public bool tapping;

    public float LastTap;

    public bool isClicked;

    public bool isSingleItem;

    public bool isDontTrashOnDoubleTap;

    public int count;

    private int comboCount;

    private float lastClickedTime;

    private float maxComboDelay;

    public Vector3 currentCustomerPos;

    public GameObject currentCustomer;

    public List<GameObject> TempIngredients;

    public DrinkPrepareController _DrinkPrepareController;

    public string tutorialSTR;

    private void Awake()
    {
        comboCount = 0;
        maxComboDelay = 2f;
        lastClickedTime = 0f;
    }

    private void Start()
    {
    }

    private void Update()
    {
        // With tapTime 0.3, a press at 1.0 s sets tapping and starts SingleTap. Another press at
        // 1.2 s gives 0.2 < 0.3 and clears tapping early; a lone press leaves tapping true until
        // 1.3 s.
        if (Input.GetMouseButtonDown(0) && isClicked)
        {
            if (!tapping)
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
    /// Ends the tap window after tapTime unless a second press already cleared it.
    /// </summary>
    private IEnumerator SingleTap()
    {
        yield return new WaitForSeconds(tapTime);
        if (tapping)
        {
            tapping = false;
        }
    }

    private void OnMouseUp()
    {
        isClicked = false;
    }

    private void OnMouseDown()
    {
        // Nothing is served once the game has finished. During the breakfast tutorial, serving
        // runs only on the step named by tutorialSTR, and a serve moves the tutorial to its
        // finishing step.
        isClicked = true;
        Debug.Log("juice123");
        if (!CommonManager.gameIsFinished)
        {
            Debug.Log("juice456");
            if (GamePlayTutorialController.isBreakfastTutorialActive)
            {
                Debug.Log("juice789");
                if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                {
                    Debug.Log("DC : TAPPING ::" + tapping);
                    if (CheckForOrderServing())
                    {
                        GamePlayTutorialController.Instance.ChangeToFinishBreakfastTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
                        // Clearing the flag lets DrinkPrepareController.Update scan the holders
                        // again and restart its timer for the holder just emptied.
                        _DrinkPrepareController.isMachineProcessing = false;
                        return;
                    }
                    count = 0;
                }
            }
            // During the steak tutorial any other step returns early; outside both tutorials,
            // serving runs normally.
            else if (GamePlayTutorialController.isSteakGPTutorialActive)
            {
                Debug.Log("juice789");
                if (!(GamePlayTutorialController.Instance.currentTutorial == tutorialSTR))
                {
                    return;
                }
                Debug.Log("DC : TAPPING ::" + tapping);
                if (CheckForOrderServing())
                {
                    GamePlayTutorialController.Instance.ChangeToFinishCheeseCakeTutorial();
                    _DrinkPrepareController.isMachineProcessing = false;
                    return;
                }
                count = 0;
            }
            else
            {
                Debug.Log("DC : TAPPING ::" + tapping);
                if (CheckForOrderServing())
                {
                    _DrinkPrepareController.isMachineProcessing = false;
                }
                else
                {
                    count = 0;
                }
            }
        }
    }

    /// <summary>
    /// Serves at most one order per call and returns true for it, or false when no holder matches.
    /// With order [3,5] and holder [5,3], l=0 claims m=1 (count 1) and l=1 claims m=0 (count 2), so
    /// the order is served. With order [3,3] and holder [3,5], the second 3 finds m=0 used, count
    /// stays 1 and nothing is served.
    /// </summary>
    public bool CheckForOrderServing()
    {
        Debug.Log("DC : oye huay!");
        List<CustomerController> currentlyAvailableCustomers = Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers;
        for (int i = 0; i < currentlyAvailableCustomers.Count; i++)
        {
            if (!currentlyAvailableCustomers[i].isOnSeat)
            {
                continue;
            }
            Debug.Log("DC : 123");
            if (currentlyAvailableCustomers[i].isLeaving)
            {
                continue;
            }
            Debug.Log("DC : 45");
            int[] orderedList = new int[10];
            for (int j = 0; j < currentlyAvailableCustomers[i].orderItem.Count; j++)
            {
                count = 0;
                // The ordered product carries the ingredient IDs the holder must match.
                orderedList = currentlyAvailableCustomers[i].orderItem[j].GetComponent<ProductManager>().ingredientIDs;
                for (int k = 0; k < _HoldersDetails[0].holderNo.Length; k++)
                {
                    // The length check comes first, so a holder with extra or missing items is
                    // skipped without comparing values.
                    if (_HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Count != orderedList.Length)
                    {
                        continue;
                    }
                    Debug.Log("DC : 556");
                    // Each holder counts its own matches, and each of its items matches one order
                    // item only.
                    count = 0;
                    // Marks the holder entries already claimed, so one holder value cannot satisfy
                    // two equal order entries.
                    bool[] used = new bool[_HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Count];
                    for (int l = 0; l < orderedList.Length; l++)
                    {
                        for (int m = 0; m < _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Count; m++)
                        {
                            Debug.Log("DC : Before orderedList[" + l + "]: " + orderedList[l] + " ---  Before holderItems[" + m + "]: " + _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder[m]);
                            if (orderedList[l] != _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder[m] || used[m])
                            {
                                continue;
                            }
                            used[m] = true;
                            Debug.Log("DC : orderedList[" + l + "]: " + orderedList[l] + " --- holderItems[" + m + "]: " + _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder[m]);
                            count++;
                            Debug.Log("DC : count: " + count);
                            Debug.Log("DC : count " + count + "order list" + orderedList.Length + "holder items " + _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Count);
                            // Serves once count reaches either length. Since the lengths are equal
                            // this means every order entry found a holder value of its own.
                            if (count != _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Count && count != orderedList.Length)
                            {
                                // Partial match: stop scanning holder values for this order entry
                                // and move on to the next one.
                                break;
                            }
                            Debug.Log("DC : 6675");
                            // Runs before RemoveAt, so the combo text gets the order's index while
                            // it still points at this item.
                            ComboStuff(currentlyAvailableCustomers[i], j);
                            currentlyAvailableCustomers[i].orderItem[j].gameObject.SetActive(false);
                            // The tick goes on the order item's parent, which is read before the
                            // item leaves the list.
                            currentlyAvailableCustomers[i].EnableTickImage(currentlyAvailableCustomers[i].orderItem[j].transform.parent.gameObject);
                            currentlyAvailableCustomers[i].orderItem.RemoveAt(j);
                            count = 0;
                            currentlyAvailableCustomers[i].orderServingCount--;
                            currentCustomer = currentlyAvailableCustomers[i].gameObject;
                            currentCustomerPos = currentlyAvailableCustomers[i].transform.position;
                            // Unless progress counts per completed combo, every served item
                            // reports progress here. In that mode it is reported once instead,
                            // when orderServingCount reaches 0.
                            if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                            {
                                Debug.Log("DC : 8867");
                                Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, _HoldersDetails[0].holderNo[k].holderGO, currentlyAvailableCustomers[i]);
                            }
                            currentlyAvailableCustomers[i].RefillCustomerPatienceBar();
                            if (currentlyAvailableCustomers[i].orderServingCount == 0)
                            {
                                if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                {
                                    Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, _HoldersDetails[0].holderNo[k].holderGO, currentlyAvailableCustomers[i]);
                                }
                                currentlyAvailableCustomers[i].orderServingCount = 0;
                                currentlyAvailableCustomers[i].CallHappyAnimation();
                                currentlyAvailableCustomers[i].Settle();
                            }
                            // Resetting the holder to "empty" is what lets DrinkPrepareController
                            // pick it up for the next timer run.
                            _HoldersDetails[0].holderNo[k].isOccupied = "empty";
                            _HoldersDetails[0].holderNo[k].isInstGlass = false;
                            _HoldersDetails[0].holderNo[k].deliveryQueueItemsOfHolder = 0;
                            _HoldersDetails[0].holderNo[k].deliveryQueueItemsContentOfHolder.Clear();
                            // The object moves to 2 units above the customer over 0.5 s while
                            // shrinking to zero; ResetValues destroys it at 0.6 s, after both
                            // tweens end.
                            Vector3 offset = new Vector3(0f, 2f, 0f);
                            Vector3 targetPosition = currentCustomerPos + offset;
                            iTween.MoveTo(_HoldersDetails[0].holderNo[k].itemToDestroyOnServe.gameObject, iTween.Hash("position", targetPosition, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                            iTween.ScaleTo(_HoldersDetails[0].holderNo[k].itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                            ResetValues(_HoldersDetails[0].holderNo[k].itemToDestroyOnServe.gameObject);
                            if (_DrinkPrepareController.isLiquidAnimation)
                            {
                                // GenerateGlass adds the glass when the holder has
                                // childNoToInstantiate - 1 children, so the glass sits at that
                                // index with the product after it. DestroyImmediate removes the
                                // glass now rather than at frame end. CallGenerateGlass waits 1 s,
                                // past the product's 0.6 s destroy, so the count is back to
                                // childNoToInstantiate - 1 and a new glass is made.
                                UnityEngine.Object.DestroyImmediate(_HoldersDetails[0].holderNo[k].holderGO.gameObject.transform.GetChild(_DrinkPrepareController.childNoToInstantiate - 1).gameObject);
                                Debug.Log("DC : HOLDER CHILD COUNT :::" + _HoldersDetails[0].holderNo[k].holderGO.gameObject.transform.childCount);
                                StartCoroutine(_DrinkPrepareController.CallGenerateGlass());
                            }
                            // Returning at once keeps RemoveAt from disturbing the loops over
                            // orderItem.
                            return true;
                        }
                    }
                }
            }
            count = 0;
        }
        return false;
    }

    /// <summary>
    /// Turns combo tracking on, then lets _ComboController check for a combo and show its text for
    /// this customer's order at orderIndex.
    /// </summary>
    public void ComboStuff(CustomerController customer, int orderIndex)
    {
        Singleton<_ComboController>.Instance.isComboEnabled = true;
        Singleton<_ComboController>.Instance.CheckForCombo();
        Singleton<_ComboController>.Instance.ComboTxtEnable(customer, orderIndex);
    }

    public void ResetValues(GameObject obj)
    {
        StartCoroutine(DestroyGO(obj));
    }

    /// <summary>
    /// 0.6 s outlasts the 0.5 s move and scale tweens on the same object.
    /// </summary>
    private IEnumerator DestroyGO(GameObject obj)
    {
        yield return new WaitForSeconds(0.6f);
        UnityEngine.Object.Destroy(obj);
    }
}
