/*
 * Runs a machine that puts products into a list of holders; the flags choose ice cream, toast or
 * juice behaviour. Awake starts CallGenerateGlass, which after one second places a placeholder
 * glass, chosen by upgrade level, in each active holder that is one child short. Unless the
 * machine works on tap, Update scans once per cycle for an "empty" active holder and starts the
 * timer; tap machines start it through OnMouseUp instead. When the public instantiateIceCream flag
 * turns true, which nothing in this class does, Update calls CreateIceCream. CreateIceCream spawns
 * the product, marks holders "full" and clears isMachineProcessing so the next scan can run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CroissantIceCreamController : MonoBehaviour
{
    public CommonTimerController _CommonTimerController;
    /// <summary>
    /// Prefix for the names of spawned products, joined with MyConstants.IceCreamTag.
    /// </summary>
    public string name;
    public string tutorialSTR;
    public float timeToMake;
    public int ID;
    public bool isMachineProcessing = false;
    public bool instantiateIceCream;
    public List<GameObject> Holderts;
    public int SortingOrder;
    public Transform productToInstantiate;
    /// <summary>
    /// Indexed by each holder's store upgrade level, so there must be one prefab for every level
    /// from 0 up.
    /// </summary>
    public Transform[] tempGlass;
    /// <summary>
    /// A holder with exactly one child fewer than this count gets the placeholder glass, and a
    /// holder with exactly this count gets the product. With 2, a holder with one child gets a
    /// glass, and the glass brings it to two children, ready for the product.
    /// </summary>
    public int childNoToInstantiate;
    public string currentHolder = "nothing";
    public bool isLiquidAnimation;
    public bool isIceCreamShakeMachine;
    public bool isWorkingOnTap;
    public bool isOrangeJuiceMachine;
    public SpriteRenderer iceCreamFridgeClose;
    public SpriteRenderer iceCreamFridgeOpen;
    public SpriteRenderer toastInsideMachine, toastOutsideMachine;
    public Sprite machineWorking, machineNotWorking;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        isMachineProcessing = false;
        // Started here, but GenerateGlass runs only after the one-second wait in the coroutine.
        StartCoroutine(CallGenerateGlass());
        instantiateIceCream = false;
        currentHolder = "nothing";
    }

    private void Start()
    {
    }

    private void OnMouseUp()
    {
        // During the breakfast tutorial a click counts only when the current tutorial step equals
        // tutorialSTR; for the toast machine it also hides the tutorial's fill hint.
        if (GamePlayTutorialController.isBreakfastTutorialActive)
        {
            if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
            {
                if (!CommonManager.gameIsFinished)
                {
                    // Disabling the collider blocks further clicks while the machine works.
                    GetComponent<Collider2D>().enabled = false;
                    if (_CommonTimerController.isToastTimer == true)
                    {
                        GamePlayTutorialController.Instance.toastMachineFill.SetActive(false);
                        toastInsideMachine.enabled = true;
                        toastOutsideMachine.enabled = false;
                        GetComponent<SpriteRenderer>().sprite = machineWorking;
                        for (int i = 0; i < Holderts.Count; i++)
                        {
                            // Each holder must carry a CroissantBinController, which gets a
                            // reference to this machine.
                            Holderts[i].GetComponent<CroissantBinController>()._CroissantIceCreamController = this;
                        }
                    }

                    TimerSetUp();
                }
            }
        }
        else
        {
            if (!CommonManager.gameIsFinished)
            {
                GetComponent<Collider2D>().enabled = false;
                if (_CommonTimerController.isIceCreamTimer == true)
                {
                    iceCreamFridgeClose.enabled = true;
                    iceCreamFridgeOpen.enabled = false;
                }
                else if (_CommonTimerController.isToastTimer == true)
                {
                    toastInsideMachine.enabled = true;
                    toastOutsideMachine.enabled = false;
                    GetComponent<SpriteRenderer>().sprite = machineWorking;
                    for (int i = 0; i < Holderts.Count; i++)
                    {
                        Holderts[i].GetComponent<CroissantBinController>()._CroissantIceCreamController = this;
                    }
                }
                TimerSetUp();
            }
        }
    }

    void Update()
    {
        if (!isMachineProcessing)
        {
            // Set before the loop, so the scan runs once per cycle: if no active holder is "empty"
            // in that frame, Update does not look again until CreateIceCream clears the flag.
            isMachineProcessing = true;
            for (int i = 0; i < Holderts.Count; i++)
            {
                if (Holderts[i].activeSelf == true)
                {
                    if (Holderts[i].GetComponent<HolderInfo>().isOccupied == "empty")
                    {
                        if (!isWorkingOnTap)
                        {
                            // With several empty holders, the last one scanned sets SortingOrder.
                            // TimerSetUp ignores calls while the timer runs, so only one countdown
                            // starts.
                            SortingOrder = Holderts[i].GetComponent<HolderInfo>().sortingOrder;
                            TimerSetUp();
                        }
                    }
                }
            }
        }
        if (instantiateIceCream == true)
        {
            if (!isWorkingOnTap)
            {
                Debug.Log("juice in ice cream controller");
                instantiateIceCream = false;
                CreateIceCream(Holderts, SortingOrder);
            }
        }
    }

    public void TimerSetUp()
    {
        // Guards against restarting a countdown that is already running; the pouring sound plays
        // only for the orange juice machine.
        if (!_CommonTimerController.isTimerRunning)
        {
            if(isOrangeJuiceMachine)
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
            // Every active holder with the exact child count gets a product in one call, and each
            // spawned product uses the SortingOrder field.
            if (holder[i].activeInHierarchy)
            {
                Debug.Log("juice in create ice cream111");
                if (holder[i].transform.childCount == childNoToInstantiate)
                {
                    Debug.Log("juice in create ice cream222");
                    if (isLiquidAnimation && isOrangeJuiceMachine)
                    {
                        // Juice: stops the pour particles, resets the holder animation and hides
                        // the sprite on the holder's first child.
                        holder[i].GetComponentInChildren<ParticleSystem>().Stop();
                        holder[i].GetComponent<Animator>().SetTrigger("resetAnim");
                        holder[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        SoundController.Instance.PouringSoundStop();
                    }
                    if (GetComponent<ID_Holder>() != null && _CommonTimerController.isToastTimer)
                    {
                        // The sprite is changed on productToInstantiate itself before copying, so
                        // the copy gets it and the change stays for later calls. At level 0 the
                        // current sprite stays.
                        if (StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                        {
                            productToInstantiate.GetComponent<SpriteRenderer>().sprite = GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
                        }
                    }
                    Transform t = Instantiate(productToInstantiate, holder[i].transform);

                    // Juice sits at the holder's origin; other products use the holder's
                    // PositionController offset.
                    if (!isOrangeJuiceMachine)
                    {
                        t.localPosition = holder[i].GetComponent<PositionController>().pos;
                    }
                    else
                    {
                        t.localPosition = Vector2.zero;
                    }
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector2.one;
                    t.name = name + MyConstants.IceCreamTag;
                    t.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
                    // Non-toast products are registered for serving and their factoryID joins the
                    // delivery queue; toast is handed to the holder's BreakfastBinController as
                    // the item removed on tap.
                    if (!_CommonTimerController.isToastTimer)
                    {
                        holder[i].GetComponent<CroissantOrderController>().itemToDestroyOnServe = t.gameObject;
                        holder[i].GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(t.GetComponent<IngredientController>().factoryID);
                    }
                    else
                    {
                        holder[i].GetComponent<BreakfastBinController>().itemToDestroyOnTap = t.gameObject;
                    }
                    // Marking the holder "full" keeps Update's scan from restarting the timer for
                    // it.
                    holder[i].GetComponent<HolderInfo>().isOccupied = "full";
                    if (!GamePlayTutorialController.isBreakfastTutorialActive)
                    {
                        // While the breakfast tutorial is active the holder stays unclickable.
                        holder[i].GetComponent<Collider2D>().enabled = true;
                    }
                }
            }
        }
    }



    public IEnumerator CallGenerateGlass()
    {
        // The one-second wait happens before the first glass is placed.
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
                if (holder[i].transform.childCount == childNoToInstantiate - 1)
                {
                    Debug.Log("How Much Count666");
                    // The level comes from the first ID_Holder among the holder's children and
                    // selects the glass prefab.
                    int iceCreamLevel = StoreController.Instance.StoreItemArray[holder[i].GetComponentInChildren<ID_Holder>().ID].CurrentUpgradeLevel;
                    Debug.Log("How Much Count666" + iceCreamLevel);
                    Transform t = Instantiate(tempGlass[iceCreamLevel], holder[i].transform);
                    t.localPosition = Vector2.zero;
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector2.one;
                    t.name = "TempLiquid" + MyConstants.IceCreamTag;
                    // One below SortingOrder, so the product spawned later draws above its
                    // placeholder glass.
                    t.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder - 1;
                    if (holder[i].activeInHierarchy)
                    {
                        if (isOrangeJuiceMachine)
                        {
                            holder[i].GetComponent<Animator>().SetTrigger("FillJuice1");
                        }
                        Debug.Log("How Much Count123" + iceCreamLevel);
                        // Particles play only for levels 0, 1 and 2; at higher levels the glass
                        // appears without them.
                        if (isLiquidAnimation)
                        {
                            if (iceCreamLevel == 0)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                                Debug.Log("How Much Count456");
                            }
                            else if (iceCreamLevel == 1)
                            {

                                holder[i].GetComponentInChildren<ParticleSystem>().Play();

                            }
                            else if (iceCreamLevel == 2)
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
