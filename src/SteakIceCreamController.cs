/*
 * Drives a cooking machine whose holders are GameObjects carrying HolderInfo, SteakOrderController
 * and, for non-coffee machines, PositionController. A release on this object disables its collider
 * and starts the cook timer. During the steak tutorial this happens only on the matching step, and
 * for a cheesecake timer the oven closes and its light fade starts. Update also starts the timer
 * unprompted whenever isMachineProcessing is clear and an active holder is "empty". When
 * instantiateIceCream turns true, CreateIceCream places the product, records its ID, marks the
 * holder and enables a collider for serving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SteakIceCreamController : MonoBehaviour
{
    public CommonTimerController _CommonTimerController;

    public string name;

    public string tutorialSTR;

    public float timeToMake;

    public int ID;

    public bool isMachineProcessing;

    public bool instantiateIceCream;

    public string currentHolder = "nothing";

    /// <summary>
    /// Holder objects read in place of DrinkOrderController's holder array; each is expected to
    /// carry HolderInfo and SteakOrderController.
    /// </summary>
    public List<GameObject> Holderts;

    public int SortingOrder;

    public Transform productToInstantiate;

    public Transform[] tempGlass;

    public int childNoToInstantiate;

    public bool isLiquidAnimation;

    public bool isIceCreamShakeMachine;

    public bool isWorkingOnTap;

    public bool isCoffeeMachine;

    public SpriteRenderer iceCreamFridgeClose;

    public SpriteRenderer iceCreamFridgeOpen;

    public SpriteRenderer ovenClose;

    public SpriteRenderer ovenOpen;

    public GameObject ovenLight;

    public Sprite machineWorking;

    public Sprite machineNotWorking;

    private void Awake()
    {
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
        if (GamePlayTutorialController.isSteakGPTutorialActive)
        {
            // In the steak tutorial, only the step named by tutorialSTR starts cooking, and
            // nothing starts once the game has finished.
            if (!(GamePlayTutorialController.Instance.currentTutorial == tutorialSTR) || CommonManager.gameIsFinished)
            {
                return;
            }
            // Disabling the collider ignores further clicks on the machine while it cooks.
            GetComponent<Collider2D>().enabled = false;
            if (_CommonTimerController.isBisqueTimer)
            {
                // The tutorial's bin highlight for the current timer kind is hidden once the
                // machine is used.
                GamePlayTutorialController.Instance.bisqueBinFill.SetActive(false);
            }
            if (_CommonTimerController.isCheeseCakeTimer)
            {
                ovenClose.enabled = true;
                ovenOpen.enabled = false;
                // Clearing any pending finishFade trigger before setting startFade keeps the light
                // from jumping into its finish state right after starting.
                ovenLight.GetComponent<Animator>().ResetTrigger("finishFade");
                ovenLight.GetComponent<Animator>().SetTrigger("startFade");
                GamePlayTutorialController.Instance.cheeseCakeBinFill.SetActive(false);
            }
            TimerSetUp();
        }
        else if (!CommonManager.gameIsFinished)
        {
            // This branch tolerates a missing collider, unlike the tutorial branch.
            if (GetComponent<Collider2D>() != null)
            {
                GetComponent<Collider2D>().enabled = false;
            }
            if (_CommonTimerController.isCheeseCakeTimer)
            {
                ovenClose.enabled = true;
                ovenOpen.enabled = false;
                ovenLight.GetComponent<Animator>().ResetTrigger("finishFade");
                ovenLight.GetComponent<Animator>().SetTrigger("startFade");
            }
            TimerSetUp();
        }
    }

    private void Update()
    {
        // The same once-per-clear scan as DrinkPrepareController.Update, but reading HolderInfo;
        // the last active empty holder sets SortingOrder.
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
            CreateIceCream(Holderts, SortingOrder);
        }
    }

    /// <summary>
    /// Ignored while the timer runs; otherwise the timer pops in over 0.3 s and a timeToMake-second
    /// countdown starts on the timer's own component.
    /// </summary>
    public void TimerSetUp()
    {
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

    public void CreateIceCream(List<GameObject> holder, int sortOrder)
    {
        Debug.Log("juice banao in create ice cream");
        isMachineProcessing = false;
        for (int i = 0; i < holder.Count; i++)
        {
            if (!holder[i].activeInHierarchy)
            {
                continue;
            }
            Debug.Log("juice in create ice cream111");
            // Exactly childNoToInstantiate children means the glass is placed and the product is
            // not; there is no isInstGlass flag here, so the count alone decides.
            if (holder[i].transform.childCount != childNoToInstantiate)
            {
                continue;
            }
            Debug.Log("juice in create ice cream222");
            if (isLiquidAnimation && isCoffeeMachine)
            {
                holder[i].GetComponentInChildren<ParticleSystem>().Stop();
                holder[i].GetComponent<Animator>().SetTrigger("resetAnim");
                holder[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                SoundController.Instance.PouringSoundStop();
            }
            // Above upgrade level 0, the sprite on productToInstantiate itself is replaced by
            // orderUpgradeSPR at that level, so this clone and later ones use it. At level 0 the
            // sprite is left as it is.
            if (GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
            {
                productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
            }
            Debug.Log("Soup On Shelf Now !!!!");
            Transform product = Object.Instantiate(productToInstantiate, holder[i].transform);
            // Non-coffee products sit at the holder's PositionController offset; coffee products
            // sit at the holder origin.
            if (!isCoffeeMachine)
            {
                product.localPosition = holder[i].GetComponent<PositionController>().pos;
            }
            else
            {
                product.localPosition = Vector2.zero;
            }
            product.localRotation = Quaternion.identity;
            product.localScale = Vector2.one;
            product.name = name + MyConstants.IceCreamTag;
            product.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
            // SteakOrderController receives the product so it can remove it when the order is
            // served.
            holder[i].GetComponent<SteakOrderController>().itemToDestroyOnServe = product.gameObject;
            holder[i].GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(product.GetComponent<IngredientController>().factoryID);
            // A bisque timer marks the holder "bisque" rather than "full"; either value keeps
            // Update from restarting the timer, since it reacts only to "empty".
            if (_CommonTimerController.isBisqueTimer)
            {
                holder[i].GetComponent<HolderInfo>().isOccupied = "bisque";
            }
            else
            {
                holder[i].GetComponent<HolderInfo>().isOccupied = "full";
            }
            // Coffee machines enable the collider on the holder's parent, except during the
            // breakfast tutorial, when none is enabled; other machines enable the holder's own
            // collider.
            if (!GamePlayTutorialController.isBreakfastTutorialActive && isCoffeeMachine)
            {
                holder[i].GetComponentInParent<Collider2D>().enabled = true;
            }
            else if (!isCoffeeMachine)
            {
                holder[i].GetComponent<Collider2D>().enabled = true;
            }
        }
    }

    public IEnumerator CallGenerateGlass()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("Generate Glass Delay");
        GenerateGlass(Holderts, SortingOrder);
    }

    /// <summary>
    /// Places glasses over the Holderts list the same way as DrinkPrepareController.GenerateGlass,
    /// using the FillCoffee1 trigger for coffee machines and particles only for upgrade levels 0 to
    /// 2.
    /// </summary>
    public void GenerateGlass(List<GameObject> holder, int sortOrder)
    {
        for (int i = 0; i < holder.Count; i++)
        {
            Debug.Log("How Much Count3333");
            if (!holder[i].activeInHierarchy)
            {
                continue;
            }
            Debug.Log("How Much Count887");
            Debug.Log("Child Count " + holder[i].transform.childCount + " childNoToInstantiate - 1 :: " + (childNoToInstantiate - 1) + " i " + i);
            if (holder[i].transform.childCount != childNoToInstantiate - 1)
            {
                continue;
            }
            Debug.Log("How Much Count666");
            int currentUpgradeLevel = StoreController.Instance.StoreItemArray[holder[i].GetComponentInChildren<ID_Holder>().ID].CurrentUpgradeLevel;
            Debug.Log("How Much Count666" + currentUpgradeLevel);
            Transform glass = Object.Instantiate(tempGlass[currentUpgradeLevel], holder[i].transform);
            glass.localPosition = Vector2.zero;
            glass.localRotation = Quaternion.identity;
            glass.localScale = Vector2.one;
            glass.name = "TempLiquid" + MyConstants.IceCreamTag;
            // One below SortingOrder, so the product placed later draws over the glass.
            glass.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder - 1;
            if (!holder[i].activeInHierarchy)
            {
                continue;
            }
            if (isCoffeeMachine)
            {
                holder[i].GetComponent<Animator>().SetTrigger("FillCoffee1");
            }
            Debug.Log("How Much Count123" + currentUpgradeLevel);
            if (!isLiquidAnimation)
            {
                continue;
            }
            if (currentUpgradeLevel == 0)
            {
                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                Debug.Log("How Much Count456");
            }
            else if (currentUpgradeLevel == 1)
            {
                holder[i].GetComponentInChildren<ParticleSystem>().Play();
            }
            else if (currentUpgradeLevel == 2)
            {
                holder[i].GetComponentInChildren<ParticleSystem>().Play();
            }
        }
    }
}
