/*
 * Places this bin's product on the first active holder whose occupancy string matches a
 * prerequisite, records the product's factory ID in that holder's delivery queue, and plays tap
 * feedback. It has three paths: a cooking item spawns an object that starts its own timer; a
 * non-core ingredient accepts any of four holder states and rejects duplicates; a core item either
 * adds a topping or creates a fresh base container. The isOccupied strings on HolderInfo are the
 * shared state that the cooking and ice cream controllers also read and write. InstantiateObject
 * positions each spawned copy from its PositionController and renames it.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class ValentineBinController : MonoBehaviour
{
    /// <summary>
    /// tag is written into a holder's isOccupied when this item takes that holder; preReq to
    /// preReq4 are the occupancy values a holder must currently have to accept the item.
    /// </summary>
    public string tag = string.Empty, preReq = string.Empty, preReq2 = string.Empty, preReq3 = string.Empty, preReq4 = string.Empty;
    public HolderInfo[] Holders;
    public Transform productToInstantiate;
    public string name;
    public Vector3 emptyGOScale = new Vector3(1, 1, 1);
    public bool isCookingItem, isCoreIngredientAndNoCookingReq;
    public int factoryID;
    public bool isOrderMatters, isOneTime, isOneTimeTopping, isOneTimeBurgerBun, isOneTimePatty, isToppingPresent, isToppingItem;
    public string tutorialSTR;

    public ValentineIceCreamController _ValentineIceCreamController;
    public GameObject itemToDestroyOnTap;
    Transform emptyGO;

    private void OnMouseDown()
    {
        Debug.Log("GAME IS FINISHED :::: " + CommonManager.gameIsFinished);
        // Taps are ignored once the game is finished.
        if (CommonManager.gameIsFinished)
            return;
        // Holders are scanned in array order, and the first one that accepts the item ends the
        // method, so at most one holder is filled per tap.
        for (int i = 0; i < Holders.Length; i++)
        {
            Debug.Log("IIII >>>>" + i);
            // A holder counts only while its parent object is active, so inactive stations are
            // skipped.
            if (Holders[i].transform.parent.gameObject.activeSelf)
            {
                Transform inst = null;

                // If isCookingItem is set but this holder's state does not match preReq, control
                // falls through to the ingredient branches below for the same holder.
                if (isCookingItem && Holders[i].isOccupied == preReq)
                {
                    // The holder is marked before spawning, so a later tap no longer sees preReq
                    // there.
                    Holders[i].isOccupied = tag;
                    inst = InstantiateObject(productToInstantiate, Holders[i].transform);

                    // The product prefab is expected to carry a CookingController; its timer
                    // object is shown and started straight away.
                    CookingController _CookingController = inst.GetComponent<CookingController>();
                    _CookingController.timer.SetActive(true);
                    _CookingController.TimerSetUp();

                    inst.GetComponent<CookingController>().CookingHolderRef = Holders[i].transform;

                    Debug.Log("I :" + gameObject.name);

                    SoundController.Instance.Cookingsound();
                    return;
                }

                HolderInfo holder = Holders[i];

                // A non-core ingredient can go onto any of four base states, so one item can top
                // several different bases.
                if (!isCoreIngredientAndNoCookingReq)
                {
                    Debug.Log("isCoreIngredientAndNoCookingReq");

                    Debug.Log("Holder[i] :::::: " + Holders[i].isOccupied + ":::: preReqVal" + preReq);
                    Debug.Log("Holder[i] :::::: " + Holders[i].isOccupied + ":::: preReqVal" + preReq2);
                    Debug.Log("Holder[i] :::::: " + Holders[i].isOccupied + ":::: preReqVal" + preReq3);
                    Debug.Log("Holder[i] :::::: " + Holders[i].isOccupied + ":::: preReqVal" + preReq4);

                    if (Holders[i].isOccupied == preReq || Holders[i].isOccupied == preReq2 || Holders[i].isOccupied == preReq3 || Holders[i].isOccupied == preReq4)
                    {
                        Debug.Log("ADEeeeeeeeeellllllll");
                        // Duplicate guard: a holder whose list already contains this component's
                        // factoryID rejects the item.
                        if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                        {
                            // The holder's state advances to tag only when order matters;
                            // otherwise it keeps its value, so later items still see the same
                            // prerequisite.
                            if (isOrderMatters)
                            {
                                Holders[i].isOccupied = tag;//dont remove
                            }
                            Debug.Log("isCoreIngredientAndNoCookingReq123");
                            // Without a linked machine, the item is parented under the holder's
                            // first grandchild (child 0 of child 0).
                            if (_ValentineIceCreamController == null)
                            {
                                inst = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
                            }
                            if (_ValentineIceCreamController != null)
                            {
                                // With a linked machine, the item goes in a new container scaled
                                // by emptyGOScale. This bin's collider is turned off and the
                                // machine's is turned back on. The holder's animator is then
                                // pointed at the container.
                                emptyGO = Instantiate(CommonManager.Instance.emptyGO, Holders[i].transform);
                                emptyGO.transform.localScale = emptyGOScale;
                                inst = InstantiateObject(productToInstantiate, emptyGO.transform);

                                gameObject.GetComponent<Collider2D>().enabled = false;
                                _ValentineIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                Holders[i].GetComponent<ValentineOrderController>().animator = emptyGO.GetComponent<Animator>();
                            }

                            // Removes the object registered for removal on tap;
                            // ValentineIceCreamController.CreateIceCream sets it in gingerbread
                            // mode.
                            Destroy(itemToDestroyOnTap);
                            holder.deliveryQueueItemsOfHolder++;
                            // The ID added comes from the spawned copy's IngredientController, not
                            // from this component's factoryID used in the duplicate check.
                            holder.deliveryQueueItemsContentOfHolder.Add(inst.GetComponent<IngredientController>().factoryID);

                            if (_ValentineIceCreamController == null)
                            {
                                CommonManager.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
                            }
                            else if (_ValentineIceCreamController != null)
                            {
                                // The container becomes what serving destroys, and the holder's
                                // collider is enabled so the order can be tapped.
                                Holders[i].GetComponent<ValentineOrderController>().itemToDestroyOnServe = emptyGO.gameObject;
                                Holders[i].GetComponent<Collider2D>().enabled = true;
                                CommonManager.Instance.JellyAnimation(emptyGO.gameObject);
                            }


                            SoundController.Instance.TapSound();
                            return;
                        }
                    }
                }
                else if (isToppingItem)
                {

                    // A topping is accepted only on exactly preReq.
                    if (Holders[i].isOccupied == preReq)
                    {
                        if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                        {
                            if (isOrderMatters)
                            {
                                Holders[i].isOccupied = tag;//dont remove
                            }

                            inst = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));

                            Destroy(itemToDestroyOnTap);
                            holder.deliveryQueueItemsOfHolder++;
                            holder.deliveryQueueItemsContentOfHolder.Add(inst.GetComponent<IngredientController>().factoryID);

                            CommonManager.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);

                            SoundController.Instance.TapSound();

                            return;
                        }
                    }
                }
                else
                {
                    Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
                    Debug.Log("preReq >>>> " + preReq);
                    // First-time base: tag is written whatever isOrderMatters is, and there is no
                    // duplicate check or tap sound. The holder must have an OrderController here
                    // rather than a ValentineOrderController.
                    if (Holders[i].isOccupied == preReq)
                    {
                        Debug.Log("First Time..");
                        Holders[i].isOccupied = tag;//dont remove
                        var tempParent = Instantiate(CommonManager.Instance.emptyGO, Holders[i].transform);
                        tempParent.transform.localScale = emptyGOScale;
                        inst = InstantiateObject(productToInstantiate, tempParent.transform);

                        holder.deliveryQueueItemsOfHolder++;
                        holder.deliveryQueueItemsContentOfHolder.Add(inst.GetComponent<IngredientController>().factoryID);

                        Holders[i].GetComponent<OrderController>().itemToDestroyOnServe = tempParent.gameObject;

                        // The jelly effect runs on the spawned item itself rather than on its
                        // container.
                        CommonManager.Instance.JellyAnimation(inst.gameObject);

                        return;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Linear search for this component's factoryID; an empty list returns false. Example:
    /// factoryID 5 with list [2, 5] returns true at index 1.
    /// </summary>
    public bool isIngrideintAlreadyPresent(List<int> list)
    {
        Debug.Log("LIST COUNT ::: " + list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            if (factoryID == list[i])
            {
                Debug.Log("Factory ID :::: " + factoryID + ":::: list[" + i + "]:::::" + list[i]);
                return true;
            }
            else
            {
                Debug.Log("Factory ID 123 ::: " + factoryID + ":::: list[" + i + "]:::::" + list[i]);
            }
        }

        return false;
    }

    /// <summary>
    /// The prefab must have a PositionController, whose pos becomes the local position. Rotation is
    /// reset, and the copy takes this component's name field.
    /// </summary>
    public Transform InstantiateObject(Transform child, Transform parent)
    {
        var inst = Instantiate(child, parent);
        inst.localPosition = inst.GetComponent<PositionController>().pos;
        inst.localRotation = Quaternion.identity;
        inst.name = name;
        return inst;
    }
}
