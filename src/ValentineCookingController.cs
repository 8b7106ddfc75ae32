/*
 * Handles taps on an item sitting in an oven holder. Once the item is cooked, a serving copy goes
 * to the first active serving holder whose state matches preReq. A burned item is cleared from the
 * oven and sent to the bin. CheckTrayAvailibility does the transfer: it picks one of three
 * containers for the copy and appends the copy's factory ID to the holder's queue. TimerSetUp
 * shows the closed oven sprite and starts the ValentineTimerController countdown with CookingTime.
 * Status is compared with "cooked" and "burned" but is not assigned by this class, and Start must
 * run before taps because it caches the serving holders from the parent HolderInfo.
 */
using UnityEngine;

public class ValentineCookingController : MonoBehaviour
{
    public int ID;
    public string cookedSprPath, burnedSprPath, occupiedBy, preReq;
    public string cookingItemName;
    public ServingHelper _ServingHelper;
    private int holdersLength;
    public bool isNotFirstIngredient, isServedWithPlate, isChickenOven, isBrownieOven;
    [SerializeField] private float totalCookingTime;
    [SerializeField] private float cookingTime;
    [SerializeField] private float burnTime;
    [SerializeField] private string status;
    public ValentineTimerController _ValentineTimerController;
    public GameObject timer;
    public SpriteRenderer ovenOpen, ovenClose;
    public Transform CookingHolderRef;
    public string tutorialSTR;

    public float TotalCookingTime { get => totalCookingTime; set => totalCookingTime = value; }
    public float CookingTime { get => cookingTime; set => cookingTime = value; }
    public float BurnTime { get => burnTime; set => burnTime = value; }
    public string Status { get => status; set => status = value; }

    void Awake()
    {
        // Each instance starts its countdown at the full serialized TotalCookingTime.
        CookingTime = TotalCookingTime;
    }

    void Start()
    {
        // The parent must have a HolderInfo whose _ServingHelper is set.
        _ServingHelper = transform.parent.GetComponent<HolderInfo>()._ServingHelper;
        // The holder count is cached once, so holders added to ServingHolders later are not
        // scanned.
        holdersLength = _ServingHelper.ServingHolders.Length;
    }
    Transform t;

    private void OnMouseDown()
    {

        if (!CommonManager.gameIsFinished)
        {
            Debug.Log("1---holdersLength " + holdersLength);
            for (int i = 0; i < holdersLength; i++)
            {
                if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
                {
                    Debug.Log("_ServingHelper.ServingHolders [i].isOccupied :: " + _ServingHelper.ServingHolders[i].isOccupied + ":: preReq :: " + preReq);
                    // An item that is still cooking passes this test but is then rejected inside
                    // CheckTrayAvailibility, which also requires Status == "cooked".
                    if (_ServingHelper.ServingHolders[i].isOccupied == preReq && Status != "burned")
                    {
                        Debug.Log("3");
                        if (CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
                        {
                            Debug.Log("4");
                            _ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
                            // After a successful transfer the oven holder is reset to "empty" and
                            // the oven's collider is re-enabled so it can take a new item.
                            this.transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                            transform.parent.GetComponent<ValentineOvenController>().GetComponent<Collider2D>().enabled = true;
                            Destroy(gameObject);
                            return;
                        }
                    }
                    else if (Status == "burned")
                    {
                        // Any burned item is discarded by a tap as soon as any serving holder is
                        // active, because the first branch excludes "burned". Discarding also ends
                        // the burn tutorial when its flag is set.
                        if (MyUtils.GetBool("isBurnTutorialActive"))
                        {
                            GamePlayTutorialController.Instance.FinishBurnTutorial();
                        }
                        this.transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
                        transform.parent.GetComponent<Collider2D>().enabled = true;
                        Debug.Log("Tag Check karo : " + transform.parent.tag);
                        DustBinController.Instance.CallDustBinAnim();
                        Destroy(gameObject);
                        SoundController.Instance.BinSound();
                        return;
                    }
                }
            }
        }
    }

    public bool CheckTrayAvailibility(HolderInfo holderInfoo)
    {
        Debug.Log("Checking...->" + gameObject.name);
        if (holderInfoo.transform.parent.gameObject.activeSelf)
        {
            Debug.Log("Checking1...->" + holderInfoo.name + " --- " + holderInfoo.isOccupied + " --- " + preReq);
            // Only a cooked item can be served; any other status returns false without changes.
            if (holderInfoo.isOccupied == preReq && Status == "cooked")
            {
                Debug.Log("Checking2...->" + gameObject.name);
                // The holder's collider is re-enabled here and again at the end of the method.
                holderInfoo.isOccupied = occupiedBy;

                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;


                // There are three cases for the copy's parent. With isNotFirstIngredient it goes
                // inside the first child of the existing served container. A plated pudding gets a
                // new plate container, and any other item gets a new empty container.
                if (isNotFirstIngredient)
                {
                    // This path relies on itemToDestroyOnServe already having been set by an
                    // earlier ingredient on the same holder.
                    t = Instantiate(holderInfoo.servingGO, holderInfoo.GetComponent<ValentineOrderController>().itemToDestroyOnServe.transform.GetChild(0).transform);
                    Debug.Log("T1 : " + t.name);
                    holderInfoo.GetComponent<ValentineOrderController>().animator = holderInfoo.GetComponent<ValentineOrderController>().itemToDestroyOnServe.transform.GetChild(0).GetComponent<Animator>();
                }
                else if (isServedWithPlate && cookingItemName == "pudding")
                {
                    // Only "pudding" has a plate; any other plated item takes the plain container
                    // below, so t is always the item just made.
                    if (cookingItemName == "pudding")
                    {
                        Debug.Log("Cooking Controller Pan Cake");
                        var emptyParent1 = Instantiate(CommonManager.Instance.emptyGOPlate1, holderInfoo.transform);
                        emptyParent1.transform.localPosition = emptyParent1.GetComponent<PositionController>().pos;
                        t = Instantiate(holderInfoo.servingGO, emptyParent1.transform);
                        Debug.Log("Cooking Controller Pan Cake111");
                        holderInfoo.GetComponent<ValentineOrderController>().itemToDestroyOnServe = emptyParent1.gameObject;
                        if (t.GetComponentInParent<Animator>())
                        {
                            Debug.Log("Cooking Controller Pan Cake222");
                            holderInfoo.GetComponent<ValentineOrderController>().animator = t.GetComponentInParent<Animator>();
                        }
                    }
                }
                else
                {
                    Debug.Log("IN VALENTINE COOKING CONTROLLER EMPTY GO ONLY !!!!!");
                    var emptyParent = Instantiate(CommonManager.Instance.emptyGO, holderInfoo.transform);

                    t = Instantiate(holderInfoo.servingGO, emptyParent.transform);
                    holderInfoo.GetComponent<ValentineOrderController>().itemToDestroyOnServe = emptyParent.gameObject;
                    if (t.GetComponentInParent<Animator>())
                    {
                        holderInfoo.GetComponent<ValentineOrderController>().animator = t.GetComponentInParent<Animator>();
                    }
                }
                // The local position comes from the servingGO prefab's PositionController and is
                // applied to the copy.
                t.localPosition = holderInfoo.servingGO.gameObject.GetComponent<PositionController>().pos;
                t.localRotation = Quaternion.identity;

                // The jelly effect runs on the copy's parent, that is, the container.
                CommonManager.Instance.JellyAnimation(t.transform.parent.gameObject);
                holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;

                holderInfoo.deliveryQueueItemsOfHolder++;
                // The counter and the factory-ID list each grow by one for every served copy.
                holderInfoo.deliveryQueueItemsContentOfHolder.Add(t.GetComponent<IngredientController>().factoryID);
                Debug.Log("QUEUE 222 LENGTH ::: " + holderInfoo.deliveryQueueItemsContentOfHolder.Count);
                return true;
            }
        }

        return false;
    }

    public void TimerSetUp()
    {
        // Shows the closed-oven sprite while cooking.
        GetComponentInParent<ValentineOvenController>().ovenOpen.enabled = false;
        GetComponentInParent<ValentineOvenController>().ovenClose.enabled = true;
        // The scale-in pop is skipped while insta-cook is active, but the countdown still starts.
        if (!BoostController.isInstaCookActive)
        {
            iTween.ScaleTo(_ValentineTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        // The coroutine runs on the timer's own MonoBehaviour, so it is tied to that object's
        // lifetime.
        _ValentineTimerController.StartCoroutine(_ValentineTimerController.TimerStart(CookingTime));
    }
}
