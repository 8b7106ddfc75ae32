/*
 * Handles a tap on an ingredient bin by placing the bin's product onto the first active holder
 * whose isOccupied string equals preReq. Cooking items spawn a SteakCookingController with a
 * running timer and mark the holder with tag. Other ingredients are nested under the holder's
 * child containers and logged in its delivery count and content list, and they can move the
 * tutorial on. Core ingredients, outside the tutorial, first create a plate container. While the
 * steak gameplay tutorial is active, a bin acts only when the tutorial's current step equals
 * tutorialSTR.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SteakBinController : MonoBehaviour {

    /// <summary>
    /// Written into a holder's isOccupied after a placement, so it becomes the state the next bin's
    /// preReq must match. OnMouseDown reads this string field, which this class declares, not the
    /// GameObject tag.
    /// </summary>
    public string tag = string.Empty;
    /// <summary>
    /// State string a holder must currently carry before this bin may place onto it, compared with
    /// == against HolderInfo.isOccupied.
    /// </summary>
    public string preReq = string.Empty;

    public StoreItems _StoreItems;
    public HolderInfo[] Holders;
    public Transform productToInstantiate;

    /// <summary>
    /// Given as the name of each object spawned through InstantiateObject.
    /// </summary>
    public string name;
    /// <summary>
    /// Selects the cooking branch, whose product must carry a SteakCookingController with a timer.
    /// When false, isCoreIngredientAndNoCookingReq chooses between the plain ingredient branch and
    /// the plate-creating branch.
    /// </summary>
    public bool isCookingItem;
    public bool isCoreIngredientAndNoCookingReq;
    /// <summary>
    /// Compared with the entries of a holder's deliveryQueueItemsContentOfHolder to refuse a second
    /// copy of the same ingredient. The ID actually added to that list comes from the spawned
    /// IngredientController.
    /// </summary>
    public int factoryID;
    /// <summary>
    /// When true, a placed ingredient overwrites the holder's isOccupied with tag, so ingredients
    /// must follow a fixed chain. When false, the state stays as it is and only the duplicate check
    /// limits repeats.
    /// </summary>
    public bool isOrderMatters;
    public bool isOneTime;

    public bool isToastBin;
    /// <summary>
    /// Tutorial step name this bin answers to while the steak gameplay tutorial runs.
    /// </summary>
    public string tutorialSTR;

    /// <summary>
    /// Destroyed after each non-cooking placement in OnMouseDown.
    /// </summary>
    public GameObject itemToDestroyOnTap;
    public SteakIceCreamController _SteakIceCreamController;

    /// <summary>
    /// Ignored once CommonManager.gameIsFinished is set. Both branches walk Holders in array order,
    /// skip holders whose parent GameObject is inactive, and return after the first placement, so
    /// one tap fills at most one holder. If no holder matches, the tap does nothing.
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log("GAME IS FINISHED :::: " + CommonManager.gameIsFinished);
        if (!CommonManager.gameIsFinished)
        {
            if (GamePlayTutorialController.isSteakGPTutorialActive)
            {
                for (int i = 0; i < Holders.Length; i++)
                {
                    Debug.Log("IIII >>>>" + i);
                    if (Holders[i].transform.parent.gameObject.activeSelf)
                    {
                        Transform temp = null;
                        Debug.Log("IIIIIIIIII");
                        // When the holder matches but the tutorial step does not, the ingredient
                        // branch is not tried and the loop moves on to the next holder.
                        if (isCookingItem && Holders[i].isOccupied == preReq)
                        {
                            Debug.Log("GamePlayTutorialController.Instance.currentTutorial::" + GamePlayTutorialController.Instance.currentTutorial + ":: this.tutorialSTR" + tutorialSTR);
                            if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                            {



                                // Marking the holder before spawning means a later tap cannot
                                // place another cooking item here until the state is back to
                                // preReq, unless tag equals preReq.
                                Holders[i].isOccupied = tag;

                                // With an upgrade level above zero, the sprite on
                                // productToInstantiate itself is replaced before cloning, so the
                                // copy shows the upgraded look. For example, level 2 picks
                                // orderUpgradeSPR[2], while level 0 keeps the current sprite.
                                if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                                {
                                    productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                                }

                                // Awake on the new SteakCookingController has already copied
                                // TotalCookingTime into CookingTime, so TimerSetUp can start the
                                // countdown straight away.
                                temp = InstantiateObject(productToInstantiate, Holders[i].transform);
                                SteakCookingController temp1 = temp.GetComponent<SteakCookingController>();
                                temp1.timer.SetActive(true);
                                temp1.TimerSetUp();
                                Debug.Log("GamePlayTutorialController.isSteakTutorialActive ::: " + GamePlayTutorialController.isSteakTutorialActive);

                                // Hides the bin hint and fill highlight of whichever tutorial is
                                // running.
                                if (GamePlayTutorialController.isSteakTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.steakBinTutorial.SetActive(false);
                                    GamePlayTutorialController.Instance.steakBinFill.SetActive(false);

                                } else if (GamePlayTutorialController.isSOFTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.steakBinTutorial.SetActive(false);
                                    GamePlayTutorialController.Instance.steakBinFill.SetActive(false);
                                }

                                if (GamePlayTutorialController.isFishTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.fishBinFill.SetActive(false);
                                }
                                if (GamePlayTutorialController.isGreenTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.fishBinFill.SetActive(false);
                                }
                                // Records on the cooking item the cooking holder it sits on.
                                temp.GetComponent<SteakCookingController>().CookingHolderRef = Holders[i].transform;
                                Debug.Log("I :" + gameObject.name);
                                SoundController.Instance.Cookingsound();
                                // In the steak and fish tutorials, a placement also spawns
                                // customers through CreateCustomer(3) and refreshes the top bar
                                // count.
                                if (GamePlayTutorialController.isSteakTutorialActive || GamePlayTutorialController.isFishTutorialActive)
                                {
                                    Singleton<CommonManager>.Instance.CreateCustomer(3);
                                    Singleton<TopBarController>.Instance.UpdateCustomerCount();
                                }
                                
                                return;
                            }
                        }
                        else if (!isCoreIngredientAndNoCookingReq)
                        {
                            HolderInfo h = Holders[i];
                            Debug.Log("isCoreIngredientAndNoCookingReq");
                            // Besides the state match, the tutorial step must equal tutorialSTR.
                            // The duplicate check then refuses an ingredient whose factoryID is
                            // already in the holder's list.
                            if (Holders[i].isOccupied == preReq && GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                            {
                                Debug.Log("ADEeeeeeeeeellllllll");
                                if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                                {
                                    // Counts one step towards achievement 17 for each placed
                                    // ingredient.
                                    CurrencyController.Instance.UpdateAchievements(17, 1);
                                    if (isOrderMatters)
                                    {
                                        Holders[i].isOccupied = tag;
                                    }
                                    Debug.Log("isCoreIngredientAndNoCookingReq123");
                                    // Parsley goes directly under the holder's first child, while
                                    // every other ingredient goes one level deeper, under that
                                    // child's first child. Those containers must already exist, or
                                    // GetChild throws.
                                    if (tag== "parsley") {
                                        temp = InstantiateObject(productToInstantiate, h.transform.GetChild(0));
                                        Singleton<CommonManager>.Instance.JellyAnimation(h.transform.GetChild(0).gameObject);
                                    }
                                        
                                    else
                                    {
                                        temp = InstantiateObject(productToInstantiate, h.transform.GetChild(0).GetChild(0));
                                        Singleton<CommonManager>.Instance.JellyAnimation(h.transform.GetChild(0).gameObject);
                                    }

                                    // Each tutorial moves to its next step once the ingredient
                                    // lands, and only the first active flag in this chain is acted
                                    // on.
                                    if(GamePlayTutorialController.isParsleyBisqueTutorialActive)
                                    {
                                        GamePlayTutorialController.Instance.ChangeToServeBisqueTutorial();
                                        
                                    }
                                    else if(GamePlayTutorialController.isOnionTutorialActive)
                                    {
                                        GamePlayTutorialController.Instance.onionBinFill.SetActive(false);
                                        GamePlayTutorialController.Instance.ChangeToFriesBintutorial();
                                    }
                                    else if (GamePlayTutorialController.isFriesTutorialActive)
                                    {
                                        GamePlayTutorialController.Instance.friesBinFill.SetActive(false);
                                        GamePlayTutorialController.Instance.ChangeToServeSOFTutorial();
                                    }
                                    else if (GamePlayTutorialController.isGreenTutorialActive)
                                    {
                                        GamePlayTutorialController.Instance.ChangeToServerOrderGreenFish();
                                    }

                                    // After itemToDestroyOnTap is destroyed, the ice cream
                                    // controller's collider is switched back on when one is
                                    // assigned.
                                    Destroy(itemToDestroyOnTap);
                                    if (_SteakIceCreamController != null)
                                    {
                                        _SteakIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                    }

                                    // The holder's count and content list grow together. The ID
                                    // recorded is the spawned IngredientController's factoryID,
                                    // which later duplicate checks read.
                                    h.deliveryQueueItemsOfHolder++;
                                    h.deliveryQueueItemsContentOfHolder.Add(temp.GetComponent<IngredientController>().factoryID);
                                    Singleton<CommonManager>.Instance.JellyAnimation(h.transform.GetChild(0).gameObject);
                                    SoundController.Instance.TapSound();
                                    return;
                                }
                            }
                        }
                    }
                }
            } else {

                // Outside the tutorial no step check applies. Otherwise the same placement rules
                // hold, plus a branch for core ingredients.
                for (int i = 0; i < Holders.Length; i++)
                {
                    Debug.Log("IIII >>>>" + i);
                    if (Holders[i].transform.parent.gameObject.activeSelf)
                    {
                        Transform temp = null;

                        // Same cooking placement as the tutorial path, without the hint and
                        // customer side effects.
                        if (isCookingItem && Holders[i].isOccupied == preReq)
                        {
                            Holders[i].isOccupied = tag;

                            if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                            {
                                productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                            }

                            temp = InstantiateObject(productToInstantiate, Holders[i].transform);
                            SteakCookingController temp1 = temp.GetComponent<SteakCookingController>();
                            temp1.timer.SetActive(true);
                            temp1.TimerSetUp();
                            temp.GetComponent<SteakCookingController>().CookingHolderRef = Holders[i].transform;
                            Debug.Log("I :" + gameObject.name);
                            SoundController.Instance.Cookingsound();
                            return;
                        }
                        HolderInfo h = Holders[i];
                        // A cooking item that did not match above also reaches here, but the same
                        // preReq test fails again, so nothing is placed.
                        if (!isCoreIngredientAndNoCookingReq)
                        {
                            Debug.Log("isCoreIngredientAndNoCookingReq");
                            if (Holders[i].isOccupied == preReq)
                            {
                                Debug.Log("ADEeeeeeeeeellllllll");
                                if (!isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder))
                                {
                                    CurrencyController.Instance.UpdateAchievements(17, 1);
                                    if (isOrderMatters)
                                    {
                                        Holders[i].isOccupied = tag;
                                    }
                                    Debug.Log("isCoreIngredientAndNoCookingReq123");
                                    if (tag == "parsley")
                                    {
                                        temp = InstantiateObject(productToInstantiate, h.transform.GetChild(0));
                                        Singleton<CommonManager>.Instance.JellyAnimation(h.transform.GetChild(0).gameObject);
                                    }

                                    else
                                    {
                                        temp = InstantiateObject(productToInstantiate, h.transform.GetChild(0).GetChild(0));
                                        Singleton<CommonManager>.Instance.JellyAnimation(h.transform.GetChild(0).gameObject);
                                    }

                                    Destroy(itemToDestroyOnTap);
                                    if (_SteakIceCreamController != null)
                                    {
                                        _SteakIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
                                    }

                                    h.deliveryQueueItemsOfHolder++;
                                    h.deliveryQueueItemsContentOfHolder.Add(temp.GetComponent<IngredientController>().factoryID);
                                    SoundController.Instance.TapSound();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
                            Debug.Log("preReq >>>> " + preReq);
                            // A core ingredient starts a dish. An emptyGOPlate2 plate is created
                            // on the holder, the product goes inside it, and the plate is stored
                            // as the SteakOrderController's itemToDestroyOnServe, where cooked
                            // items with isNotFirstIngredient are later nested. No duplicate check
                            // runs here, because the switch to tag is what blocks a second tap.
                            if (Holders[i].isOccupied == preReq)
                            {
                                Debug.Log("First Time..");
                                Holders[i].isOccupied = tag;
                                Transform temp2 = Instantiate(Singleton<CommonManager>.Instance.emptyGOPlate2, Holders[i].transform);
                                temp = InstantiateObject(productToInstantiate, temp2.transform);
                                h.deliveryQueueItemsOfHolder++;
                                h.deliveryQueueItemsContentOfHolder.Add(temp.GetComponent<IngredientController>().factoryID);
                                Holders[i].GetComponent<SteakOrderController>().itemToDestroyOnServe = temp2.gameObject;
                                Singleton<CommonManager>.Instance.JellyAnimation(temp.gameObject);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the list in order, comparing this bin's factoryID with each entry. It returns true on
    /// the first match and false for an empty list. For example, factoryID 4 with the list [2, 4]
    /// returns true at index 1.
    /// </summary>
    public bool isIngrideintAlreadyPresent(List<int> list) {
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
    /// Clones child under parent and places it at the localPosition stored in the clone's
    /// PositionController, so the prefab must carry one. Rotation is reset, and the clone takes
    /// this bin's name field rather than the GameObject name.
    /// </summary>
    public Transform InstantiateObject(Transform child, Transform parent) {
        Transform t = Instantiate(child, parent);
        t.localPosition = t.GetComponent<PositionController>().pos;
        t.localRotation = Quaternion.identity;
        t.name = name;
        return t;
    }
}
