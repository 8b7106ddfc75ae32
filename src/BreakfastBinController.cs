/*
 * Handles a tap on a breakfast ingredient or cooking bin. It looks for the first active holder
 * whose isOccupied string equals this bin's preReq, puts a new product there and returns. Cooking
 * bins spawn an item with a running cooking timer. Other bins add an ingredient to the holder's
 * delivery queue, skipping one that is already present, and bins flagged
 * isCoreIngredientAndNoCookingReq lay down a fresh plate with the item on it. During the breakfast
 * tutorial, only the bin whose tutorialSTR matches the current step acts, core-ingredient bins do
 * nothing, and each success advances the tutorial hints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BreakfastBinController : MonoBehaviour
{
    /// <summary>
    /// Written into a holder's isOccupied when this bin acts, so any bin whose preReq equals this
    /// value can then act on that holder.
    /// </summary>
    public string tag = string.Empty;
    /// <summary>
    /// A holder can take this bin's product only while its isOccupied equals this value.
    /// </summary>
    public string preReq = string.Empty;
    public StoreItems _StoreItems;
    public HolderInfo[] Holders;
    public Transform productToInstantiate;
    /// <summary>
    /// Given to each spawned product as its GameObject name in InstantiateObject.
    /// </summary>
    public string name;
    public bool isCookingItem = false;
    public bool isCoreIngredientAndNoCookingReq = false;
    /// <summary>
    /// Checked against a holder's delivery-queue contents so the same ingredient isn't added twice.
    /// </summary>
    public int factoryID;
    /// <summary>
    /// When set, adding this ingredient also moves the holder's isOccupied to tag, which gates the
    /// step that follows.
    /// </summary>
    public bool isOrderMatters = false;
    public bool isOneTime = false;
    public bool isToastBin = false;
    public string tutorialSTR;
    /// <summary>
    /// Destroyed whenever an ingredient is added, in both the tutorial path and the normal path.
    /// </summary>
    public GameObject itemToDestroyOnTap;
    public BreakfastIceCreamController _BreakfastIceCreamController;

    private void OnMouseDown()
    {
        Debug.Log("GAME IS FINISHED :::: " + CommonManager.gameIsFinished);
        // Taps do nothing once the level has ended.
        if (!CommonManager.gameIsFinished)
        {
            if (GamePlayTutorialController.isBreakfastTutorialActive)
            {
                // Holders are tried in array order, and each success returns, so a tap fills at
                // most one holder.
                for (int i = 0; i < Holders.Length; i++)
                {
                    Debug.Log("IIII >>>>" + i);
                    // Holders whose parent object is inactive are skipped.
                    if (Holders[i].transform.parent.gameObject.activeSelf)
                    {
                        Transform product = null;
                        Debug.Log("IIIIIIIIII");
                        // Cooking step: the holder must be in the preReq state, and in the
                        // tutorial the current step must also match tutorialSTR.
                        if (isCookingItem && Holders[i].isOccupied == preReq)
                        {
                            Debug.Log("GamePlayTutorialController.Instance.currentTutorial::" + GamePlayTutorialController.Instance.currentTutorial + ":: this.tutorialSTR" + tutorialSTR);
                            if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                            {
                                Holders[i].isOccupied = tag;
                                // If the store item for this bin has an upgrade level above 0, the
                                // prefab's sprite is swapped to the upgrade sprite at that index
                                // before instantiating, so the copy starts with it. For level 2
                                // that is orderUpgradeSPR[2].
                                if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                                    productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                                product = InstantiateObject(productToInstantiate, Holders[i].transform);
                                // Shows and starts the spawned item's cooking timer right away.
                                BreakfastCookingController PE = product.GetComponent<BreakfastCookingController>();
                                PE.timer.SetActive(true);
                                PE.TimerSetUp();

                                // Hides the hint and fill for whichever cooking tutorial is
                                // running, checking pancake first and egg otherwise. The egg-toast
                                // hint is hidden separately, based on a saved flag.
                                if (GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                                {

                                    GamePlayTutorialController.Instance.panCakeBinTutorial.SetActive(false);
                                    GamePlayTutorialController.Instance.panCakeBinFill.SetActive(false);
                                }
                                else if (!GamePlayTutorialController.Instance.isPanCakeTutorialActive && GamePlayTutorialController.Instance.isEggTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.eggBinTutorial.SetActive(false);
                                    GamePlayTutorialController.Instance.eggBinFill.SetActive(false);
                                  
                                }
                                if (MyUtils.GetBool("isEggToastTutorialActive"))
                                {
                                    GamePlayTutorialController.Instance.eggBinToastTutorial.SetActive(false);
                                    GamePlayTutorialController.Instance.eggBinFill.SetActive(false);
                                }
                                product.GetComponent<BreakfastCookingController>().CookingHolderRef = Holders[i].transform;
                                Debug.Log("I :" + gameObject.name);
                                SoundController.Instance.Cookingsound();
                                // During the pancake tutorial, the cook also brings in a customer
                                // through CreateCustomer(3) and counts it on the top bar.
                                if (GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                                {
                                    Singleton<CommonManager>.Instance.CreateCustomer(3);
                                    Singleton<TopBarController>.Instance.UpdateCustomerCount();
                                }
                                return;
                            }
                        }
                        else
                         
                            if(!isCoreIngredientAndNoCookingReq)
                        {
                            // Reached by non-cooking bins and by cooking bins whose holder failed
                            // the preReq test. Cooking bins fail the same test again below and
                            // move on to the next holder.
                            HolderInfo holder = Holders[i];
                            Debug.Log("isCoreIngredientAndNoCookingReq");
                            if (Holders[i].isOccupied == preReq)
                            {
                                if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                                {


                                    Debug.Log("ROWaaaaaaaaannnnnnnn");
                                    // Skips a holder that already holds this ingredient, so repeat
                                    // taps don't stack copies, and the loop tries the next holder.
                                    if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                                    {
                                        // Counts one ingredient placement toward achievement 17.
                                        CurrencyController.Instance.UpdateAchievements(17, 1);
                                        if (isOrderMatters)
                                            Holders[i].isOccupied = tag;
                                        Debug.Log("isCoreIngredientAndNoCookingReq123");
                                     // Ingredients are parented to the holder's first child's
                                     // first child, which must exist.
                                     product = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
                                        // Toast bins move the tutorial to the toast serving step
                                        // and other ingredient bins to the breakfast serving step.
                                        // Both calls pass the syrup-bin hint object.
                                        if (!isToastBin)
                                        {
                                            GamePlayTutorialController.Instance.ChangeToServeOrderBreakfast(GamePlayTutorialController.Instance.syrupBinTutorial);
                                        }
                                        else if (isToastBin)
                                        {
                                            GamePlayTutorialController.Instance.ChangeToServeOrderToast(GamePlayTutorialController.Instance.syrupBinTutorial);
                                        }
                                        Destroy(itemToDestroyOnTap);
                                        if (_BreakfastIceCreamController != null)
                                        {
                                            _BreakfastIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                        }

                                        // The queue count and the content list grow together. The
                                        // list stores the product's
                                        // IngredientController.factoryID, which later taps check
                                        // through isIngrideintAlreadyPresent.
                                        holder.deliveryQueueItemsOfHolder++;
                                        holder.deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
                                        Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
                                        SoundController.Instance.TapSound();
                                        return;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal play follows the same rules, without the tutorialSTR check or hint
                // updates.
                for (int i = 0; i < Holders.Length; i++)
                {
                    Debug.Log("IIII >>>>" + i);
                    if (Holders[i].transform.parent.gameObject.activeSelf)
                    {
                        Transform product = null;
                        if (isCookingItem && Holders[i].isOccupied == preReq)
                        {
                            Holders[i].isOccupied = tag;
                            if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                                productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                            product = InstantiateObject(productToInstantiate, Holders[i].transform);
                            BreakfastCookingController PE = product.GetComponent<BreakfastCookingController>();
                            PE.timer.SetActive(true);
                            PE.TimerSetUp();


                            product.GetComponent<BreakfastCookingController>().CookingHolderRef = Holders[i].transform;
                            Debug.Log("I :" + gameObject.name);
                            SoundController.Instance.Cookingsound();
                            
                            return;
                        }
                        // Reached by non-cooking bins and by cooking bins whose holder failed the
                        // preReq test. The latter fail the same test again on either branch below,
                        // so they move on to the next holder.
                        HolderInfo holder = Holders[i];
                        if (!isCoreIngredientAndNoCookingReq)
                        {
                            Debug.Log("isCoreIngredientAndNoCookingReq");
                            if (Holders[i].isOccupied == preReq)
                            {


                                Debug.Log("ROWaaaaaaaaannnnnnnn");
                                if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                                {
                                    CurrencyController.Instance.UpdateAchievements(17, 1);
                                    if (isOrderMatters)
                                        Holders[i].isOccupied = tag;
                                    Debug.Log("isCoreIngredientAndNoCookingReq123");
                                    product = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
                                    Destroy(itemToDestroyOnTap);
                                    if (_BreakfastIceCreamController != null)
                                    {
                                        _BreakfastIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                    }
                                    // A toast bin turns off its own collider after one placement,
                                    // so further taps on it no longer reach OnMouseDown.
                                    if (isToastBin)
                                    {
                                        GetComponent<Collider2D>().enabled = false;
                                    }

                                    holder.deliveryQueueItemsOfHolder++;
                                    holder.deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
                                    Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
                                    SoundController.Instance.TapSound();
                                    return;
                                }

                            }
                        }
                        else
                        {
                            Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
                            Debug.Log("preReq >>>> " + preReq);
                            // Core-ingredient step: puts an empty plate prefab from CommonManager
                            // on the holder and the product on that plate. It then hands the plate
                            // to the holder's BreakfastOrderController as itemToDestroyOnServe.
                            if (Holders[i].isOccupied == preReq)
                            {
                                Debug.Log("First Time..");
                                Holders[i].isOccupied = tag;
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
    }

    /// <summary>
    /// Does a linear scan of the holder's content list for this bin's factoryID, and an empty list
    /// gives false. For example, factoryID 4 with the list [2, 4] returns true at index 1.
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
    /// The spawned copy needs a PositionController, which supplies its local position. Rotation is
    /// reset to identity relative to the parent, and the copy is named after this bin's name field.
    /// </summary>
    public Transform InstantiateObject(Transform child, Transform parent)
    {
        Transform gm = Instantiate(child, parent);
        gm.localPosition = gm.GetComponent<PositionController>().pos;
        gm.localRotation = Quaternion.identity;
        gm.name = name;
        return gm;
    }
}
