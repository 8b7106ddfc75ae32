/*
 * Drives a cooking item that BinController spawned on a holder. TimerSetUp starts the countdown on
 * the category's timer. A tap moves a cooked item onto a matching serving holder, or discards it
 * once burned. The move goes through CheckTrayAvailibility, which tests the serving holder and, on
 * success, places servingGO, advances the holder's state and appends its factoryID. Either outcome
 * resets the cooking holder to "empty" and destroys this object.
 */
using UnityEngine;

public class CookingController : MonoBehaviour
{

	public int ID;
	[SerializeField]
	private float totalCookingTime;
	[SerializeField]
	private float cookingTime;
	[SerializeField]
	private float burnTime;
	[SerializeField]
	private string status;
	public string cookedSprPath;
	public string burnedSprPath;
	/// <summary>
	/// State written into a serving holder once this item lands on it.
	/// </summary>
	public string occupiedBy;
	/// <summary>
	/// State a serving holder must show to accept this item.
	/// </summary>
	public string preReq;
	public ServingHelper _ServingHelper;
	/// <summary>
	/// Cached in Start and used as the serving-holder count by the tap loops.
	/// </summary>
	private int holdersLength;
	/// <summary>
	/// When true, the item is stacked inside the serving holder's existing itemToDestroyOnServe
	/// instead of a new container.
	/// </summary>
	public bool isNotFirstIngredient = false;

	public TimerController _TimerController;
	public CommonTimerController _CommonTimerController;
	public GameObject timer;
	public Transform CookingHolderRef;
	public string tutorialSTR;
	/// <summary>
	/// Optional transforms that are moved when a stacked item is placed; both must be set.
	/// </summary>
	public Transform burgerBunAfterPatty;
	public Transform burgerBunLowerAfterPatty;

	public float TotalCookingTime
	{
		get
		{ return totalCookingTime; }

		set
		{ this.totalCookingTime = value; }
	}

	public float CookingTime
	{
		get
		{ return cookingTime; }

		set
		{ this.cookingTime = value; }
	}
	public float BurnTime
	{
		get
		{ return burnTime; }

		set
		{ this.burnTime = value; }
	}

	public string Status
	{
		get
		{ return status; }

		set
		{ this.status = value; }
	}

	void Awake()
	{
		// Awake runs during Instantiate, so CookingTime is ready when BinController calls
		// TimerSetUp in the same frame, before Start.
		CookingTime = TotalCookingTime;
	}

	void Start()
	{
		// The parent must carry a HolderInfo, which holds when BinController instantiates this
		// directly under a holder.
		_ServingHelper = transform.parent.GetComponent<HolderInfo>()._ServingHelper;
		holdersLength = _ServingHelper.ServingHolders.Length;
	}

	/// <summary>
	/// Each loop walks the active serving holders in order and stops at the first one that accepts
	/// the item. Discarding also happens inside the loop, so a burned item is thrown away only when
	/// some serving holder is active. Only the tutorial branches report the burn to
	/// CheckForLevelCompletion.
	/// </summary>
	private void OnMouseDown()
	{
		if (CommonManager.gameIsFinished == false)
		{
			Debug.Log("1---holdersLength " + holdersLength);
			if (GamePlayTutorialController.isTutorialActive || GamePlayTutorialController.isComboTutorialActive)
			{
				for (int i = 0; i < holdersLength; i++)
				{
					if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
					{
						Debug.Log("2");
						// A matching holder that fails the check passes the tap to the next
						// holder. Any burned item goes to the else branch on the first active
						// holder.
						if (_ServingHelper.ServingHolders[i].isOccupied == this.preReq && Status != "burned")
						{
							Debug.Log("3");
							if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR && CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
							{
								Debug.Log("4");
								GamePlayTutorialController.Instance.ChangeToAddTopping(GamePlayTutorialController.Instance.putInTrayTutorial);
								// Repeats the state write already made inside
								// CheckTrayAvailibility.
								_ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
								// Frees the cooking holder, so a bin whose preReq is "empty" can
								// use it again.
								transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
								Destroy(gameObject);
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
							Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
							Destroy(gameObject);
							SoundController.Instance.BinSound();
							return;
						}
					}
				}
			}
			else if (GamePlayTutorialController.isBurgerTutorialActive)
			{
				for (int i = 0; i < holdersLength; i++)
				{
					if (_ServingHelper.ServingHolders[i].gameObject.activeSelf)
					{
						Debug.Log("2");
						if (_ServingHelper.ServingHolders[i].isOccupied == this.preReq && Status != "burned")
						{
							Debug.Log("3");
							if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR && CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
							{
								Debug.Log("4");
								GamePlayTutorialController.Instance.ChangeToServeOrderBurger(GamePlayTutorialController.Instance.putInTrayTutorial);
								_ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
								transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
								Destroy(gameObject);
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
							Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
							Destroy(gameObject);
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
						Debug.Log("2");
						if (_ServingHelper.ServingHolders[i].isOccupied == this.preReq && Status != "burned")
						{
							Debug.Log("3");
							if (CheckTrayAvailibility(_ServingHelper.ServingHolders[i]))
							{
								Debug.Log("4");
								_ServingHelper.ServingHolders[i].isOccupied = occupiedBy;
								transform.parent.GetComponent<HolderInfo>().isOccupied = "empty";
								Destroy(gameObject);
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
							Destroy(gameObject);
							SoundController.Instance.BinSound();
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns false with no side effects unless the holder's parent is active, its state equals
	/// preReq and Status is "cooked". Otherwise it places the serving item and returns true.
	/// </summary>
	public bool CheckTrayAvailibility(HolderInfo holderInfoo)
	{
		Debug.Log("Checking...->" + gameObject.name);
		if (holderInfoo.transform.parent.gameObject.activeSelf)
		{
			Debug.Log("Checking1...->" + holderInfoo.name + " --- " + holderInfoo.isOccupied + " --- " + preReq);
			if (holderInfoo.isOccupied == this.preReq && Status == "cooked")
			{
				Debug.Log("Checking2...->" + gameObject.name);
				holderInfoo.isOccupied = occupiedBy;
				holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;

				//Con1
				Transform spawnedGO;

				// Stacking needs itemToDestroyOnServe already set, by BinController's
				// core-ingredient path or an earlier call here; the new item goes inside its first
				// child.
				if (isNotFirstIngredient)
				{
					if (burgerBunAfterPatty != null && burgerBunLowerAfterPatty != null)
					{
						// These set world positions, not local ones.
						burgerBunAfterPatty.position = new Vector3(0.01f, 0.115f, 0f);
						burgerBunLowerAfterPatty.position = new Vector3(-0.021f, 0.055f);
					}
					spawnedGO = Instantiate(holderInfoo.servingGO, holderInfoo.GetComponent<OrderController>().itemToDestroyOnServe.transform.GetChild(0).transform);
					Debug.Log("T1 : " + spawnedGO.name);
					holderInfoo.GetComponent<OrderController>().animator = holderInfoo.GetComponent<OrderController>().itemToDestroyOnServe.GetComponent<Animator>();
				}
				else
				{
					// For a first item, a new container is made and recorded for removal on
					// serving. The first Animator found from the spawned item upward then drives
					// the holder's animation.
					Transform spawnedEmptyGO = Instantiate(Singleton<CommonManager>.Instance.emptyGO, holderInfoo.transform);
					spawnedGO = Instantiate(holderInfoo.servingGO, spawnedEmptyGO.transform);
					holderInfoo.GetComponent<OrderController>().itemToDestroyOnServe = spawnedEmptyGO.gameObject;
					Debug.Log("T : " + spawnedGO.name);
					if (spawnedGO.GetComponentInParent<Animator>())
					{
						holderInfoo.GetComponent<OrderController>().animator = spawnedGO.GetComponentInParent<Animator>();
						Debug.Log(":::: ANIMATOR PARENT NAME :::: " + spawnedGO.GetComponentInParent<Animator>().gameObject.name);
					}
				}

				//Con1

				spawnedGO.localPosition = holderInfoo.servingGO.gameObject.GetComponent<PositionController>().pos;
				spawnedGO.localRotation = Quaternion.identity;
				if (GetComponent<ID_Holder>() != null)
				{
					// Any upgrade level above 0 shows the item at 1.11 scale.
					int currentUpgradeLevel = StoreController.Instance.StoreItemArray[GetComponent<ID_Holder>().ID].CurrentUpgradeLevel;
					if (currentUpgradeLevel > 0)
					{
						spawnedGO.localScale = new Vector3(1.11f, 1.11f, 1.11f);
					}
				}

				Singleton<CommonManager>.Instance.JellyAnimation(spawnedGO.transform.parent.gameObject);

				holderInfoo.gameObject.GetComponent<Collider2D>().enabled = true;

				holderInfoo.deliveryQueueItemsOfHolder++;
				holderInfoo.deliveryQueueItemsContentOfHolder.Add(spawnedGO.GetComponent<IngredientController>().factoryID);
				Debug.Log("QUEUE 222 LENGTH ::: " + holderInfoo.deliveryQueueItemsContentOfHolder.Count);

				return true;
			}
			return false;
		} return false;
	}

	/// <summary>
	/// Starts the countdown coroutine on the timer that matches MyConstants.CATEGORY:
	/// TimerController for donut, CommonTimerController for burger; any other category starts
	/// nothing. The coroutine runs on the timer's own MonoBehaviour. With insta-cook off, the timer
	/// first scales in over 0.3 s.
	/// </summary>
	public void TimerSetUp()
	{
		if (BoostController.isInstaCookActive == false)
		{
			if (MyConstants.CATEGORY== MyConstants.CATEGORY_DONUT)
			{
				iTween.ScaleTo(_TimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
			
				_TimerController.StartCoroutine(_TimerController.TimerStart(CookingTime));
			}
			else if (MyConstants.CATEGORY== MyConstants.CATEGORY_BURGER)
			{
				iTween.ScaleTo(_CommonTimerController.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
			
				_CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(CookingTime));
			}
        }
		else
		{
			if (MyConstants.CATEGORY== MyConstants.CATEGORY_DONUT)
			{
				_TimerController.StartCoroutine(_TimerController.TimerStart(CookingTime));
			}
			else if (MyConstants.CATEGORY== MyConstants.CATEGORY_BURGER)
			{
				_CommonTimerController.StartCoroutine(_CommonTimerController.TimerStart(CookingTime));
			}	
		}
	}
}
