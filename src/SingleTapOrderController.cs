/*
 * Handles taps on a holder and checks whether its contents match a customer's order. OnMouseDown
 * asks CheckForOrderServing to find the first seated, non-leaving customer with an order item
 * whose ingredient IDs match the holder's items. On a match, that method updates the customer and
 * progress and records the customer's position. OnMouseDown then flies productList[0] toward that
 * position, shrinks it, destroys it shortly after and empties the holder. Update keeps a separate
 * tapping flag for presses that come within tapTime of each other, which this code only logs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingleTapOrderController : Singleton<SingleTapOrderController>
{
    public bool isClicked = false;
    public bool tapping = false;
    public bool isDontTrashOnDoubleTap = false;
    public bool isSingleItem = false;

    /// <summary>
    /// Time.time of the last press seen by Update while isClicked was set.
    /// </summary>
    public float LastTap;
    public float tapTime = 0.3f;

    /// <summary>
    /// Written by CheckForOrderServing on a match and read straight after by OnMouseDown as the
    /// target of the flying product.
    /// </summary>
    public Vector3 currentCustomerPos;

    public List<GameObject> productList;
    /// <summary>
    /// Match counter shared between CheckForOrderServing and OnMouseDown; it is reset to 0 before
    /// each order item is compared and after a match.
    /// </summary>
    public int count = 0;

    public SteakIceCreamController _SteakIceCreamController;
    public GameObject currentCustomer;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // isClicked is only true between OnMouseDown and OnMouseUp on this object, so presses
        // elsewhere are ignored.
        if (Input.GetMouseButtonDown(0) && isClicked == true)
        {
            if (tapping == false)
            {
                tapping = true;
                StartCoroutine(SingleTap());
            }

            // A second press less than tapTime (0.3 s) after the previous one clears tapping at
            // once; for example, presses at 1.00 s and 1.20 s give a gap of 0.2, so tapping goes
            // false.
            if (Time.time - LastTap < tapTime)
            {
                tapping = false;
            }
            LastTap = Time.time;
        }
    }

    IEnumerator SingleTap ()
    {
        // If no quick second press has cleared tapping, it is cleared here after tapTime anyway.
        yield return new WaitForSeconds(tapTime);       
        if (tapping == true)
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
        isClicked = true;
        
        if(!CommonManager.gameIsFinished)
        {
            // The holder data lives on a child object; its item list is what gets matched against
            // orders.
            HolderInfo holderInfo = gameObject.GetComponentInChildren<HolderInfo>();
            Debug.Log("TAPPING ::" + tapping);

            if (CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
            {
                // The product flies to 2 units above the customer's position while shrinking to
                // zero, both over 0.5 seconds.
                Vector3 offset = new Vector3(0, 2, 0);
                Vector3 endPos = currentCustomerPos + offset;
                iTween.MoveTo(productList[0].gameObject, iTween.Hash(
                  "position", endPos,
                  "time", 0.5f,
                  "easetype", iTween.EaseType.easeInOutBack,
                  "islocal", false));

                iTween.ScaleTo(productList[0].gameObject, iTween.Hash("scale", Vector3.zero,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeInBack,
                          "islocal", true));

                if (_SteakIceCreamController != null)
                {
                    _SteakIceCreamController.isMachineProcessing = false;
                    if (_SteakIceCreamController.isWorkingOnTap && _SteakIceCreamController._CommonTimerController.isBisqueTimer)
                    {
                        // The machine's collider is turned back on only when it both works on tap
                        // and uses the bisque timer.
                        _SteakIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                    }
                }
                if (_SteakIceCreamController != null && _SteakIceCreamController.isLiquidAnimation)
                {
                    // DestroyImmediate removes the child now, so the logged child count and
                    // CallGenerateGlass see the holder without it.
                    DestroyImmediate(gameObject.transform.GetChild(_SteakIceCreamController.childNoToInstantiate - 1).gameObject);
                    Debug.Log("HOLDER CHILD COUNT :::" + gameObject.transform.childCount);
                    StartCoroutine(_SteakIceCreamController.CallGenerateGlass());
                }
                // DestroyGO waits 0.6 seconds, just past the 0.5-second tweens, before destroying
                // the product.
                ResetValues(productList[0].gameObject);
                // The holder stops taking taps until something else enables its collider again.
                gameObject.GetComponent<Collider2D>().enabled = false;
                holderInfo.isOccupied = "empty";
                holderInfo.deliveryQueueItemsOfHolder = 0;

                holderInfo.deliveryQueueItemsContentOfHolder.Clear();
            }
            else
            {
                count = 0;
            }
        }
    }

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
    /// Returns true on the first match only, searching customers in list order and each customer's
    /// order items in order. A match needs equal lengths and every ordered ID paired with a
    /// different holder item, in any order. For holder {2,5} against order {5,2}, ID 5 pairs with
    /// holder slot 1, ID 2 with slot 0, count reaches 2 and the order is served. Two empty lists
    /// never match, because the inner loops do not run.
    /// </summary>
    public bool CheckForOrderServing(List<int> holderItems)  // method to check if the holder items are served to the right customer
    {
        Debug.Log("oye huay!");

        // A seated customer is considered only if not leaving.
        List<CustomerController> customerControllers = Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers; //customerController list

        for (int i = 0; i < customerControllers.Count; i++)
        {
            if (customerControllers[i].isOnSeat)
            {
                Debug.Log("123");

                if (customerControllers[i].isLeaving == false)
                {
                    Debug.Log("45");

                    int[] orderedList = new int[10];
                    for (int j = 0; j < customerControllers[i].orderItem.Count; j++)
                    {
                        count = 0;
                        orderedList = customerControllers[i].orderItem[j].GetComponent<ProductManager>().ingredientIDs;

                        Debug.Log("order list " + orderedList.Length + "holder item " + holderItems.Count);

                        if (holderItems.Count == orderedList.Length)
                        {
                            Debug.Log("556");

                            // Each holder item can match one order item only, so holder {1,1}
                            // against order {1,2} doesn't match.
                            bool[] used = new bool[holderItems.Count];
                            for (int k = 0; k < orderedList.Length; k++)
                            {
                                for (int l = 0; l < holderItems.Count; l++)
                                {
                                    Debug.Log("Before orderedList[" + k + "]: " + orderedList[k] + " ---  Before holderItems[" + l + "]: " + holderItems[l]);
                                    if (orderedList[k] == holderItems[l] && !used[l])
                                    {
                                        Debug.Log("orderedList[" + k + "]: " + orderedList[k] + " --- holderItems[" + l + "]: " + holderItems[l]);
                                        used[l] = true;
                                        count += 1;
                                        Debug.Log("count: " + count);
                                        Debug.Log("count " + count + "order list" + orderedList.Length + "holder items " + holderItems.Count);
                                        // Since the lengths are equal here, both tests hit
                                        // together, once every ordered ID has been paired.
                                        if (count == holderItems.Count || count == orderedList.Length)
                                        {
                                            Debug.Log("6675");

                                            // Runs before RemoveAt, so j still refers to the order
                                            // item being served.
                                            ComboStuff(customerControllers[i], j);
                                            customerControllers[i].orderItem[j].gameObject.SetActive(false);
                                            customerControllers[i].EnableTickImage(customerControllers[i].orderItem[j].transform.parent.gameObject);
                                            // The method returns right after this, so the index
                                            // shift from RemoveAt does not affect the loop.
                                            customerControllers[i].orderItem.RemoveAt(j);
                                            count = 0;
                                            customerControllers[i].orderServingCount--;
                                            currentCustomer = customerControllers[i].gameObject;
                                            currentCustomerPos = customerControllers[i].transform.position;
                                            // Progress is counted per served item, unless the
                                            // target type counts only finished customers; in that
                                            // case it is counted below, when orderServingCount
                                            // reaches 0.
                                            if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                            {
                                                Debug.Log("8867");

                                                Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, this.gameObject, customerControllers[i]);
                                            }
                                            customerControllers[i].RefillCustomerPatienceBar();
                                            if (customerControllers[i].orderServingCount == 0)
                                            {
                                                if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
                                                {
                                                    Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, this.gameObject, customerControllers[i]);
                                                }
                                                customerControllers[i].orderServingCount = 0;
                                                customerControllers[i].CallHappyAnimation();
                                                customerControllers[i].Settle();
                                            }
                                            return true;
                                        }
                                        // Each ordered ID takes at most one holder item, so the
                                        // search moves on to the next ordered ID.
                                        break;
                                    }
                                }
                            }
                        }
                        // The count is cleared so a partial match does not carry over to the
                        // customer's next order item.
                        count = 0;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Enables combo mode, checks for a combo, then shows the combo text for this customer and
    /// order index.
    /// </summary>
    public void ComboStuff(CustomerController customer, int orderIndex)    // method to check for combo when serving customer.
    {
        Singleton<_ComboController>.Instance.isComboEnabled = true;
        Singleton<_ComboController>.Instance.CheckForCombo();
        Singleton<_ComboController>.Instance.ComboTxtEnable(customer, orderIndex);
    }
    
}
