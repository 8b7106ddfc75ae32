/*
 * Runs one drink or ice cream machine over its list of holders. One second after Awake, it puts a
 * placeholder glass in each ready holder. Update starts the TimerController countdown when an
 * active holder reports "empty". Once instantiateIceCream becomes true, CreateIceCream puts the
 * product into each holder with a placeholder, records its factoryID and marks it full.
 * isMachineProcessing stays true from the timer start until the products are created, which blocks
 * new scans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IceCreamController : Singleton<IceCreamController>
{
    public TimerController _TimerController;
    /// <summary>
    /// Used as the prefix for each created product's name.
    /// </summary>
    public string name;
    public float timeToMake;
    public int ID;
    public bool isMachineProcessing;
    public bool instantiateIceCream;
    public List<GameObject> Holderts;
    public int SortingOrder;
    public Transform productToInstantiate;
    public string currentHolder = "nothing";
    public Transform[] tempGlass;
    /// <summary>
    /// GenerateGlass acts on holders with one child fewer than this, and CreateIceCream on holders
    /// with exactly this many. With a value of 2, a holder with one child gets the placeholder,
    /// reaches two, and is then ready for the product.
    /// </summary>
    public int childNoToInstantiate;
    public bool isLiquidAnimation;
    public bool isIceCreamShakeMachine;
    void Awake()
	{
		Init();
	}

    void Init()
    {
        isMachineProcessing = false;
        // Started from Awake, so the placeholders appear one second after the object first wakes.
        StartCoroutine(CallGenerateGlass());
        instantiateIceCream = false;
        currentHolder = "nothing";
    }

    void Start()
    {
    }

    void Update()
    {
        // Once an empty active holder sets it here, no new scan runs until CreateIceCream clears the
        // flag. Every empty active holder calls TimerSetUp, but only the first call starts the
        // timer. SortingOrder ends up as the last empty holder's value.
        if (!isMachineProcessing)
        {
            for (int i = 0; i < Holderts.Count; i++)
            {
                if (Holderts[i].activeSelf && Holderts[i].GetComponent<HolderInfo>().isOccupied == "empty")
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
            // The product's sorting order is taken from the SortingOrder field inside
            // CreateIceCream.
            CreateIceCream(Holderts, SortingOrder);
        }
    }

    public void TimerSetUp()
    {
        // While the timer is running, further calls do nothing.
        if (!_TimerController.isTimerRunning)
        {
            _TimerController.isTimerRunning = true;
            isMachineProcessing = true;
            // Only a shake machine without liquid animation plays the mixer sound, and only if it
            // is not already playing, and fires "blueMachine".
            if (!isLiquidAnimation && isIceCreamShakeMachine)
            {
                if (!SoundController.Instance.isMixerPLaying())
                {
                    SoundController.Instance.MixerSound();
                }
                this.GetComponent<Animator>().SetTrigger("blueMachine");
            }
            // The timer pops in by scaling to one over 0.3 s with an overshoot ease.
            iTween.ScaleTo(_TimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f,
                "easetype", iTween.EaseType.easeOutBack,
                "islocal", true));
            _TimerController.StartCoroutine(_TimerController.TimerStart(timeToMake));
        }
    }

    public void CreateIceCream(List<GameObject> holder, int sortOrder)
    {
        // Cleared first so that the next Update can scan again and begin a new cycle for any
        // holder still empty.
        isMachineProcessing = false;

        for (int i = 0; i < holder.Count; i++)
        {
            // Every active holder holding a placeholder is filled in this one call.
            if (holder[i].activeInHierarchy && holder[i].transform.childCount == childNoToInstantiate)
            {
                if (isLiquidAnimation)
                {
                    SoundController.Instance.PouringSoundStop();
                    holder[i].GetComponentInChildren<ParticleSystem>().Stop();
                }
                Transform productInstantitae = Instantiate(productToInstantiate, holder[i].transform);
                productInstantitae.localPosition = Vector2.zero;
                productInstantitae.localRotation = Quaternion.identity;
                productInstantitae.localScale = Vector2.one;
                productInstantitae.name = name + MyConstants.IceCreamTag;
                // The placeholder sits at SortingOrder - 1, so the product draws on top of it.
                productInstantitae.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
                holder[i].GetComponent<OrderController>().itemToDestroyOnServe = productInstantitae.gameObject;
                holder[i].GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder
                    .Add(productInstantitae.GetComponent<IngredientController>().factoryID);
                holder[i].GetComponent<HolderInfo>().isOccupied = "full";
                holder[i].GetComponent<Collider2D>().enabled = true;
                if (SoundController.Instance.isMixerPLaying())
                {
                    SoundController.Instance.MixerSoundStop();
                    
                }
            }
        }
    }

    public IEnumerator CallGenerateGlass()
    {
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
                    // The level found through the ID_Holder in the holder's children selects the
                    // tempGlass prefab, so tempGlass needs an entry for each reachable level.
                    int storeItemLevel = StoreController.Instance.StoreItemArray[holder[i].GetComponentInChildren<ID_Holder>().ID].CurrentUpgradeLevel;
                    if (holder[i].activeInHierarchy)
                    {
                        holder[i].GetComponent<Animator>().SetTrigger("FillCola");
                        Debug.Log("How Much Count123" + storeItemLevel);
                        if (isLiquidAnimation)
                        {
                            SoundController.Instance.PouringSound();
                            // Particles play for levels 0, 1 and 2 alike; any other level still
                            // plays the pouring sound but no particles.
                            if (storeItemLevel == 0)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                                Debug.Log("How Much Count456");
                            }
                            else if (storeItemLevel == 1)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                            }
                            else if (storeItemLevel == 2)
                            {
                                holder[i].GetComponentInChildren<ParticleSystem>().Play();
                            }
                        }
                    }
                    Transform tempGlassToInst = Instantiate(tempGlass[storeItemLevel], holder[i].transform);
                    tempGlassToInst.localPosition = Vector2.zero;
                    tempGlassToInst.localRotation = Quaternion.identity;
                    tempGlassToInst.localScale = Vector2.one;
                    tempGlassToInst.name = "TempLiquid" + MyConstants.IceCreamTag;
                    tempGlassToInst.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder - 1;
                }
            }
        }
    }
}
