/*
 * Handles an item on a cooking holder when the player clicks it: a cooked item moves to the first
 * active serving holder whose state matches preReq, and a burned item goes to the dust bin. Start
 * reads the ServingHelper from the parent HolderInfo, so this object must sit under a holder that
 * has one. CheckTrayAvailibility does the placement: it copies the holder's servingGO under a
 * wrapper chosen by isNotFirstIngredient, isServedWithPlate and cookingItemName, and then queues
 * that item's factoryID on the holder. TimerSetUp hands CookingTime to the croissant timer, which
 * runs the countdown as its own coroutine.
 */
using UnityEngine;

public class CroissantCookingController : MonoBehaviour
{
    public int ID;
    public string cookedSprPath, burnedSprPath, occupiedBy, preReq, cookingItemName;
    public ServingHelper _ServingHelper;
    /// <summary>
    /// Cached once in Start, so OnMouseDown visits only as many serving holders as the array held
    /// at that moment.
    /// </summary>
    private int holdersLength;
    public bool isNotFirstIngredient, isServedWithPlate;

    /// <summary>
    /// Awake copies totalCookingTime into cookingTime, and TimerSetUp reads cookingTime, so writing
    /// TotalCookingTime after Awake does not change the timer length for this instance.
    /// </summary>
    [SerializeField] private float totalCookingTime, cookingTime, burnTime;  
    [SerializeField] private string status;    
    public CroissantTimerController _CroissantTimerController;
    
    public GameObject timer;
    public Transform CookingHolderRef;
    public string tutorialSTR;
    Transform t;

    #region Properties
    public float TotalCookingTime
    {
        get { return totalCookingTime; }
        set { totalCookingTime = value; }
    }
    public float CookingTime
    {
        get { return cookingTime; }
        set { cookingTime = value; }
    }
    public float BurnTime
    {
        get { return burnTime; }
        set { burnTime = value; }
    }
    public string Status
    {
        get { return status; }
        set { status = value; }
    }
    #endregion

    private void Awake()
    {
        CookingTime = TotalCookingTime;
    }

    void Start()
    {
        // Throws if the parent has no HolderInfo.
        _ServingHelper = transform.parent.GetComponent<HolderInfo>()._ServingHelper;
        holdersLength = _ServingHelper.ServingHolders.Length;
    }

    private void OnMouseDown()
    {
        if (!CommonManager.gameIsFinished)
        {
            Debug.Log("1---holdersLength " + holdersLength);
            // Holders are tried in array order, and the first one that accepts the item ends the
            // click through the return.
            for (int i = 0; i < holdersLength; i++)
            {
                if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
                {
                    Debug.Log("_ServingHelper.ServingHolders [i].isOccupied :: " + _ServingHelper.ServingHolders[i].isOccupied + ":: preReq :: " + preReq);
                    // A not-burned item whose status is not "cooked" passes this test, but
                    // CheckTrayAvailibility returns false for it, so the loop moves on with
                    // nothing changed.
                    if (_ServingHelper.ServingHolders[i].isOccupied == preReq && Status != "burned")
                    {
                        Debug.Log("3");
                        if (CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                        {
                            Debug.Log("4");
                            // The serving holder's state becomes occupiedBy, so a later item whose
                            // preReq equals this value can be stacked on the same holder.
                            _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                            // Frees the cooking holder this item sat on, so it can take a new
                            // item.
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
                        Debug.Log("Tag Check karo : "+transform.parent.tag);
                        DustBinController.Instance.CallDustBinAnim();
                        Destroy(this.gameObject);
                        SoundController.Instance.BinSound();
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the holder's parent is active, its isOccupied equals preReq and
    /// Status is "cooked". It then builds the served item. In every other case it returns false and
    /// changes nothing.
    /// </summary>
    public bool CheckTrayAvailibility(HolderInfo holderInfoo)
    {
        Debug.Log("Checking...->" + gameObject.name);
        if (holderInfoo.transform.parent.gameObject.activeSelf == true)
        {
            Debug.Log("Checking1...->" + holderInfoo.name + " --- " + holderInfoo.isOccupied + " --- " + preReq);
            if (holderInfoo.isOccupied == preReq)
            {
                if (Status == "cooked")
                {
                    Debug.Log("Checking2...->" + gameObject.name);
                    holderInfoo.isOccupied = occupiedBy;
                    holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;
                    // Stacked ingredient: the copy goes under the first child of the item the
                    // holder already serves, and the animator is taken from that child, so an
                    // earlier ingredient must already have set itemToDestroyOnServe.
                    if (isNotFirstIngredient)
                    {
                        t = Instantiate(holderInfoo.servingGO, holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.transform.GetChild(0).transform);
                        Debug.Log("T1 : " + t.name);
                        holderInfoo.GetComponent<BreakfastOrderController>().animator = holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe.transform.GetChild(0).GetComponent<Animator>();
                    }
                    else if (isServedWithPlate)
                    {
                        if (cookingItemName == "pancake")
                        {
                            Debug.Log("Cooking Controller Pan Cake");
                            Transform emptyGO = Instantiate(CommonManager.Instance.emptyGOPlate1, holderInfoo.transform);
                            t = Instantiate(holderInfoo.servingGO, emptyGO.transform);
                            Debug.Log("Cooking Controller Pan Cake111");
                            holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.gameObject;
                            // GetComponentInParent also checks t itself, so an Animator on the
                            // copy or on the plate wrapper is used.
                            if (t.GetComponentInParent<Animator>() != null)
                            {
                                Debug.Log("Cooking Controller Pan Cake222");
                                holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponentInParent<Animator>();
                            }

                        }
                        else if (cookingItemName == "egg")
                        {
                            Transform emptyGO = Instantiate(CommonManager.Instance.emptyGOPlate2, holderInfoo.transform);
                            t = Instantiate(holderInfoo.servingGO, emptyGO.transform);
                            holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.gameObject;
                            if (t.GetComponentInParent<Animator>() != null)
                            {
                                holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponentInParent<Animator>();
                            }
                        }
                    }
                    else
                    {
                        Transform emptyGO = Instantiate(CommonManager.Instance.emptyGO, holderInfoo.transform);
                        t = Instantiate(holderInfoo.servingGO, emptyGO.transform);
                        holderInfoo.GetComponent<BreakfastOrderController>().itemToDestroyOnServe = emptyGO.gameObject;
                        // Here only t itself is checked for an Animator, not the wrapper.
                        if (t.GetComponent<Animator>() != null)
                        {
                            holderInfoo.GetComponent<BreakfastOrderController>().animator = t.GetComponent<Animator>();
                        }
                    }
                    // The offset comes from the servingGO's PositionController and is local to the
                    // wrapper, or to the existing child when stacking.
                    t.localPosition = holderInfoo.servingGO.gameObject.GetComponent<PositionController>().pos;
                    t.localRotation = Quaternion.identity;
                    // The jelly animation plays on t's parent, which is the new wrapper or the
                    // stacked item's child.
                    CommonManager.Instance.JellyAnimation(t.transform.parent.gameObject);
                    holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;

                    holderInfoo.deliveryQueueItemsOfHolder++;
                    // The servingGO must carry an IngredientController, and its factoryID joins
                    // the holder's delivery queue together with the count.
                    holderInfoo.deliveryQueueItemsContentOfHolder.Add(t.GetComponent<IngredientController>().factoryID);
                    Debug.Log("QUEUE 222 LENGTH ::: " + holderInfoo.deliveryQueueItemsContentOfHolder.Count);

                    return true;
                }
            }
        }
        return false;
    }

    public void TimerSetUp()
    {
        if (!BoostController.isInstaCookActive)
        {
            // With insta-cook active the scale-in tween is skipped, but the timer is still started
            // with the current CookingTime.
            iTween.ScaleTo(_CroissantTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        // The coroutine runs on the timer component, so its lifetime follows that object, not this
        // one.
        _CroissantTimerController.StartCoroutine(_CroissantTimerController.TimerStart(CookingTime));
    }
}
