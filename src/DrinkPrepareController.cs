/*
 * Runs the machine that fills the holders listed in the linked DrinkOrderController. One second
 * after Awake, GenerateGlass places an empty glass, chosen by store upgrade level, in each active
 * holder with childNoToInstantiate - 1 children. Whenever isMachineProcessing is false, Update
 * sets it and starts the shared timer for active empty holders. Once instantiateIceCream turns
 * true, CreateIceCream puts the product on each holder that has its glass, records its factoryID
 * and marks it "full". After a serve, DrinkOrderController clears isMachineProcessing and calls
 * CallGenerateGlass, restarting the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrinkPrepareController : MonoBehaviour
{
    public CommonTimerController _CommonTimerController;

    public string name;

    public string tutorialSTR;

    public float timeToMake;

    public int ID;

    /// <summary>
    /// Gates the holder scan in Update: set there, and cleared by CreateIceCream or by a serve in
    /// DrinkOrderController.
    /// </summary>
    public bool isMachineProcessing;

    /// <summary>
    /// Polled by Update, which clears it before placing products, so one set places them once.
    /// </summary>
    public bool instantiateIceCream;

    public string currentHolder = "nothing";

    public int SortingOrder;

    public Transform productToInstantiate;

    /// <summary>
    /// Glass prefabs indexed by store upgrade level, so there must be an entry for each level
    /// GenerateGlass can read.
    /// </summary>
    public Transform[] tempGlass;

    /// <summary>
    /// Child count a holder has once its glass is placed: GenerateGlass requires one less, and
    /// CreateIceCream requires exactly this.
    /// </summary>
    public int childNoToInstantiate;

    public bool isLiquidAnimation;

    public bool isIceCreamShakeMachine;

    /// <summary>
    /// While true, Update neither starts the timer nor places products.
    /// </summary>
    public bool isWorkingOnTap;

    public bool isCoffeeMachine;

    public SpriteRenderer iceCreamFridgeClose;

    public SpriteRenderer iceCreamFridgeOpen;

    public SpriteRenderer ovenClose;

    public SpriteRenderer ovenOpen;

    public GameObject ovenLight;

    public Sprite machineWorking;

    public Sprite machineNotWorking;

    public DrinkOrderController _DrinkOrderController;

    private void Awake()
    {
        Debug.Log("DC : DrinkOrderController");
        Init();
    }

    private void Init()
    {
        isMachineProcessing = false;
        StartCoroutine(CallGenerateGlass());
        instantiateIceCream = false;
        currentHolder = "nothing";
    }

    private void Start()
    {
    }

    private void OnMouseUp()
    {
    }

    private void Update()
    {
        // Runs once per clearing of isMachineProcessing. Each active empty holder overwrites
        // SortingOrder, so the last one in array order sets it; holders with sortingOrder 5 and 7
        // leave 7.
        if (!isMachineProcessing)
        {
            isMachineProcessing = true;
            for (int i = 0; i < _DrinkOrderController._HoldersDetails[0].holderNo.Length; i++)
            {
                if (_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.activeSelf && _DrinkOrderController._HoldersDetails[0].holderNo[i].isOccupied == "empty" && !isWorkingOnTap)
                {
                    SortingOrder = _DrinkOrderController._HoldersDetails[0].holderNo[i].sortingOrder;
                    TimerSetUp();
                }
            }
        }
        if (instantiateIceCream && !isWorkingOnTap)
        {
            Debug.Log("DC : juice in ice cream controller");
            instantiateIceCream = false;
            CreateIceCream();
        }
    }

    public void TimerSetUp()
    {
        // A running timer is left alone, so repeated calls during one cook do not restart it.
        if (!_CommonTimerController.isTimerRunning)
        {
            if (isCoffeeMachine)
            {
                SoundController.Instance.PouringSound();
            }
            iTween.ScaleTo(_CommonTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
            _CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(timeToMake));
        }
    }

    public void CreateIceCream()
    {
        Debug.Log("DC : juice banao in create ice cream");
        // Clears the gate for the next Update; holders filled below are "full" by then, so they do
        // not restart the timer.
        isMachineProcessing = false;
        for (int i = 0; i < _DrinkOrderController._HoldersDetails[0].holderNo.Length; i++)
        {
            if (!_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.activeInHierarchy)
            {
                continue;
            }
            Debug.Log("DC : juice in create ice cream111");
            // Exactly childNoToInstantiate children means the glass is present but the product is
            // not; isInstGlass also blocks a second product.
            if (_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform.childCount != childNoToInstantiate || _DrinkOrderController._HoldersDetails[0].holderNo[i].isInstGlass)
            {
                continue;
            }
            Debug.Log("DC : juice in create ice cream222");
            // For a coffee machine with liquid animation, the pour particles, animation and sound
            // are stopped and the first child's sprite is hidden before the product appears.
            if (isLiquidAnimation && isCoffeeMachine)
            {
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponentInChildren<ParticleSystem>().Stop();
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponent<Animator>().SetTrigger("resetAnim");
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                SoundController.Instance.PouringSoundStop();
            }
            Debug.Log("DC : Soup On Shelf Now !!!!");
            Transform product = Object.Instantiate(productToInstantiate, _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform);
            product.localRotation = Quaternion.identity;
            product.localScale = Vector2.one;
            product.name = name + MyConstants.IceCreamTag;
            // Drawn at SortingOrder, one above the glass made by GenerateGlass.
            product.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
            _DrinkOrderController._HoldersDetails[0].holderNo[i].isInstGlass = true;
            _DrinkOrderController._HoldersDetails[0].holderNo[i].itemToDestroyOnServe = product.gameObject;
            // DrinkOrderController compares this factoryID with the order's ingredient IDs.
            _DrinkOrderController._HoldersDetails[0].holderNo[i].deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
            _DrinkOrderController._HoldersDetails[0].holderNo[i].isOccupied = "full";
            // Outside both tutorials, the order object's collider is enabled so a click can serve.
            if (!GamePlayTutorialController.isSteakGPTutorialActive && !GamePlayTutorialController.isBreakfastTutorialActive)
            {
                _DrinkOrderController.GetComponent<Collider2D>().enabled = true;
            }
        }
    }

    public IEnumerator CallGenerateGlass()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("DC : Generate Glass Delay");
        GenerateGlass();
    }

    public void GenerateGlass()
    {
        for (int i = 0; i < _DrinkOrderController._HoldersDetails[0].holderNo.Length; i++)
        {
            Debug.Log("DC : How Much Count3333");
            if (!_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.activeInHierarchy)
            {
                continue;
            }
            Debug.Log("DC : How Much Count887");
            Debug.Log("DC : Child Count " + _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform.childCount + " childNoToInstantiate - 1 :: " + (childNoToInstantiate - 1) + " i " + i);
            // Only holders with exactly one child fewer than childNoToInstantiate, meaning no
            // glass yet, receive one.
            if (_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform.childCount != childNoToInstantiate - 1)
            {
                continue;
            }
            Debug.Log("DC : How Much Count666");
            // The upgrade level comes from the store entry indexed by the ID on the holder's
            // ID_Holder child, and it selects the glass prefab.
            int currentUpgradeLevel = StoreController.Instance.StoreItemArray[_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponentInChildren<ID_Holder>().ID].CurrentUpgradeLevel;
            Debug.Log("DC : How Much Count666" + currentUpgradeLevel);
            Transform glass = Object.Instantiate(tempGlass[currentUpgradeLevel], _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.transform);
            glass.localPosition = Vector2.zero;
            glass.localRotation = Quaternion.identity;
            glass.localScale = Vector2.one;
            glass.name = "TempLiquid" + MyConstants.IceCreamTag;
            glass.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder - 1;
            if (!_DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.activeInHierarchy)
            {
                continue;
            }
            if (isCoffeeMachine)
            {
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponent<Animator>().SetTrigger("FillJuice1");
            }
            Debug.Log("DC : How Much Count123" + currentUpgradeLevel);
            // Without liquid animation no particles play; with it, they play only for upgrade
            // levels 0, 1 and 2.
            if (!isLiquidAnimation)
            {
                continue;
            }
            if (currentUpgradeLevel == 0)
            {
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponentInChildren<ParticleSystem>().Play();
                Debug.Log("DC : How Much Count456");
            }
            else if (currentUpgradeLevel == 1)
            {
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponentInChildren<ParticleSystem>().Play();
            }
            else if (currentUpgradeLevel == 2)
            {
                _DrinkOrderController._HoldersDetails[0].holderNo[i].holderGO.GetComponentInChildren<ParticleSystem>().Play();
            }
        }
    }
}
