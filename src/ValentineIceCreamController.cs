/*
 * Runs a machine that, after a timer, produces an item into each waiting holder in Holderts.
 * Update starts TimerSetUp when it sees an active holder marked "empty". When instantiateIceCream
 * is true (this class only clears it), Update calls CreateIceCream, which fills holders and marks
 * them "full". In gingerbread-timer mode a tap closes the oven and links each holder's
 * ValentineBinController to this machine. In that mode the produced items are registered for
 * removal on tap rather than added to the delivery queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValentineIceCreamController : MonoBehaviour
{
    public ValentineTimerController _TimerController;
    public string name;
    public float timeToMake;
    public int ID;
    public bool isMachineProcessing = false;
    public bool instantiateIceCream = false;
    public List<GameObject> Holderts;
    public int SortingOrder;
    public Transform productToInstantiate;
    public Transform[] tempGlass;
    public int childNoToInstantiate;
    public bool isLiquidAnimation;
    public bool isIceCreamShakeMachine;
    public bool isWorkingOnTap = false;

    public SpriteRenderer ovenOpen;
    public SpriteRenderer ovenClose;

    public string currentHolder = "nothing";


    void Awake()
    {
        Init();
    }

    void Init()
    {
        isMachineProcessing = false;
        instantiateIceCream = false;
        currentHolder = "nothing";
    }

    void Start()
    { }

    private void OnMouseUp()
    {
        if (!CommonManager.gameIsFinished)
        {
            // The collider is turned off to block repeated taps; ValentineBinController turns it
            // back on after placing its item.
            gameObject.GetComponent<Collider2D>().enabled = false;
            if (_TimerController.isGingerBreadTimer)
            {
                ovenClose.enabled = true;
                ovenOpen.enabled = false;

                for (int i = 0; i < Holderts.Count; i++)
                {
                    Holderts[i].GetComponent<ValentineBinController>()._ValentineIceCreamController = this;
                }
            }

            // TimerSetUp does nothing while the timer is already running.
            TimerSetUp();
        }
    }

    void Update()
    {
        // Once an empty holder is found, isMachineProcessing stops the holders being checked again
        // every frame until CreateIceCream resets it. The sort order comes from the last empty
        // holder found.
        if (!isMachineProcessing)
        {
            for (int i = 0; i < Holderts.Count; i++)
            {
                // isWorkingOnTap stops the machine from starting automatically when a holder
                // empties.
                if (Holderts[i].activeSelf && Holderts[i].GetComponent<HolderInfo>().isOccupied == "empty" && !isWorkingOnTap)
                {
                    isMachineProcessing = true;
                    SortingOrder = Holderts[i].GetComponent<HolderInfo>().sortingOrder;
                    TimerSetUp();
                }
            }
        }

        if (instantiateIceCream)
        {
            instantiateIceCream = false;
            CreateIceCream(Holderts, SortingOrder);
            return;
        }
    }

    public void TimerSetUp()
    {
        // This guard keeps a second countdown coroutine from starting on the same timer.
        if (!_TimerController.isTimerRunning)
        {
            _TimerController.isTimerRunning = true;
            isMachineProcessing = true;

            // The mixer animation and sound play only for shake machines without liquid animation,
            // and the sound is not restarted if it is already playing.
            if (!isLiquidAnimation && isIceCreamShakeMachine)
            {
                if (!SoundController.Instance.isMixerPLaying())
                {
                    SoundController.Instance.MixerSound();
                }

                GetComponent<Animator>().SetTrigger("juicerMachine");
            }
            iTween.ScaleTo(_TimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
            _TimerController.StartCoroutine(_TimerController.TimerStart(timeToMake));
        }
    } 

    public void CreateIceCream(List<GameObject> holder, int sortOrder)
    {
        // The reset lets Update detect the next empty holder.
        isMachineProcessing = false;
        for (int i = 0; i < holder.Count; i++)
        {
            // childNoToInstantiate filters holders by child count. Example: with a value of 1, a
            // holder with exactly one child gets an item and then has two children, so the next
            // run skips it.
            if (holder[i].activeInHierarchy && holder[i].transform.childCount == childNoToInstantiate)
            {
                Transform _child;

                _child = Instantiate(productToInstantiate, holder[i].transform);
                _child.localPosition = Vector2.zero;
                _child.localRotation = Quaternion.identity;
                _child.localScale = Vector2.one;
                _child.name = name + MyConstants.IceCreamTag;
                // The sorting order comes from the SortingOrder field recorded by Update.
                _child.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
                if (!_TimerController.isGingerBreadTimer)
                {
                    // Outside gingerbread mode, the new item becomes what serving destroys and its
                    // factory ID joins the holder's queue.
                    holder[i].GetComponent<ValentineOrderController>().itemToDestroyOnServe = _child.gameObject;

                    holder[i].GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Add(_child.GetComponent<IngredientController>().factoryID);
                }
                else if (_TimerController.isGingerBreadTimer)
                {
                    holder[i].GetComponent<ValentineBinController>().itemToDestroyOnTap = _child.gameObject;
                }

                // "full" keeps Update from treating this holder as empty until something resets
                // it.
                holder[i].GetComponent<HolderInfo>().isOccupied = "full";
                holder[i].GetComponent<Collider2D>().enabled = true;
            }
        }
    }
}
