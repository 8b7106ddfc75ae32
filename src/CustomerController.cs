/*
 * Drives one restaurant customer from arrival to departure. On creation it claims the next order
 * from the level's order table (or the bonus table), spawns the order icons in its request bubble,
 * and walks to its seat. Once the customer is seated, Update starts a patience step each frame;
 * that step shades the bar, shifts the animation mood and, when patience runs out, starts an
 * unserved leave. Settle turns the order's cost and the remaining tip multiplier into coins and
 * starts a served leave. Leave walks the customer off screen, then returns its seat, layer name
 * and ID to CommonManager and destroys the object, and CommonManager holds the shared order
 * cursor, seat flags, layer list and customer queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Awake expects requestBubble, patienceBarFillFG and popUpOutline to be assigned, and
/// orderPopUpHolder to hold at least as many slots as the claimed order has items.
/// </summary>
public class CustomerController : MonoBehaviour
{

    // The Customer Unique key
    public int CustomerID;
    // Allocated time (in seconds)
    public float customerPatience;

    public int customerNeeds;
    public int customerAlsoNeeds;

    public GameObject positionDummy;
    public bool showProductIngredientHelpers;

    //For Seat Mechanics
    public int orderCount = 1;
    /// <summary>
    /// Index into CommonManager.availableSeatForCustomers; Leave sets that entry back to true just
    /// before the object is destroyed.
    /// </summary>
    public int mySeat;
    /// <summary>
    /// Only its x is used: GoToSeat steps toward destination.x and ignores y and z.
    /// </summary>
    public Vector3 destination;

    // Customer order/request/need data dump
    public GameObject[] availibleProducts;
    public GameObject[] availibleIngredients;
    public GameObject[] helperIngredientDummies;
    public GameObject[] availibleSideReqs;
    public GameObject customerMainReqGO;
    public GameObject customerMainReqGO2;
    public GameObject customerSideReqGO;
    public GameObject customerSideReqGO2;

    // Customer controls the req/order
    public string customerName;
    public int productIngredients;
    public int productIngredients2;
    public int[] productIngredientsIDs;
    public int[] productIngredientsIDs2;
    public float currentCustomerPatience;
    public bool isOnSeat;
    public int customerSideReq;
    public int customerSideReq2;

    public bool sideRequestIsFulfilled;
    public bool sideRequestIsFulfilled2;
    public bool mainOrderIsFulfilled;
    public bool mainOrderIsFulfilled2;

    /// <summary>
    /// Its fillAmount starts at 1 in Awake and is lowered by PatienceBar; its colour and its first
    /// child also change with the remaining fraction.
    /// </summary>
    public Image patienceBarFillFG;
    private float barFillAmount;

    /// <summary>
    /// Set on reaching the seat and cleared by Leave; while true, Update starts a PatienceBar step
    /// every frame.
    /// </summary>
    private bool patienceBarSliderFlag;

    /// <summary>
    /// Walk-off speed in local units per second used by Leave; the walk to the seat uses a fixed
    /// per-frame step instead.
    /// </summary>
    private float speed = 6.0f;

    public float leaveTime;
    public float creationTime;
    /// <summary>
    /// Set by the first Leave call; after that, later Leave calls stop early, PatienceBar does not
    /// start another leave, and IE_PopUpOutline stops pulsing.
    /// </summary>
    public bool isLeaving;
    public GameObject requestBubble;
    public GameObject money2dText;
    /// <summary>
    /// Tip multiplier starting at 1; PatienceBar lowers it together with the bar, and Settle scales
    /// the payout by it.
    /// </summary>
    private float CustomerTip = 1.0f;
    /// <summary>
    /// Walk-off direction for Leave: -15 walks toward positive x and 15 toward negative x; any
    /// other value leaves the customer in place.
    /// </summary>
    public int custOffset;

    // Customer order attribs. This controls the earning as well
    [SerializeField]
    private int currentCost;
    /// <summary>
    /// Integer order value that Settle divides by 5 before applying the tip, then resets to 0 after
    /// paying.
    /// </summary>
    public int CurrentCost
    {
        get { return currentCost; }
        set { currentCost = value; }
    }

    public Vector3 startingPosition;

    public Sprite[] customerMoods;
    public int moodIndex;

    public GameObject[] orderPopUpHolder;

    /// <summary>
    /// Layer name taken from the front of CommonManager.goingOutLayerList in GoToSeat; the customer
    /// switches to it when its bubble closes and adds it back to the list when destroyed, so each
    /// live customer holds its own list entry.
    /// </summary>
    string goingOutLayerName;

    public string defaultIdleTriggerTemp;
    public Animator charAnim;

    GameObject productImage;
    GameObject productImage2;
    GameObject[] helperIngredients;
    GameObject sideReq;
    GameObject sideReq2;

    /// <summary>
    /// myOrderCount is the number of items claimed in Init; orderServingCount starts at the same
    /// value.
    /// </summary>
    public int myOrderCount, orderServingCount;
    public Image popUpOutline;

    /// <summary>
    /// Instantiated order icons, one per claimed item, in the same order as their orderPopUpHolder
    /// slots.
    /// </summary>
    public List<GameObject> orderItem;
    float timeVarience;
    Vector3 walkingZVect;
    /// <summary>
    /// Guards the outline pulse so that IE_PopUpOutline starts only the first time the bar drops
    /// below 0.3.
    /// </summary>
    public bool oneTime;
    Vector3 tipPosition;
    /// <summary>
    /// Copied from the isServed argument of Leave; while true, PatienceBar stops switching the
    /// customer to angry animations.
    /// </summary>
    public bool isServedLocal;

    public string[] idleAnimTriggers;
    public string[] angryAnimTriggers;
    public string[] happyAnimTriggers;

    public string defaultIdleTrigger;
    /// <summary>
    /// Triggers that ResetTriggers has fired so far; each call resets every one of them except the
    /// trigger being fired.
    /// </summary>
    public List<string> animationTriggers;

    private void Awake()
    {
        // Breakfast and steak levels override the inspector patience with 25 seconds before it is
        // copied into currentCustomerPatience below.
        if (MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
        {
            customerPatience = 25;
        }
        // The bubble stays hidden until PopupAnimation shows it on arrival at the seat.
        requestBubble.SetActive(false);

        customerSideReq = -1;

        sideRequestIsFulfilled = false;
        sideRequestIsFulfilled2 = false;
        mainOrderIsFulfilled = false;
        mainOrderIsFulfilled2 = false;

        isOnSeat = false;

        // The running count starts full; PatienceBar lowers it, and UpdateCustomerMood and
        // RefillCustomerPatienceBar compare it against customerPatience.
        currentCustomerPatience = customerPatience;

        leaveTime = 0.0f;
        isLeaving = false;
        creationTime = Time.time;


        startingPosition = transform.localPosition;
        patienceBarFillFG.fillAmount = 1f;


        defaultIdleTriggerTemp = defaultIdleTrigger;
        // The order is claimed and its icons are spawned before the walk to the seat begins.
        Init();
        StartCoroutine(GoToSeat());
    }

    // Start is called before the first frame update
    void Start()
    {
        // The Animator is fetched here, after Awake; PatienceBar only touches charAnim after
        // seating, which takes later frames.
        charAnim = GetComponent<Animator>();
        // A random idle trigger fires 4 seconds after start and then every 3 seconds while the
        // object lives, alongside the mood animations chosen by PatienceBar.
        InvokeRepeating("CallRandomIdleAnimation", 4, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // Patience only drains once the customer is seated, while no tutorial is active and the
        // game is not finished; each frame starts a new PatienceBar coroutine, which drains one
        // frame's worth before yielding.
        if (patienceBarSliderFlag && !GamePlayTutorialController.isTutorialActive &&
            !GamePlayTutorialController.isComboTutorialActive && !GamePlayTutorialController.isBurgerTutorialActive
            && !GamePlayTutorialController.isBreakfastTutorialActive && !GamePlayTutorialController.isSteakGPTutorialActive
            && !CommonManager.gameIsFinished)
        {
            StartCoroutine(PatienceBar());
        }
        // Keyboard keys fire animator triggers directly, without going through ResetTriggers, so
        // triggers set earlier stay set.
        if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            charAnim.SetTrigger("idle1");
        }
        else if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            charAnim.SetTrigger("idle2");
        }
        else if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            charAnim.SetTrigger("idle3");
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            charAnim.SetTrigger("angry");
        }
        else if (Input.GetKeyUp(KeyCode.I))
        {
            charAnim.SetTrigger("angryIdle");
        }
        else if (Input.GetKeyUp(KeyCode.H))
        {
            charAnim.SetTrigger("happy");
        }
    }

    // New customer arrives!
    private void Init()
    {
        // Random.Range with int arguments excludes the upper bound, so the suffix runs from 100 to
        // 999; names may repeat between customers.
        customerName = "Customer_" + Random.Range(100, 1000);
        gameObject.name = customerName;

        // Hides the outline instantly (alpha 0, duration 0); IE_PopUpOutline fades it in later
        // when patience runs low.
        popUpOutline.CrossFadeAlpha(0, 0, true);

        // Hands the bar's first child to Context together with the level's progress type;
        // PatienceBar later hides that child in the yellow band when the progress type is 3.
        Context.EnableLikeImage(MyConstants.TargetTypeProgressUpdateEnum, patienceBarFillFG.gameObject.transform.GetChild(0).gameObject);

        if (BonusLevelController.Instance.isBonusLevel == true)
        {
            // Bonus levels draw orders from the bonus manager's table, not the per-level table
            // used below.
            int count = _BonusLevelOrderManager.Instance.customerCount.Length;

            // CommonManager.customerOrderCount is a shared cursor into the order table and wraps
            // to 0 once it reaches the table length; with 3 entries, customers take entries 0, 1,
            // 2, 0, 1 and so on.
            if (Singleton<CommonManager>.Instance.customerOrderCount >= count)
            {
                Singleton<CommonManager>.Instance.customerOrderCount = 0;
            }

            if (Singleton<CommonManager>.Instance.customerOrderCount < count)
            {
                myOrderCount = _BonusLevelOrderManager.Instance.customerCount[Singleton<CommonManager>.Instance.customerOrderCount].superSubLevel.Length;
                // The cursor is advanced right after claiming, so the loop below reads the claimed
                // entry back as customerOrderCount - 1.
                Singleton<CommonManager>.Instance.customerOrderCount++;

                orderServingCount = myOrderCount;
                orderItem = new List<GameObject>();

                for (int i = 0; i < myOrderCount; i++)
                {
                    Transform obj;

                    obj = _BonusLevelOrderManager.Instance.customerCount[Singleton<CommonManager>.Instance.customerOrderCount - 1].superSubLevel[i].order;

                    // Each item goes into its own holder slot, which is switched on here; slot i
                    // must exist for every item index.
                    orderPopUpHolder[i].gameObject.SetActive(true);
                    GameObject customerOrderItem = Instantiate(obj.gameObject, orderPopUpHolder[i].gameObject.transform);
                    customerOrderItem.name = "OrderItem" + i;
                    orderItem.Add(customerOrderItem);
                }
            }
        }
        else
        {

            // Regular levels index the table with LEVEL_NO - 1 and use SUB_LEVEL_NO as it stands.
            int count = _CustomerOrderManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].customerCount.Length;
            print("CUSTOMER ORDER COUNT ::: " + Singleton<CommonManager>.Instance.customerOrderCount);
            if (Singleton<CommonManager>.Instance.customerOrderCount >= count)
            {
                Singleton<CommonManager>.Instance.customerOrderCount = 0;
            }

            if (Singleton<CommonManager>.Instance.customerOrderCount < count)
            {
                myOrderCount = _CustomerOrderManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].customerCount[Singleton<CommonManager>.Instance.customerOrderCount].superSubLevel.Length;
                Singleton<CommonManager>.Instance.customerOrderCount++;
            }



            orderServingCount = myOrderCount;
            orderItem = new List<GameObject>();

            print("CUSTOMER ORDER COUNT ::: " + Singleton<CommonManager>.Instance.customerOrderCount + "TOTAL CUSTOMER COUNT ::: " + count);
            for (int i = 0; i < myOrderCount; i++)
            {
                Transform obj;

                obj = _CustomerOrderManager.Instance.levels[MyConstants.LEVEL_NO - 1].subLevel[MyConstants.SUB_LEVEL_NO].customerCount[Singleton<CommonManager>.Instance.customerOrderCount - 1].superSubLevel[i].order;

                orderPopUpHolder[i].gameObject.SetActive(true);
                GameObject customerOrderItem = Instantiate(obj.gameObject, orderPopUpHolder[i].gameObject.transform);

                // Appends a marker to CommonManager's test text that records whether the
                // instantiation returned an object.
                if (customerOrderItem == null)
                {
                    Singleton<CommonManager>.Instance.testTxt.text += "!C1";
                }
                else
                {
                    Singleton<CommonManager>.Instance.testTxt.text += "C1";
                }
                // Icon scale depends on the category: christmas keeps unit scale, breakfast uses
                // about 1.07 and every other category about 1.24.
                if (MyConstants.CATEGORY != MyConstants.CATEGORY_BREAKFAST && MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
                    customerOrderItem.transform.localScale = new Vector3(1.243984f, 1.243984f, 1.243984f);
                else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                {
                    customerOrderItem.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    customerOrderItem.transform.localScale = new Vector3(1.071322f, 1.071322f, 1.071322f);
                }
                customerOrderItem.name = "OrderItem" + i;
                orderItem.Add(customerOrderItem);
            }
        }

        int vipOrderMaxScore = 2;
        if (CurrencyController.Instance.CheckToItemsUnlock(7))
        {
            vipOrderMaxScore = 5;
        }
        else if (CurrencyController.Instance.CheckToItemsUnlock(5))
        {
            vipOrderMaxScore = 4;
        }
        else if (CurrencyController.Instance.CheckToItemsUnlock(3))
        {
            vipOrderMaxScore = 3;
        }

        int ran = Random.Range(0, 6);
    }

    private IEnumerator GoToSeat()
    {
        // Claims the front going-out layer name, so the list must not be empty here; Leave adds
        // the name back when this customer is destroyed.
        goingOutLayerName = Singleton<CommonManager>.Instance.goingOutLayerList[0];
        Singleton<CommonManager>.Instance.goingOutLayerList.RemoveAt(0);
        while (!isOnSeat)
        {
            // Steps 0.1 local units per frame toward destination.x, so the walk time depends on
            // frame rate; y is pinned to CommonManager.yPosForAnimation on every step.
            if (transform.localPosition.x < destination.x)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 0.1f, Singleton<CommonManager>.Instance.yPosForAnimation, transform.localPosition.z);
                // Arrival is detected when a step reaches or passes the target; x is not snapped
                // back onto destination.x.
                if (transform.localPosition.x >= destination.x)
                {
                    isOnSeat = true;
                    // The patience drain starts and the bubble appears only on arrival, so time
                    // spent walking costs no patience.
                    patienceBarSliderFlag = true;

                    PopupAnimation();
                    GetComponent<LayerManager>().MoveToLayer(transform, "Layer2");
                    yield break;
                }
            }
            else if (transform.localPosition.x > destination.x)
            {
                // Customers approaching from the right also get z set to 20 on arrival; those
                // approaching from the left keep their z.
                transform.localPosition = new Vector3(transform.localPosition.x - 0.1f, Singleton<CommonManager>.Instance.yPosForAnimation, transform.localPosition.z);
                if (transform.localPosition.x <= destination.x)
                {
                    isOnSeat = true;
                    walkingZVect = transform.localPosition;
                    walkingZVect.z = 20f;
                    transform.localPosition = walkingZVect;
                    patienceBarSliderFlag = true;

                    PopupAnimation();
                    GetComponent<LayerManager>().MoveToLayer(transform, "Layer2");
                    yield break;
                }
            }
            yield return 0;
        }

    }
    /// <summary>
    /// Restores only the running count; the bar's fillAmount and the tip multiplier keep their
    /// lowered values.
    /// </summary>
    public void FillCustomerPateince()
    {
        currentCustomerPatience = customerPatience;
    }

    private IEnumerator PatienceBar()
    {
        // Each run handles one frame, since Update starts a new run every frame while
        // patienceBarSliderFlag is set; while GamePlayBoostController.isDazzlerOn is set, the
        // count and the bar stay where they are.
        if (currentCustomerPatience > 0 && !GamePlayBoostController.isDazzlerOn)
        {
            // Patience drains one unit per real second, so 25 units empty in 25 seconds.
            currentCustomerPatience -= Time.deltaTime;

            // The bar and the tip multiplier lose the same fraction, 1 / customerPatience per
            // second, so both start at 1 and reach 0 with the patience; with customerPatience 25
            // each drops 0.04 per second.
            patienceBarFillFG.fillAmount = patienceBarFillFG.fillAmount - Time.deltaTime / customerPatience;
            CustomerTip = CustomerTip - Time.deltaTime / customerPatience;
            // Colour bands by remaining fraction: green from 0.5 up to just under 1, yellow from
            // 0.3 up to 0.5, and red below 0.3. With customerPatience 25, the bar turns yellow
            // after 12.5 seconds and red after 17.5.
            if (patienceBarFillFG.fillAmount < 1 && patienceBarFillFG.fillAmount >= 0.5f)
            {
                patienceBarFillFG.color = Color.green;
            }
            else if (patienceBarFillFG.fillAmount < 0.5 && patienceBarFillFG.fillAmount >= 0.3f)
            {
                // With progress type 3, the child handed to Context in Init is hidden once the bar
                // leaves the green band.
                if (MyConstants.TargetTypeProgressUpdateEnum == 3)
                {
                    patienceBarFillFG.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                patienceBarFillFG.color = Color.yellow;

                // Served customers keep their current animation; unserved ones are switched to the
                // angry idle on every frame they spend in this band.
                if (!isServedLocal)
                {
                    charAnim.ResetTrigger(defaultIdleTrigger);
                    CallAngryIdleAnimation();
                }
            }
            else if (patienceBarFillFG.fillAmount < 0.3f && patienceBarFillFG.fillAmount >= 0)
            {
                // The outline pulse starts only once; IE_PopUpOutline keeps running until the
                // customer leaves.
                if (!oneTime)
                {
                    oneTime = true;

                    StartCoroutine(IE_PopUpOutline());
                }

                patienceBarFillFG.color = Color.red;
                if (!isServedLocal)
                {
                    charAnim.ResetTrigger(defaultIdleTrigger);
                    CallRandomAngryAnimation();
                }
            }
            else if (patienceBarFillFG.fillAmount <= 0)
            {
                charAnim.ResetTrigger("angry");
                charAnim.ResetTrigger(defaultIdleTrigger);
                CallAngryIdleAnimation();
            }

            // After one frame the run resumes and checks for exhaustion below; a run that starts
            // with the count already at or below 0 skips straight to that check.
            yield return 0;
        }

        // Running out disables the bar, reports a constraint failure when the level has one, then
        // starts leaving unserved; a customer already leaving (served or not) is not reported.
        if (currentCustomerPatience <= 0 && !isLeaving)
        {
            patienceBarFillFG.enabled = false;

            if (MyConstants.TargetTypeConstraintsEnum != Helper.TargetTypeConstraintsEnum.FALSE)
            {
                Context.ConstraintsLevelFail(MyConstants.TargetTypeConstraintsEnum);
            }

            StartCoroutine(Leave(false));
        }
    }

    /// <summary>
    /// Pulses the outline by fading it in over 0.5 s, waiting until 0.6 s, fading it out the same
    /// way, and repeating. The isLeaving check runs once per 1.2-second cycle, so a pulse can
    /// finish after leaving has begun.
    /// </summary>
    private IEnumerator IE_PopUpOutline()
    {
        popUpOutline.enabled = true;
        while (!isLeaving)
        {
            popUpOutline.CrossFadeAlpha(1f, 0.5f, false);
            yield return new WaitForSeconds(0.6f);
            popUpOutline.CrossFadeAlpha(0f, 0.5f, false);
            yield return new WaitForSeconds(0.6f);
        }
    }


    /// <summary>
    /// Pays the customer and starts a served leave; for categories outside the listed ones, only
    /// moodIndex changes.
    /// </summary>
    public void Settle()
    {
        moodIndex = 1;
        float leaveTime = Time.time;
        int price = (int)Mathf.Round(customerPatience - (leaveTime - creationTime));

        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel
            || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK
            || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
        {
            // A coin effect is spawned under the table background, 1.5 units above the customer,
            // at unit scale.
            GameObject coinsGo = Instantiate(Singleton<CommonManager>.Instance.Coins);

            coinsGo.transform.SetParent(Singleton<CommonManager>.Instance.TableBg.transform);

            coinsGo.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1.5f, 0f);
            coinsGo.transform.localScale = Vector3.one;

            CustomerTip *= 1f;
            // Payout: CurrentCost is divided by 5 with integer division, multiplied by the
            // remaining tip, rounded up and raised to at least 1. For example, a cost of 37 gives
            // 7, and with a tip of 0.5 that is 3.5, paid as 4; a cost of 4 gives 0 and is paid as
            // 1.
            CurrentCost = CurrentCost / 5;
            int finalCost = (int)Mathf.Ceil(CurrentCost * CustomerTip);
            if (finalCost < 1)
            {
                finalCost = 1;
            }
            Debug.Log("CURRENT COST :: " + CurrentCost + ":::: CURRENT COST / 5 ::: " + CurrentCost / 5 + ":::CUSTOMER TIP ::: " + CustomerTip);
            // The same payout is reported to the achievements under key 6, to the static money
            // total and to Context as a tip.
            CurrencyController.Instance.UpdateAchievements(6, finalCost);
            DonutGpManager.totalMoneyMade += finalCost;

            Debug.Log(" Position ::: " + transform.position + " ::: Customer Position ::: " + transform.localPosition);
            Context.AddTip(MyConstants.TargetTypeProgressUpdateEnum, finalCost);

            tipPosition = transform.TransformPoint(transform.position);

            Vector3 yOffset = new Vector3(0f, 2, 0f);
            // A floating "+amount" text is spawned on the top-bar canvas and placed 2 units above
            // the customer's world position.
            GameObject textGO = Instantiate(money2dText, Singleton<CommonManager>.Instance.TopBarCanvasParent.transform);
            textGO.GetComponent<TextMeshController>().myText = "+" + finalCost.ToString();
            // Cost is cleared, so a second Settle on the same customer pays only the minimum of 1.
            CurrentCost = 0;

            textGO.transform.position = transform.position;
            textGO.transform.position += yOffset;

            SoundController.Instance.FlareSound();
            // Counts one more served customer under achievement key 4, then leaves as served.
            CurrencyController.Instance.UpdateAchievements(4, 1);
            StartCoroutine(Leave(true));
        }
    }

    public IEnumerator Leave(bool isServed)
    {
        // These first steps run on every call, including repeated ones, before the isLeaving guard
        // ends the extra calls.
        walkingZVect = transform.localPosition;
        walkingZVect.z = 10f;
        transform.localPosition = walkingZVect;
        isServedLocal = isServed;
        // Patience stops draining once the customer leaves.
        patienceBarSliderFlag = false;
        if (isLeaving) yield break;
        isLeaving = true;

        // Only a customer who ran out of patience without being served counts as lost toward level
        // completion in the listed categories.
        if (!isServed && currentCustomerPatience <= 0)
        {
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel ||
                MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
            {
                Singleton<CommonManager>.Instance.CheckForLevelCompletion("customerLost");
            }
        }
        // Timeline: the bubble close starts 0.3 s after leaving begins (the bubble hides 0.8 s
        // later and the layer switches), and the walk starts 2 s after that.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(IE_PopUpCloseAnim(requestBubble));
        yield return new WaitForSeconds(2);

        // The loop is left only through the yield break that follows destroying the object.
        while (transform.localPosition.x < 10f || transform.localPosition.x > -11f)
        {
            // custOffset -15 walks toward positive x at speed units per second, while y bobs on a
            // sine wave of amplitude 1/8 around yPosForAnimation.
            if (custOffset == -15)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + Time.deltaTime * speed,
                    Singleton<CommonManager>.Instance.yPosForAnimation + Mathf.Sin(Time.time * 10) / 8f,
                    transform.localPosition.z);

                // The exit test uses world x even though movement is applied to local x; the
                // customer is removed once it passes world x 15.
                if (transform.position.x >= 15)
                {
                    if (transform.position.x > 9)
                    {
                        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                        {
                            // The static CommonManager.customerCount counts departures across all
                            // customers; once it reaches MyConstants.COUNT_DOWN, a
                            // level-completion check runs.
                            CommonManager.customerCount++;
                        }

                        if (CommonManager.customerCount >= MyConstants.COUNT_DOWN)
                        {
                            Singleton<CommonManager>.Instance.CheckForLevelCompletion("nothing");
                        }
                    }
                    if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel ||
                       MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                    {
                        // Cleanup returns the shared things this customer took: the seat flag, its
                        // place in the active list, its going-out layer name, and its ID back to
                        // the spawn queue.
                        Singleton<CommonManager>.Instance.availableSeatForCustomers[mySeat] = true;
                        Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers.Remove(this);
                        Singleton<CommonManager>.Instance.goingOutLayerList.Add(goingOutLayerName);
                        Singleton<CommonManager>.Instance.AddCustomerToQueue(CustomerID);
                        Destroy(gameObject);
                        yield break;
                    }
                }
            }
            else if (custOffset == 15)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - Time.deltaTime * speed,
                    Singleton<CommonManager>.Instance.yPosForAnimation + Mathf.Sin(Time.time * 10) / 8f,
                    transform.localPosition.z);

                if (transform.position.x <= -15)
                {
                    if (transform.position.x < -9)
                    {
                        if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                        {
                            CommonManager.customerCount++;
                        }

                        if (CommonManager.customerCount >= MyConstants.COUNT_DOWN)
                        {
                            Singleton<CommonManager>.Instance.CheckForLevelCompletion("nothing");
                        }
                    }
                    if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel ||
                       MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK || MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS)
                    {
                        Singleton<CommonManager>.Instance.availableSeatForCustomers[mySeat] = true;
                        Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers.Remove(this);
                        Singleton<CommonManager>.Instance.goingOutLayerList.Add(goingOutLayerName);
                        Singleton<CommonManager>.Instance.AddCustomerToQueue(CustomerID);
                        Destroy(gameObject);
                        yield break;
                    }
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Scales x from _in to _out in about 0.1 s, since t grows by 10 per second. SmoothStep clamps
    /// t, so x ends exactly at _out; the coroutine then shrinks x to 0.01 over about 0.5 s and
    /// deactivates the object.
    /// </summary>
    IEnumerator Animate(float _time, GameObject _go, float _in, float _out)
    {
        float t = 0.0f;
        while(t <= 1.0f)
        {
            t += Time.deltaTime*10.0f;
            _go.transform.localScale = new Vector3(Mathf.SmoothStep(_in, _out, t),
                _go.transform.localScale.y, _go.transform.localScale.z);
            yield return 0;
        }
        float r = 0.0f;
        
        if(_go.transform.localScale.x >= _out)
        {
            while(r <= 1.0f)
            {
                r += Time.deltaTime * 2f;
                _go.transform.localScale = new Vector3(Mathf.SmoothStep(_out, 0.01f, r),
                _go.transform.localScale.y, _go.transform.localScale.z);
                if (_go.transform.localScale.x <= 0.01f)
                {
                    _go.SetActive(false);
                }
                yield return 0;
            }
        }
    }

    public void RecieveOrder(List<int> _getOrder)
    {

    }

    /// <summary>
    /// Mood 2 once the count is at or below a third of full patience, otherwise 0; with 25 seconds,
    /// the switch happens at about 8.33. Leaving customers keep their mood, and Settle sets it to
    /// 1.
    /// </summary>
    private void UpdateCustomerMood()
    {
        if (!isLeaving)
        {
            if (currentCustomerPatience <= customerPatience / 3f)
            {
                moodIndex = 2;
            }
            else
            {
                moodIndex = 0;
            }
        }
    }

    /// <summary>
    /// Shows the order bubble and plays the order sound on arrival at the seat.
    /// </summary>
    private void PopupAnimation()
    {
        requestBubble.SetActive(true);

        float initHeight = gameObject.transform.localPosition.y;
        float addHeight = 2.85f - initHeight;

        SoundController.Instance.OrderAppears();
    }

    /// <summary>
    /// Hides the bubble 0.8 s after starting, then moves the customer to its going-out layer.
    /// </summary>
    private IEnumerator IE_PopUpCloseAnim(GameObject requestBubble)
    {
        yield return new WaitForSeconds(0.8f);

        requestBubble.SetActive(false);

        GetComponent<LayerManager>().MoveToLayer(transform, goingOutLayerName);
    }

    public void RefillCustomerPatienceBar()
    {
        // Remaining fraction of patience; for example, 10 of 25 seconds left gives 0.4, which is
        // passed to Context together with this customer.
        float amountFilled = currentCustomerPatience / customerPatience;

        Context.RefillPatienceBar(MyConstants.TargetTypeProgressUpdateEnum, amountFilled, this);
    }

    public void EnableTickImage(GameObject orderHolder)
    {
        StartCoroutine(IE_EnableTickImage(orderHolder));
    }
    /// <summary>
    /// Pops the holder's first-child tick image to full scale over 0.5 s, holds it, shrinks it back
    /// to zero, and deactivates the whole holder about 1.8 s after starting.
    /// </summary>
    private IEnumerator IE_EnableTickImage(GameObject orderHolder)
    {
        orderHolder.transform.GetChild(0).gameObject.GetComponent<Image>().enabled =  true;

        iTween.ScaleTo(orderHolder.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        yield return new WaitForSeconds(0.9f);
        iTween.ScaleTo(orderHolder.transform.GetChild(0).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        yield return new WaitForSeconds(0.9f);
        orderHolder.SetActive(false);
    }


    /// <summary>
    /// Picks a random trigger from the array; Random.Range with ints excludes the upper bound, so
    /// every index can be chosen, and the array must not be empty.
    /// </summary>
    public void CallRandomIdleAnimation()
    {
        int randomIndex = Random.Range(0, idleAnimTriggers.Length);

        ResetTriggers(idleAnimTriggers[randomIndex]);

        charAnim.SetTrigger(idleAnimTriggers[randomIndex]);
    }

    public void CallRandomAngryAnimation()
    {
        int randomIndex = Random.Range(0, angryAnimTriggers.Length);

        ResetTriggers(angryAnimTriggers[randomIndex]);

        charAnim.SetTrigger(angryAnimTriggers[randomIndex]);
    }

    public void CallHappyAnimation()
    {
        int randomIndex = Random.Range(0, happyAnimTriggers.Length);

        ResetTriggers(happyAnimTriggers[randomIndex]);

        charAnim.SetTrigger(happyAnimTriggers[randomIndex]);
    }

    /// <summary>
    /// Resets the other recorded triggers first, so none of them left set earlier can fire after
    /// angryIdle.
    /// </summary>
    public void CallAngryIdleAnimation()
    {
        ResetTriggers("angryIdle");

        charAnim.SetTrigger("angryIdle");
    }

    public void CallDefaultIdle()
    {
        ResetTriggers(defaultIdleTrigger);

        charAnim.SetTrigger(defaultIdleTrigger);
    }

    /// <summary>
    /// Keeps the requested trigger set, resets every other trigger fired earlier, then moves the
    /// requested one to the end of the list so that the next call resets it. For example, with
    /// [idle1, angry] and angryIdle requested, idle1 and angry are reset and the list becomes
    /// [idle1, angry, angryIdle].
    /// </summary>
    public void ResetTriggers(string triggerNotReset)
    {
        if (animationTriggers.Contains(triggerNotReset))
        {
            animationTriggers.Remove(triggerNotReset);
        }
        for (int i = 0; i < animationTriggers.Count; i++)
        {
            charAnim.ResetTrigger(animationTriggers[i]);
        }

        animationTriggers.Add(triggerNotReset);
    }
}
