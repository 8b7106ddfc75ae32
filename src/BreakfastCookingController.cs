/*
 * Handles a cooked breakfast item sitting on a cooking holder. Clicking it either moves it onto a
 * serving tray or, once its Status is "burned", throws it in the bin. Start finds the
 * ServingHelper through the parent HolderInfo. OnMouseDown walks that helper's serving holders and
 * hands each candidate to CheckTrayAvailibility, which builds the visible serving object on the
 * tray and records it in the holder's delivery queue. Holder state is shared through string flags:
 * preReq must match a holder's isOccupied before the item fits, occupiedBy replaces it afterwards,
 * and the cooking holder is reset to "empty".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manage behaviour of raw material after getting cooked
/// For now its just slowly burns in given time
/// </summary>
public class BreakfastCookingController : MonoBehaviour
{
    // Use this as id to match
    public int ID;
    public string cookedSprPath;
    public string burnedSprPath;
    /// <summary>
    /// Value written into a serving holder's isOccupied once this item is placed on it, so that a
    /// following ingredient's preReq can match it.
    /// </summary>
    public string occupiedBy;
    /// <summary>
    /// Value a serving holder's isOccupied must equal, by plain string comparison, before this item
    /// can go on it.
    /// </summary>
    public string preReq;
    /// <summary>
    /// Only "pancake" and "egg" are distinguished here, and only when isServedWithPlate is set, to
    /// choose which plate prefab is created.
    /// </summary>
    public string cookingItemName;
    public ServingHelper _ServingHelper;
    /// <summary>
    /// Serving holder count cached once in Start; both click loops run up to this count.
    /// </summary>
    int holdersLength;
    /// <summary>
    /// When set, the serving object is stacked under the first child of the tray's existing
    /// itemToDestroyOnServe instead of in a new container.
    /// </summary>
    public bool isNotFirstIngredient;
    public bool isServedWithPlate;

    [SerializeField]
    float totalCookingTime;
    public float TotalCookingTime
    {
        get
        {
            return totalCookingTime;
        }

        set
        {
            totalCookingTime = value;
        }
    }

    [SerializeField]
    float cookingTime;
    public float CookingTime
    {
        get
        {
            return cookingTime;
        }

        set
        {
            cookingTime = value;
        }
    }

    [SerializeField]
    float burnTime;
    public float BurnTime
    {
        get
        {
            return burnTime;
        }

        set
        {
            burnTime = value;
        }
    }

    [SerializeField]
    string status;
    public string Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
        }
    }

    public CommonTimerController _CommonTimerController;
    public GameObject timer;
    public Transform CookingHolderRef;
    public string tutorialSTR;
    /// <summary>
    /// Most recently created serving transform; each layout branch of CheckTrayAvailibility sets it
    /// before it is positioned.
    /// </summary>
    Transform t;        //Temp

    void Awake()
    {
        // Starts the countdown value at the full configured duration, so TimerSetUp begins from
        // TotalCookingTime.
        CookingTime = TotalCookingTime;
    }

    // Use this for initialization
    void Start()
    {
        // Requires the parent to carry a HolderInfo; the serving holders searched on click come
        // from its ServingHelper.
        _ServingHelper = transform.parent.GetComponent<HolderInfo>()._ServingHelper;
        holdersLength = _ServingHelper.ServingHolders.Length;
    }

    private void OnMouseDown()
    {
        // Clicks do nothing once the game is finished.
        if (!CommonManager.gameIsFinished)
        {
            Debug.Log("1---holdersLength " + holdersLength);
            // Tutorial mode uses the same placement and disposal rules but places the item only
            // when the current tutorial step equals tutorialSTR, and then advances the tutorial.
            if (GamePlayTutorialController.isBreakfastTutorialActive)
            {
                for (int i = 0; i < holdersLength; i++)
                {
                    if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
                    {
                        Debug.Log("2");
                        // An unburnt item only tries holders whose isOccupied equals preReq;
                        // CheckTrayAvailibility also demands Status "cooked", so an item still
                        // cooking is not placed.
                        if (_ServingHelper.ServingHolders[i].isOccupied == preReq && Status != "burned")
                        {
                            Debug.Log("3");
                            if ((GamePlayTutorialController.Instance.currentTutorial == tutorialSTR) && CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                            {
                                Debug.Log("4");
                                // Next tutorial step: the pancake tutorial leads to adding syrup,
                                // the egg tutorial without pancake leads to serving the egg, and
                                // neither leads to adding toast.
                                if (GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToAddSyrupTutorial(GamePlayTutorialController.Instance.putInTrayTutorial);
                                }
                                else if (GamePlayTutorialController.Instance.isEggTutorialActive && !GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToServeEggTutorial(GamePlayTutorialController.Instance.putInTrayTutorial);
                                }
                                else if (!GamePlayTutorialController.Instance.isEggTutorialActive && !GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToAddToastTut(GamePlayTutorialController.Instance.putInTrayTutorial);
                                }
                                _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                                transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                                // Destroy takes effect after the current frame, and break stops
                                // the loop so the item lands on one tray only.
                                Destroy(this.gameObject);
                                break;
                            }
                        }
                        else if (Status == "burned")
                        {
                            // A burned item fails the first test on every holder, so it is binned
                            // as soon as any active serving holder is reached, freeing the cooking
                            // holder and playing the bin animation and sound.
                            if (MyUtils.GetBool("isBurnTutorialActive"))
                            {
                                GamePlayTutorialController.Instance.FinishBurnTutorial();
                            }
                            transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                            Debug.Log("Tag Check karo : " + transform.parent.tag);
                            DustBinController.Instance.CallDustBinAnim();
                            // Only the tutorial branch reports the burn to
                            // CheckForLevelCompletion.
                            Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
                            Destroy(this.gameObject);
                            SoundController.Instance.BinSound();
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < holdersLength; i++)
                {
                    if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
                    {
                        Debug.Log("_ServingHelper.ServingHolders [i].isOccupied :: " + _ServingHelper.ServingHolders[i].isOccupied + ":: preReq :: " + preReq);
                        if (_ServingHelper.ServingHolders[i].isOccupied == preReq && Status != "burned")
                        {
                            Debug.Log("3");

                            // Outside the tutorial the item goes to the first active holder for
                            // which CheckTrayAvailibility succeeds.
                            if (CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                            {
                                Debug.Log("4");
                                _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                                transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                                Destroy(this.gameObject);
                                break;
                            }
                        }
                        else if (Status == "burned")
                        {
                            // If the saved burn tutorial flag is still on when a burned item is
                            // binned, the burn tutorial is closed.
                            if (MyUtils.GetBool("isBurnTutorialActive"))
                            {
                                GamePlayTutorialController.Instance.FinishBurnTutorial();
                            }
                            transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                            Debug.Log("Tag Check karo : " + transform.parent.tag);
                            DustBinController.Instance.CallDustBinAnim();
                            Destroy(this.gameObject);
                            SoundController.Instance.BinSound();
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invoked by holder question after the Raw material is removed
    /// </summary>
    public bool CheckTrayAvailibility(HolderInfo holderInfoo)
    {
        Debug.Log("Checking..." + "->" + gameObject.name);
        // A holder whose parent object is inactive is rejected, and the method returns false.
        if (holderInfoo.transform.parent.gameObject.activeSelf)
        {
            Debug.Log("Checking1..." + "->" + holderInfoo.name + " --- " + holderInfoo.isOccupied + " --- " + preReq);
            if (holderInfoo.isOccupied == preReq // If empty and status is cooked, first condition will prevent from taking after burnt
                                         && Status == "cooked")
            {
                Debug.Log("Checking2..." + "->" + gameObject.name);
                // On success the holder is marked with occupiedBy, then one of three layouts
                // builds the serving object from holderInfoo.servingGO.
                holderInfoo.isOccupied = occupiedBy;
                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true; // pcod check
                if (isNotFirstIngredient)
                {
                    // Adds onto the food already on the tray, so itemToDestroyOnServe must already
                    // have a child from an earlier ingredient; the order controller's animator
                    // becomes that child's.
                    t = Instantiate(holderInfoo.servingGO, holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.transform.GetChild(0).transform); // Create after instantiating
                    Debug.Log("T1 : " + t.name);
                    holderInfoo.GetComponent<BreakfastOrderController>().animator = holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.transform.GetChild(0).GetComponent<Animator>();
                }
                else if (isServedWithPlate)
                {
                    // Plated items get a plate container from CommonManager, emptyGOPlate1 for
                    // pancake and emptyGOPlate2 for egg; the container becomes
                    // itemToDestroyOnServe, so serving removes plate and food together.
                    if (cookingItemName == "pancake")
                    {
                        Debug.Log("Cooking Controller Pan Cake");
                        var emptyGO = Instantiate(CommonManager.Instance.emptyGOPlate1, holderInfoo.transform);
                        t = Instantiate(holderInfoo.servingGO, emptyGO.transform); // Create after instantiating
                        Debug.Log("Cooking Controller Pan Cake111");
                        holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.transform.gameObject;

                        if (t.GetComponentInParent<Animator>())
                        {
                            Debug.Log("Cooking Controller Pan Cake222");
                            holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponentInParent<Animator>();
                        }
                    }
                    else if (cookingItemName == "egg")
                    {
                        var emptyGO = Instantiate(CommonManager.Instance.emptyGOPlate2, holderInfoo.transform);
                        t = Instantiate(holderInfoo.servingGO, emptyGO.transform); // Create after instantiating
                        holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.transform.gameObject;

                        if (t.GetComponentInParent<Animator>())
                        {
                            holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponentInParent<Animator>();
                        }
                    }
                }
                else
                {
                    // Default layout: a plain emptyGO container under the holder, with the
                    // animator taken from the serving object itself rather than a parent.
                    var emptyGO = Instantiate(CommonManager.Instance.emptyGO, holderInfoo.transform);
                    t = Instantiate(holderInfoo.servingGO, emptyGO.transform); // Create after instantiating
                    holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.transform.gameObject;

                    if (t.GetComponent<Animator>())
                    {
                        holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponent<Animator>();
                    }
                } // Arrange in Shape

                // The local offset comes from the PositionController on the servingGO prefab, so
                // each holder places its serving at its own preset position.
                t.localPosition = holderInfoo.servingGO.gameObject.GetComponent<PositionController>().pos;
                t.localRotation = Quaternion.identity;
                Singleton<CommonManager>.Instance.JellyAnimation(t.transform.parent.gameObject);
                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true; // pcod check

                // Each placement increments the holder's delivery count and appends the serving
                // object's factoryID, so two placements leave a count of 2 and two IDs in
                // placement order.
                holderInfoo.deliveryQueueItemsOfHolder++;
                holderInfoo.deliveryQueueItemsContentOfHolder.Add(t.GetComponent<IngredientController>().factoryID);
                Debug.Log("QUEUE 222 LENGTH ::: " + holderInfoo.deliveryQueueItemsContentOfHolder.Count);
                return true;
            }
        }
        // Reached when the tray's parent is inactive, the holder does not show preReq, or the item
        // is not "cooked".
        return false;
    }

    /// <summary>
    /// Pops the timer in with a 0.3 s ease-out-back scale unless insta-cook is active, then runs
    /// the countdown for CookingTime as a coroutine on the timer component, so it depends on that
    /// object staying active.
    /// </summary>
    public void TimerSetUp()
    {
        if (!BoostController.isInstaCookActive)
        {
            iTween.ScaleTo(_CommonTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        _CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(CookingTime));
    }
}
