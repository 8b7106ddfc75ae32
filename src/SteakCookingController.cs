/*
 * Drives a cooking item that a bin spawned onto a cooking holder, covering the countdown it starts
 * and the tap that moves it on. Awake copies the configured total time into CookingTime before
 * TimerSetUp uses it, and Start finds the ServingHelper through the parent HolderInfo. On tap, a
 * cooked item is served onto the first active serving holder whose state matches preReq. Serving
 * builds the item's visual under a container there and logs it in that holder's delivery queue,
 * while a burned item is thrown away and its cooking holder freed. In the steak gameplay tutorial,
 * serving also needs the current step to equal tutorialSTR and moves the tutorial on.
 */
using System;
using UnityEngine;

public class SteakCookingController : MonoBehaviour {

    public int ID;
    public string cookedSprPath;
    public string burnedSprPath;
    /// <summary>
    /// State written into the serving holder after a successful serve. The serving holder must show
    /// preReq first.
    /// </summary>
    public string occupiedBy;
    public string preReq;
    public string cookingItemName;
    public ServingHelper _ServingHelper;
    private int holdersLength;
    /// <summary>
    /// When set, the cooked item is added into the container already stored in the holder's
    /// SteakOrderController.itemToDestroyOnServe, such as the plate a core-ingredient bin creates,
    /// instead of a new container.
    /// </summary>
    public bool isNotFirstIngredient;
    /// <summary>
    /// Used only when isNotFirstIngredient is false. cookingItemName "steak" takes emptyGOPlate1
    /// and "fish" takes emptyGOPlate2.
    /// </summary>
    public bool isServedWithPlate;

    [SerializeField]
    private float totalCookingTime;
    [SerializeField]
    private float cookingTime;
    [SerializeField]
    private float burnTime;
    [SerializeField]
    private string status;

    public CommonTimerController _CommonTimerController;
    public GameObject timer;
    public Transform CookingHolderRef;
    public string tutorialSTR;
    private Transform temp;

    public float TotalCookingTime {
        get {
            return totalCookingTime;
        }

        set {
            totalCookingTime = value;
        }
    }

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

    /// <summary>
    /// Runs as soon as the bin instantiates this object, so CookingTime is already set when the bin
    /// calls TimerSetUp next.
    /// </summary>
    void Awake () {
        CookingTime = TotalCookingTime;
    }

    /// <summary>
    /// Runs later than Awake. The serving holder count is cached once here and used as the loop
    /// bound on every tap, and the parent must carry a HolderInfo.
    /// </summary>
    void Start()
    {
        _ServingHelper = transform.parent.GetComponent<HolderInfo>()._ServingHelper;
        holdersLength = _ServingHelper.ServingHolders.Length;
    }

    /// <summary>
    /// The loop returns after the first serve or discard. A cooked item facing a holder in the
    /// wrong state, or an item still cooking, does nothing and the loop goes on. A burned item is
    /// discarded at the first active serving holder whatever that holder's state, and stays in
    /// place if none is active.
    /// </summary>
    void OnMouseDown() {
        if (!CommonManager.gameIsFinished)
        {
            Debug.Log("1---holdersLength " + (holdersLength));

            if (GamePlayTutorialController.isSteakGPTutorialActive)
            {
                for (int i = 0; i < holdersLength; i++)
                {
                    if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
                    {
                        Debug.Log("2");
                        if (_ServingHelper.ServingHolders[i].isOccupied == preReq && Status != "burned")
                        {
                            Debug.Log("3");
                            // CheckTrayAvailibility both tests and performs the serve, so in the
                            // tutorial it runs only once the step check passes.
                            if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR && CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                            {
                                Debug.Log("4");
                                if (GamePlayTutorialController.isSteakTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToServeSteakTutorial(GamePlayTutorialController.Instance.putInTrayTutorial);
                                }
                                else if(GamePlayTutorialController.isSOFTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToOnionBinTutorial();
                                }
                                else if (GamePlayTutorialController.isFishTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToServeOrderFish();
                                }
                                else if (GamePlayTutorialController.isGreenTutorialActive)
                                {
                                    GamePlayTutorialController.Instance.ChangeToGreenBinTutorial();
                                }
                                // The cooking holder goes back to "empty" so a bin whose preReq is
                                // "empty" can fill it again.
                                _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                                transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                                Destroy(this.gameObject);
                                return;
                            }
                        }
                        else if (Status == "burned")
                        {
                            // Discarding a burned item also closes the burn tutorial when its
                            // saved flag is set. Only this tutorial path reports "burn" to
                            // CheckForLevelCompletion.
                            if (MyUtils.GetBool("isBurnTutorialActive"))
                            {
                                GamePlayTutorialController.Instance.FinishBurnTutorial();
                            }
                            transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                            Debug.Log("Tag Check karo : " + transform.parent.tag);
                            DustBinController.Instance.CallDustBinAnim();
                            Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
                            Destroy(this.gameObject);
                            SoundController.Instance.BinSound();
                            return;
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
                            if (CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                            {
                                Debug.Log("4");
                                _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                                transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                                Destroy(this.gameObject);
                                return;
                            }
                        }
                        else if (Status == "burned")
                        {
                            if (MyUtils.GetBool("isBurnTutorialActive"))
                            {
                                GamePlayTutorialController.Instance.FinishBurnTutorial();
                            }
                            transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                            Debug.Log("Tag Check karo : " + transform.parent.tag);
                            DustBinController.Instance.CallDustBinAnim();
                            Destroy(this.gameObject);
                            SoundController.Instance.BinSound();
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Serves onto holderInfoo only when the holder's parent is active, its state equals preReq and
    /// Status is "cooked", and otherwise returns false with no change. On success it writes
    /// occupiedBy, builds the visual under one of three container choices, and stores the container
    /// and animator on the SteakOrderController.
    /// </summary>
    public bool CheckTrayAvailibility(HolderInfo holderInfoo) {
        Debug.Log("Checking...->" + gameObject.name);
        if (holderInfoo.transform.parent.gameObject.activeSelf)
        {
            Debug.Log("Checking1...->" + holderInfoo.name + " --- " + holderInfoo.isOccupied + " --- " + preReq);
            if (holderInfoo.isOccupied == preReq && Status == "cooked")
            {

                Debug.Log("Checking2...->" + gameObject.name);
                holderInfoo.isOccupied = occupiedBy;
                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;
                // Reuses the plate already on the holder: servingGO goes under its first child,
                // and that child's Animator becomes the order's animator, so itemToDestroyOnServe
                // must already be set.
                if (isNotFirstIngredient)
                {
                    temp = Instantiate(holderInfoo.servingGO, holderInfoo.GetComponent<SteakOrderController>().itemToDestroyOnServe.transform.GetChild(0).transform);
                    Debug.Log("T1 : " + temp.name);
                    holderInfoo.GetComponent<SteakOrderController>().animator = holderInfoo.GetComponent<SteakOrderController>().itemToDestroyOnServe.transform.GetChild(0).GetComponent<Animator>();
                }
                else if (isServedWithPlate)
                {
                    if (cookingItemName == "steak")
                    {
                        Debug.Log("Cooking Controller Steak");
                        Transform parent = Instantiate(Singleton<CommonManager>.Instance.emptyGOPlate1, holderInfoo.transform);
                        temp = Instantiate(holderInfoo.servingGO, parent.transform);
                        Debug.Log("Cooking Controller Steak111");
                        holderInfoo.GetComponent<SteakOrderController>().itemToDestroyOnServe = parent.gameObject;
                        // The animator is the nearest Animator on the new visual or its parents,
                        // typically the plate.
                        if (temp.GetComponentInParent<Animator>())
                        {
                            Debug.Log("Cooking Controller Steak222");
                            holderInfoo.GetComponent<SteakOrderController>().animator = temp.GetComponentInParent<Animator>();
                        }
                    }
                    else if (cookingItemName == "fish")
                    {
                        
                        Transform parent = Instantiate(Singleton<CommonManager>.Instance.emptyGOPlate2, holderInfoo.transform);
                        temp = Instantiate(holderInfoo.servingGO, parent.transform);
                        
                        holderInfoo.GetComponent<SteakOrderController>().itemToDestroyOnServe = parent.gameObject;
                        if (temp.GetComponentInParent<Animator>())
                        {
                            holderInfoo.GetComponent<SteakOrderController>().animator = temp.GetComponentInParent<Animator>();
                        }
                    }
                }
                else
                {
                    // Without a plate, a plain emptyGO container holds the visual and becomes what
                    // the order destroys on serve, and the animator is taken only from the visual
                    // itself.
                    Transform parent = Instantiate(Singleton<CommonManager>.Instance.emptyGO, holderInfoo.transform);
                    temp = Instantiate(holderInfoo.servingGO, parent.transform);
                    holderInfoo.GetComponent<SteakOrderController>().itemToDestroyOnServe = parent.gameObject;
                    if (temp.GetComponent<Animator>()) {
                        holderInfoo.GetComponent<SteakOrderController>().animator = temp.GetComponent<Animator>();
                    }
                }

                // Position comes from the servingGO prefab's PositionController, not the clone's.
                // The container then jiggles, and the holder's queue grows by one, recording the
                // visual's IngredientController factoryID.
                temp.localPosition = holderInfoo.servingGO.gameObject.GetComponent<PositionController>().pos;
                temp.localRotation = Quaternion.identity;
                Singleton<CommonManager>.Instance.JellyAnimation(temp.transform.parent.gameObject);
                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;
                holderInfoo.deliveryQueueItemsOfHolder++;
                holderInfoo.deliveryQueueItemsContentOfHolder.Add(temp.GetComponent<IngredientController>().factoryID);
                Debug.Log("QUEUE 222 LENGTH ::: " + holderInfoo.deliveryQueueItemsContentOfHolder.Count);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Called by the bin right after spawning. Unless insta cook is active, the timer pops in by
    /// scaling to one over 0.3 seconds with easeOutBack. The countdown from CookingTime starts
    /// either way and runs as a coroutine on _CommonTimerController, so it lives as long as that
    /// component.
    /// </summary>
    public void TimerSetUp() {
        if (!BoostController.isInstaCookActive)
        {
            iTween.ScaleTo(_CommonTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        _CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(CookingTime));
    }
}
