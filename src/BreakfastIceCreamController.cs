/*
 * Runs a drink, ice cream or toast machine that fills its serving holders after a delay. Awake
 * resets the flags, and one second later GenerateGlass puts an empty glass, chosen by the store
 * upgrade level, into suitable active holders. Update starts the machine timer when an active
 * holder reports "empty", and a click on the machine starts it too while swapping fridge or
 * toaster sprites. When instantiateIceCream is set, Update calls CreateIceCream, which puts the
 * product into holders with the expected child count, marks them "full", and clears
 * isMachineProcessing so the next frame can scan again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Make a delayed Serving Item and change status of display holder
/// </summary>
public class BreakfastIceCreamController : MonoBehaviour
{
    public CommonTimerController _CommonTimerController; // Common timer controller attached to the make button
    /// <summary>
    /// Prefix for the created product's object name; as a field it hides the inherited Object.name
    /// inside this class, so reads here get this string rather than the GameObject's name.
    /// </summary>
    public string name;
    public string tutorialSTR;
    public float timeToMake; // Seconds to wait before ready to serve
    public string currentHolder = "nothing";
    public int ID;
    /// <summary>
    /// Gate for Update's holder scan: set when a scan runs and cleared by Init and CreateIceCream,
    /// so one scan happens per production cycle.
    /// </summary>
    public bool isMachineProcessing = false;
    /// <summary>
    /// Update creates the product once when this is true and clears it again.
    /// </summary>
    public bool instantiateIceCream = false;
    public List<GameObject> Holderts;    // Place to instantiate
    public int SortingOrder;
    public Transform productToInstantiate;  // Create gameobject
    public Transform[] tempGlass;
    /// <summary>
    /// Child count a holder must have to receive the product; GenerateGlass fills holders with one
    /// fewer. With 3, a holder with 2 children gets a glass (now 3), then the product (now 4),
    /// after which neither method touches it.
    /// </summary>
    public int childNoToInstantiate;
    public bool isLiquidAnimation;
    public bool isIceCreamShakeMachine;
    /// <summary>
    /// When true, Update neither starts the timer for empty holders nor creates the product.
    /// </summary>
    public bool isWorkingOnTap;
    public bool isOrangeJuiceMachine;
    public SpriteRenderer iceCreamFridgeClose;
    public SpriteRenderer iceCreamFridgeOpen;
    public SpriteRenderer toastInsideMachine;
    public SpriteRenderer toastOutsideMachine;
    public Sprite machineWorking;
    public Sprite machineNotWorking;

    private void Awake()
    {
        Init();
    }

    void Init()
    {
        isMachineProcessing = false;
        StartCoroutine(CallGenerateGlass());
        instantiateIceCream = false;
        currentHolder = "nothing";
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Call when mouse is pressed, invokes processing tone and enables tap
    /// </summary>
    private void OnMouseUp()
    {
        if (GamePlayTutorialController.isBreakfastTutorialActive)
        {
            if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR && !CommonManager.gameIsFinished)
            {
                // Disabling the collider blocks repeat clicks while the machine works.
                GetComponent<Collider2D>().enabled = false;
                // In the tutorial only the toast machine swaps sprites; the ice cream fridge
                // sprites are left as they are.
                if (_CommonTimerController.isToastTimer)
                {
                    GamePlayTutorialController.Instance.toastMachineFill.SetActive(false);
                    toastInsideMachine.enabled = true;
                    toastOutsideMachine.enabled = false;
                    GetComponent<SpriteRenderer>().sprite = machineWorking;
                    for (int i = 0; i < Holderts.Count; i++)
                    {
                        // Each toast holder's bin controller is pointed back at this machine.
                        Holderts[i].GetComponent<BreakfastBinController>()._BreakfastIceCreamController = this;
                    }
                }
                TimerSetUp();
            }
        }
        else if (!CommonManager.gameIsFinished)
        {
            GetComponent<Collider2D>().enabled = false;
            if (_CommonTimerController.isIceCreamTimer)
            {
                iceCreamFridgeClose.enabled = true;
                iceCreamFridgeOpen.enabled = false;
            }
            else if (_CommonTimerController.isToastTimer)
            {
                toastInsideMachine.enabled = true;
                toastOutsideMachine.enabled = false;
                GetComponent<SpriteRenderer>().sprite = machineWorking;
                for (int i = 0; i < Holderts.Count; i++)
                {
                    Holderts[i].GetComponent<BreakfastBinController>()._BreakfastIceCreamController = this;
                }
            }
            TimerSetUp();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The scan runs once until CreateIceCream clears the flag. Several empty holders may
        // match, but TimerSetUp starts nothing while the timer runs, so one countdown covers them
        // and SortingOrder ends up taken from the last match.
        if (!isMachineProcessing)
        {
            isMachineProcessing = true;
            for (int i = 0; i < Holderts.Count; i++)
            {
                if (Holderts[i].activeSelf && Holderts[i].GetComponent<HolderInfo>().isOccupied == "empty" && !isWorkingOnTap)
                {
                    SortingOrder = Holderts[i].GetComponent<HolderInfo>().sortingOrder;
                    TimerSetUp();
                }
            }
        }

        if (instantiateIceCream && !isWorkingOnTap)
        {
            Debug.Log("juice in ice cream controller");
            instantiateIceCream = false;
            CreateIceCream(Holderts, SortingOrder); // Instantiate correct material
        }
    }

    /// <summary>
    /// Function to setup bucket
    /// </summary>
    public void TimerSetUp()
    {
        // This guard keeps a second call from starting a parallel countdown.
        if (!_CommonTimerController.isTimerRunning)
        {
            if (isOrangeJuiceMachine)
            {
                SoundController.Instance.PouringSound();
            }
            iTween.ScaleTo(_CommonTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
            _CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(timeToMake));
        }
    }

    /// <summary>
    /// Instatiate serving holder correct holders
    /// </summary>
    public void CreateIceCream(List<GameObject> holder, int sortOrder)
    {
        Debug.Log("juice banao in create ice cream");
        isMachineProcessing = false;
        for (int i = 0; i < holder.Count; i++)
        {
            if (holder[i].activeInHierarchy)
            {
                Debug.Log("juice in create ice cream111");
                if (holder[i].transform.childCount == childNoToInstantiate)
                {
                    Debug.Log("juice in create ice cream222");
                    if (isLiquidAnimation && isOrangeJuiceMachine)
                    {
                        // Juice holders stop pouring: the particles stop, the animator resets and
                        // the first child's sprite is hidden.
                        holder[i].GetComponentInChildren<ParticleSystem>().Stop();
                        holder[i].GetComponent<Animator>().SetTrigger("resetAnim");
                        holder[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        SoundController.Instance.PouringSoundStop();
                    }
                    // For toast with a store upgrade above level 0, the sprite is swapped on the
                    // productToInstantiate prefab itself, so later copies also use the upgraded
                    // sprite.
                    if (this.GetComponent<ID_Holder>() != null && _CommonTimerController.isToastTimer && StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                    {
                        productToInstantiate.GetComponent<SpriteRenderer>().sprite = this.GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                    }

                    Transform tempProdGO = Instantiate(productToInstantiate, holder[i].transform);
                    // Juice sits at the holder's origin; other products use the holder's
                    // PositionController offset.
                    if (isOrangeJuiceMachine)
                    {
                        tempProdGO.localPosition = Vector2.zero;
                    }
                    else
                    {
                        tempProdGO.localPosition = holder[i].GetComponent<PositionController>().pos;
                    }
                    tempProdGO.localRotation = Quaternion.identity;
                    tempProdGO.localScale = Vector2.one;
                    tempProdGO.name = name + MyConstants.IceCreamTag;     // Remove clone from the name
                    tempProdGO.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
                    // Non-toast products are queued for delivery and removed when served; toast is
                    // registered with the holder's bin controller instead and is not added to the
                    // delivery queue.
                    if (!_CommonTimerController.isToastTimer)
                    {
                        holder[i].GetComponent<BreakfastOrderController>().itemToDestroyOnServe = tempProdGO.gameObject;
                        holder[i].GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(tempProdGO.GetComponent<IngredientController>().factoryID);
                    }
                    else
                    {
                        holder[i].GetComponent<BreakfastBinController>().itemToDestroyOnTap = tempProdGO.gameObject;
                    }
                    holder[i].GetComponent<HolderInfo>().isOccupied = "full";
                    if (!GamePlayTutorialController.isBreakfastTutorialActive)
                    {
                        // Holders stay unclickable during the tutorial.
                        holder[i].GetComponent<Collider2D>().enabled = true;
                    }
                }
            }
        }
    }

    public IEnumerator CallGenerateGlass()
    {
        // The one-second wait delays the first glass after Awake.
        yield return new WaitForSeconds(1);
        Debug.Log("Generate Glass Delay");
        GenerateGlass(Holderts, SortingOrder);

    }
    public void GenerateGlass(List<GameObject> holder, int sortOrder)
    {
        for (int i = 0; i < holder.Count; i++)
        {
            Debug.Log("How Much Count3333");
            if (holder[i].activeInHierarchy)
            {
                Debug.Log("How Much Count887");
                Debug.Log("Child Count " + holder[i].transform.childCount + " childNoToInstantiate - 1 :: " + (childNoToInstantiate - 1) + " i " + i);
                if (holder[i].transform.childCount == (childNoToInstantiate - 1))
                {
                    Debug.Log("How Much Count666");
                    // The upgrade level indexes tempGlass, so the array needs an entry for every
                    // level the store item can reach.
                    var level = StoreController.Instance.StoreItemArray[holder[i].GetComponentInChildren<ID_Holder>().ID].CurrentUpgradeLevel;
                    Debug.Log("How Much Count666" + level);
                    Transform tempGlassGO = Instantiate(tempGlass[level], holder[i].transform);
                    tempGlassGO.localPosition = Vector2.zero;
                    tempGlassGO.localRotation = Quaternion.identity;
                    tempGlassGO.localScale = Vector2.one;
                    tempGlassGO.name = "TempLiquid" + MyConstants.IceCreamTag;     // Remove clone from the name
                    // One below the product's order, so the glass draws behind the filled product.
                    tempGlassGO.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder - 1;
                    if (holder[i].activeInHierarchy)
                    {
                        if (isOrangeJuiceMachine)
                        {
                            holder[i].GetComponent<Animator>().SetTrigger("FillJuice1");
                        }

                        Debug.Log("How Much Count123" + level);
                        // Particles play for upgrade levels 0, 1 and 2; any other level starts
                        // none.
                        if (isLiquidAnimation)
                        {
                            if (level == 0)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                                Debug.Log("How Much Count456");
                            }
                            else if (level == 1)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                            }
                            else if (level == 2)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                            }
                        }
                    }
                }
            }

        }
    }
}
