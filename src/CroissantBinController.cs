/*
 * Tapping a kitchen bin places one product. Unless the game is finished, OnMouseDown walks the
 * Holders in array order and skips any holder whose parent is inactive. A holder can take the
 * product only while its isOccupied string equals this bin's preReq, so bins chained through tag
 * and preReq fill a holder in a set order. Cooking items start a cook timer. Other ingredients go
 * under the holder's plate and are recorded by factoryID in the holder's delivery queue, so the
 * same ingredient cannot go on twice. Core ingredients first create the plate. InstantiateObject
 * does every placement.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tappable croissant kitchen ingredient bin. It places its product on the first active holder
/// whose state matches preReq.
/// </summary>
public class CroissantBinController : MonoBehaviour
{
    /// <summary>
    /// A holder accepts this bin only while isOccupied equals preReq, and tapping moves it on to
    /// tag.
    /// </summary>
    public string tag = string.Empty;
    public string preReq = string.Empty;
    public StoreItems _StoreItems;
    public HolderInfo[] Holders;
    public Transform productToInstantiate;
    /// <summary>
    /// This field hides the inherited Object.name, so InstantiateObject gives each clone this text
    /// rather than the bin's GameObject name.
    /// </summary>
    public string name;
    public bool isCookingItem = false;
    public bool isCoreIngredientAndNoCookingReq = false;
    public int factoryID;
    public bool isOrderMatters = false;
    public bool isToastBin = false;
    public GameObject itemToDestroyOnTap;
    public CroissantIceCreamController _CroissantIceCreamController;

    private void OnMouseDown()
    {
        Debug.Log("GAME IS FINISHED :::: " + CommonManager.gameIsFinished);
        if (!CommonManager.gameIsFinished)
        {
            for (int i = 0; i < Holders.Length; i++)
            {
                // Both later branches also need isOccupied to equal preReq, so a holder in any
                // other state is skipped and the loop tries the next one.
                if (Holders[i].transform.parent.gameObject.activeSelf)
                {
                    Transform product = null;
                    // A cooking item takes the holder and starts its own cook timer. Returning
                    // after one placement makes a tap fill only one holder.
                    if (isCookingItem && Holders[i].isOccupied == preReq)
                    {
                        Holders[i].isOccupied = tag;
                        // The sprite is set on productToInstantiate itself before cloning, so the
                        // new clone shows the upgraded look. The sprite is chosen from
                        // orderUpgradeSPR by the store item's CurrentUpgradeLevel.
                        if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                            productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                        product = InstantiateObject(productToInstantiate, Holders[i].transform);
                        CroissantCookingController PE = product.GetComponent<CroissantCookingController>();
                        PE.timer.SetActive(true);
                        PE.TimerSetUp();
                        PE.CookingHolderRef = Holders[i].transform;
                        SoundController.Instance.Cookingsound();
                        return;
                    }
                    HolderInfo holder = Holders[i];
                    if (!isCoreIngredientAndNoCookingReq)
                    {
                        if (Holders[i].isOccupied == preReq)
                        {
                            // This counts every tap on a holder in the matching state, including
                            // taps that the duplicate check below then turns away.
                            CurrencyController.Instance.UpdateAchievements(17, 1);
                            if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                            {
                                // Without isOrderMatters the holder keeps its state, so any number
                                // of different ingredients can be added in any order.
                                if (isOrderMatters)
                                    Holders[i].isOccupied = tag;
                                // The ingredient goes under the holder's first grandchild, not
                                // under the holder itself.
                                product = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
                                Destroy(itemToDestroyOnTap);
                                // The toast machine can be tapped again once its toast is used.
                                if (_CroissantIceCreamController != null)
                                {
                                    _CroissantIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                }
                                if (isToastBin)
                                {
                                    GetComponent<Collider2D>().enabled = false;
                                }

                                holder.deliveryQueueItemsOfHolder++;
                                // The recorded factoryID is read from the clone's
                                // IngredientController, not from this bin.
                                holder.deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
                                Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
                                SoundController.Instance.TapSound();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Core ingredients create the plate first. The croissant kitchen keeps the
                        // plate on the holder's BreakfastOrderController, as its cooking items do.
                        if (Holders[i].isOccupied == preReq)
                        {
                            Holders[i].isOccupied = tag;
                            // The new plate becomes the parent of the core ingredient.
                            Transform gmItem = Instantiate(Singleton<CommonManager>.Instance.emptyGOPlate2, Holders[i].transform);
                            product = InstantiateObject(productToInstantiate, gmItem.transform);
                            holder.deliveryQueueItemsOfHolder++;
                            holder.deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
                            Holders[i].transform.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = gmItem.gameObject;
                            Singleton<CommonManager>.Instance.JellyAnimation(product.gameObject);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports whether this bin's factoryID is already in the holder's list.
    /// </summary>
    public bool isIngrideintAlreadyPresent(List<int> list)
    {
        // Linear scan. For example, with factoryID 3 and the list [1, 3], it returns true at i =
        // 1. An empty list returns false.
        for (int i = 0; i < list.Count; i++)
        {
            if (factoryID == list[i])
            {
                return true;
            }
        }
        return false;
    }

    public Transform InstantiateObject(Transform child, Transform parent)
    {
        Transform gm = Instantiate(child, parent);
        // The offset comes from the prefab's PositionController, so every product lands at its own
        // fixed spot under whatever parent it gets. Rotation is reset to none.
        gm.localPosition = gm.GetComponent<PositionController>().pos;
        gm.localRotation = Quaternion.identity;
        gm.name = name;
        return gm;
    }
}
