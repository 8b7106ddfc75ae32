/*
 * Handles clicks on a serving holder. OnMouseDown and OnMouseUp track whether a press began on
 * this holder, and a tap timer in Update tells a single click from a quick second one. A single
 * click passes the holder's ingredient IDs to CheckForOrderServing, which looks for a seated
 * customer's order with the same IDs in any order, marks it served and records where that customer
 * stands. The item then tweens there, is destroyed 0.6 s later, and the holder is emptied. A
 * second click within tapTime trashes the item instead. While the steak tutorial flag is set,
 * serving works only at the tutorial step named by tutorialSTR, and nothing is trashed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SteakOrderController : MonoBehaviour
{
	private void Awake()
	{
		this.comboCount = 0;
		this.maxComboDelay = 2f;
		this.lastClickedTime = 0f;
	}

	private void Update()
	{
		// Acts only while isClicked is true, which OnMouseDown sets and OnMouseUp clears, so only
		// presses that began on this object's collider count as taps.
		if (Input.GetMouseButtonDown(0) && this.isClicked)
		{
			// A click with tapping false opens a tapTime window through SingleTap, and OnMouseDown
			// treats a click that finds tapping still true as a double tap. With tapTime 0.3,
			// clicks at 1.0 s and 1.2 s give a gap of 0.2 < 0.3, so the second click closes the
			// window here.
			if (!this.tapping)
			{
				this.tapping = true;
				base.StartCoroutine(this.SingleTap());
			}
			if (Time.time - this.LastTap < this.tapTime)
			{
				this.tapping = false;
			}
			// This is updated after the gap check, so the next click is measured against this one.
			this.LastTap = Time.time;
		}
	}

	/// <summary>
	/// Closes the double-tap window tapTime seconds after it opened, unless a second click already
	/// closed it.
	/// </summary>
	private IEnumerator SingleTap()
	{
		yield return new WaitForSeconds(this.tapTime);
		if (this.tapping)
		{
			this.tapping = false;
		}
		yield break;
	}

	private void OnMouseDown()
	{
		this.isClicked = true;
		// Once the game is finished, a press only sets isClicked.
		if (!CommonManager.gameIsFinished)
		{
			HolderInfo holderInfo = base.gameObject.GetComponent<HolderInfo>();
			// In the steak tutorial, clicks only serve, and only at the step whose name equals
			// tutorialSTR; at any other step the click does nothing.
			if (GamePlayTutorialController.isSteakGPTutorialActive)
			{
				Debug.Log("Serve karo123");
				if (GamePlayTutorialController.Instance.currentTutorial == this.tutorialSTR)
				{
					Debug.Log("Serve karo456");
					if (this.CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
					{
						Debug.Log("Serve karo789");
						// The tween target sits 2 units above the position CheckForOrderServing
						// recorded, so a customer at (3, -1, 0) gives (3, 1, 0).
						Vector3 offset = new Vector3(0f, 2f, 0f);
						Vector3 dest = this.currentCustomerPos + offset;
						// Multi-item holders advance the tutorial through an else-if chain, so
						// only the first flag that is set in this order acts.
						if (!this.isSingleItem)
						{
							Debug.Log("BurgerTutorialFinish :::: 0000000");
							if (GamePlayTutorialController.isSteakTutorialActive)
							{
								GamePlayTutorialController.Instance.serveOrderSteakFill.SetActive(false);
								base.StartCoroutine(this.IE_ChangeToPrepareCheeseCake());
							}
							else if (GamePlayTutorialController.isFriesTutorialActive)
							{
								GamePlayTutorialController.Instance.ChangeToFinishSOFTutorial();
							}
							else if (GamePlayTutorialController.isFishTutorialActive)
							{
								GamePlayTutorialController.Instance.FinishFishTutorial();
							}
							else if (GamePlayTutorialController.isGreenTutorialActive)
							{
								GamePlayTutorialController.Instance.ChangeToServeOrderFishGreen();
							}
							iTween.MoveTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
							{
								"position",
								dest,
								"time",
								0.5f,
								"easetype",
								iTween.EaseType.easeInOutBack,
								"islocal",
								false
							}));
							iTween.ScaleTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
							{
								"scale",
								Vector3.zero,
								"time",
								0.5f,
								"easetype",
								iTween.EaseType.easeInBack,
								"islocal",
								false
							}));
						}
						else
						{
							// Unlike the multi-item chain, these are separate ifs, so every flag
							// that is set acts.
							if (!GamePlayTutorialController.isSteakTutorialActive && GamePlayTutorialController.isBisqueTutorialActive)
							{
								GamePlayTutorialController.Instance.ChangeToFinishSteakTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
							}
							if (GamePlayTutorialController.isCheeseCakeTutorialActive)
							{
								GamePlayTutorialController.Instance.serveOrderCheeseCakeFill.SetActive(false);
								GamePlayTutorialController.Instance.ChangeToFinishCheeseCakeTutorial();
							}
							if (GamePlayTutorialController.isParsleyBisqueTutorialActive)
							{
								GamePlayTutorialController.Instance.ChangeToFinishParsleyBisqueTutorial();
							}
							if (GamePlayTutorialController.isCoffeeTutorialActive)
							{
								GamePlayTutorialController.Instance.ChangeToFinishCheeseCakeTutorial();
							}
							iTween.MoveTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
							{
								"position",
								dest,
								"time",
								0.5f,
								"easetype",
								iTween.EaseType.easeInOutBack,
								"islocal",
								false
							}));
							iTween.ScaleTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
							{
								"scale",
								Vector3.zero,
								"time",
								0.5f,
								"easetype",
								iTween.EaseType.easeInBack,
								"islocal",
								false
							}));
							// Clears the linked machine's isMachineProcessing flag once its item
							// has been served.
							this._SteakIceCreamController.isMachineProcessing = false;
							if (this._SteakIceCreamController.isLiquidAnimation)
							{
								// With the liquid animation, the child at index
								// childNoToInstantiate - 1 is removed at once by DestroyImmediate,
								// so the childCount logged next already excludes it, and then
								// CallGenerateGlass starts as a coroutine on this component.
								UnityEngine.Object.DestroyImmediate(base.gameObject.transform.GetChild(this._SteakIceCreamController.childNoToInstantiate - 1).gameObject);
								Debug.Log("HOLDER CHILD COUNT :::" + base.gameObject.transform.childCount);
								base.StartCoroutine(this._SteakIceCreamController.CallGenerateGlass());
							}
						}
						// ResetValues waits 0.6 s, longer than the 0.5 s tweens, so the item is
						// destroyed only after it has reached the customer and shrunk to zero.
						this.ResetValues(this.itemToDestroyOnServe.gameObject);
						// Disabling the collider and clearing HolderInfo marks the holder empty at
						// once, while the item object lingers until DestroyGO runs.
						base.gameObject.GetComponent<Collider2D>().enabled = false;
						holderInfo.isOccupied = "empty";
						holderInfo.deliveryQueueItemsOfHolder = 0;
						holderInfo.deliveryQueueItemsContentOfHolder.Clear();
					}
					else
					{
						// When no order matches, multi-item holders play the click feedback on
						// their item and nothing is served.
						if (!this.isSingleItem)
						{
							Singleton<CommonManager>.Instance.ClickAnimation(holderInfo.GetComponent<SteakOrderController>().itemToDestroyOnServe.gameObject);
						}
						this.count = 0;
					}
				}
			}
			else
			{
				Debug.Log("TAPPING ::" + this.tapping);
				// A double tap trashes the item, but holders flagged isDontTrashOnDoubleTap skip
				// this and try to serve instead.
				if (this.tapping && !this.isDontTrashOnDoubleTap)
				{
					DustBinController.Instance.CallDustBinAnim();
					// The item is destroyed right away, with no tween, unlike a served item.
					UnityEngine.Object.Destroy(this.itemToDestroyOnServe.gameObject);
					SoundController.Instance.BinSound();
					base.gameObject.GetComponent<Collider2D>().enabled = false;
					holderInfo.isOccupied = "empty";
					holderInfo.deliveryQueueItemsOfHolder = 0;
					holderInfo.deliveryQueueItemsContentOfHolder.Clear();
					Singleton<CommonManager>.Instance.CheckForLevelCompletion("trash");
					this.count = 0;
					// Ends the trash-tap tutorial by clearing its flag, hiding its prompt, the
					// Image two parents above it and trashFill, and re-enabling donutBin.
					if (GamePlayTutorialController.isTrashTapActive)
					{
						GamePlayTutorialController.isTrashTapActive = false;
						GamePlayTutorialController.Instance.trashTapTutorial.SetActive(false);
						GamePlayTutorialController.Instance.trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
						GamePlayTutorialController.Instance.trashFill.SetActive(false);
						GamePlayTutorialController.Instance.donutBin.enabled = true;
					}
				}
				else if (this.CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
				{
					Vector3 offset = new Vector3(0f, 2f, 0f);
					Vector3 dest = this.currentCustomerPos + offset;
					if (!this.isSingleItem)
					{
						this.animator.GetComponent<Animator>().enabled = false;
						iTween.MoveTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
						{
							"position",
							dest,
							"time",
							0.5f,
							"easetype",
							iTween.EaseType.easeInOutBack,
							"islocal",
							false
						}));
						iTween.ScaleTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
						{
							"scale",
							Vector3.zero,
							"time",
							0.5f,
							"easetype",
							iTween.EaseType.easeInBack,
							"islocal",
							true
						}));
					}
					else
					{
						iTween.MoveTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
						{
							"position",
							dest,
							"time",
							0.5f,
							"easetype",
							iTween.EaseType.easeInOutBack,
							"islocal",
							false
						}));
						iTween.ScaleTo(this.itemToDestroyOnServe.gameObject, iTween.Hash(new object[]
						{
							"scale",
							Vector3.zero,
							"time",
							0.5f,
							"easetype",
							iTween.EaseType.easeInBack,
							"islocal",
							true
						}));
						this._SteakIceCreamController.isMachineProcessing = false;
						// Re-enables the machine's collider only while it works on tap and its
						// timer is a bisque or cheesecake timer.
						if (this._SteakIceCreamController != null && this._SteakIceCreamController.isWorkingOnTap && (this._SteakIceCreamController._CommonTimerController.isBisqueTimer || this._SteakIceCreamController._CommonTimerController.isCheeseCakeTimer))
						{
							this._SteakIceCreamController.gameObject.GetComponent<Collider2D>().enabled = true;
						}
						if (this._SteakIceCreamController.isLiquidAnimation)
						{
							UnityEngine.Object.DestroyImmediate(base.gameObject.transform.GetChild(this._SteakIceCreamController.childNoToInstantiate - 1).gameObject);
							Debug.Log("HOLDER CHILD COUNT :::" + base.gameObject.transform.childCount);
							base.StartCoroutine(this._SteakIceCreamController.CallGenerateGlass());
						}
					}
					this.ResetValues(this.itemToDestroyOnServe.gameObject);
					base.gameObject.GetComponent<Collider2D>().enabled = false;
					holderInfo.isOccupied = "empty";
					holderInfo.deliveryQueueItemsOfHolder = 0;
					holderInfo.deliveryQueueItemsContentOfHolder.Clear();
				}
				else
				{
					if (!this.isSingleItem)
					{
						Singleton<CommonManager>.Instance.ClickAnimation(holderInfo.GetComponent<SteakOrderController>().itemToDestroyOnServe.gameObject);
					}
					this.count = 0;
				}
			}
		}
	}

	/// <summary>
	/// Calls CreateCustomer(2) and refreshes the top bar's customer count, then waits 3.5 s of
	/// scaled time before switching to the cheesecake bin tutorial step.
	/// </summary>
	private IEnumerator IE_ChangeToPrepareCheeseCake()
	{
		Singleton<CommonManager>.Instance.CreateCustomer(2);
		Singleton<TopBarController>.Instance.UpdateCustomerCount();
		yield return new WaitForSeconds(3.5f);
		GamePlayTutorialController.Instance.ChangeToCheeseCakeBinTut(GamePlayTutorialController.Instance.serveOrderTutorial);
		yield break;
	}

	private IEnumerator IE_ChangeToServeCoffee()
	{
		yield return new WaitForSeconds(0f);
		GamePlayTutorialController.Instance.ChangeToServeCoffee();
		yield break;
	}

	private IEnumerator IE_ChangeToServeOrderAgainBreakfast()
	{
		Singleton<CommonManager>.Instance.CreateCustomer(2);
		Singleton<TopBarController>.Instance.UpdateCustomerCount();
		yield return new WaitForSeconds(3.5f);
		GamePlayTutorialController.Instance.ChangeToEggBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
		yield break;
	}

	private void OnMouseUp()
	{
		this.isClicked = false;
	}

	/// <summary>
	/// Scans customers in CurrentlyAvailableCustomers order, skipping those not seated or leaving,
	/// and each customer's orderItem in order. It serves the first order whose ingredientIDs equal
	/// holderItems as a multiset and returns true. On success it updates that customer and sets
	/// currentCustomer and currentCustomerPos. On failure only count changes, ending at 0.
	/// </summary>
	public bool CheckForOrderServing(List<int> holderItems)
	{
		Debug.Log("oye huay!");
		List<CustomerController> currentlyAvailableCustomers = Singleton<CommonManager>.Instance.CurrentlyAvailableCustomers;
		for (int i = 0; i < currentlyAvailableCustomers.Count; i++)
		{
			if (currentlyAvailableCustomers[i].isOnSeat)
			{
				Debug.Log("123");
				if (!currentlyAvailableCustomers[i].isLeaving)
				{
					Debug.Log("45");
					int[] orderedList = new int[10];
					for (int j = 0; j < currentlyAvailableCustomers[i].orderItem.Count; j++)
					{
						this.count = 0;
						orderedList = currentlyAvailableCustomers[i].orderItem[j].GetComponent<ProductManager>().ingredientIDs;
						Debug.Log(string.Concat(new object[]
						{
							"order list ",
							orderedList.Length,
							"holder item ",
							holderItems.Count
						}));
						// Lengths must match first. An empty holder never matches, because count
						// is tested only inside the pairing loop.
						if (holderItems.Count == orderedList.Length)
						{
							Debug.Log("556");
							// Each holder item can match one order item only.
							bool[] used = new bool[holderItems.Count];
							// Order [3,5,5] with holder [5,3,5] pairs 3 with index 1, then 5 with
							// index 0, then 5 with index 2, giving count 3, so it is served.
							// Holder [5,3,3] leaves the last 5 unpaired, giving count 2, so it is
							// not served.
							for (int k = 0; k < orderedList.Length; k++)
							{
								for (int l = 0; l < holderItems.Count; l++)
								{
									Debug.Log(string.Concat(new object[]
									{
										"Before orderedList[",
										k,
										"]: ",
										orderedList[k],
										" ---  Before holderItems[",
										l,
										"]: ",
										holderItems[l]
									}));
									if (orderedList[k] == holderItems[l] && !used[l])
									{
										Debug.Log(string.Concat(new object[]
										{
											"orderedList[",
											k,
											"]: ",
											orderedList[k],
											" --- holderItems[",
											l,
											"]: ",
											holderItems[l]
										}));
										used[l] = true;
										this.count++;
										Debug.Log("count: " + this.count);
										Debug.Log(string.Concat(new object[]
										{
											"count ",
											this.count,
											"order list",
											orderedList.Length,
											"holder items ",
											holderItems.Count
										}));
										// The lengths are equal here, so either test means every
										// ordered ID has found its own holder item.
										if (this.count == holderItems.Count || this.count == orderedList.Length)
										{
											Debug.Log("6675");
											// ComboStuff receives j while the served order is
											// still at that index in orderItem, before RemoveAt
											// below.
											this.ComboStuff(currentlyAvailableCustomers[i], j);
											currentlyAvailableCustomers[i].orderItem[j].gameObject.SetActive(false);
											currentlyAvailableCustomers[i].EnableTickImage(currentlyAvailableCustomers[i].orderItem[j].transform.parent.gameObject);
											currentlyAvailableCustomers[i].orderItem.RemoveAt(j);
											this.count = 0;
											currentlyAvailableCustomers[i].orderServingCount--;
											this.currentCustomer = currentlyAvailableCustomers[i].gameObject;
											this.currentCustomerPos = currentlyAvailableCustomers[i].transform.position;
											// Progress is reported for each served item, except
											// with OnComboCompletion, where it is reported once,
											// when the customer's last order is served.
											if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
											{
												Debug.Log("8867");
												Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, base.gameObject, currentlyAvailableCustomers[i]);
											}
											currentlyAvailableCustomers[i].RefillCustomerPatienceBar();
											// A count of 0 means every order of this customer has
											// been served, so the customer plays the happy
											// animation and settles.
											if (currentlyAvailableCustomers[i].orderServingCount == 0)
											{
												if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
												{
													Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, base.gameObject, currentlyAvailableCustomers[i]);
												}
												currentlyAvailableCustomers[i].orderServingCount = 0;
												currentlyAvailableCustomers[i].CallHappyAnimation();
												currentlyAvailableCustomers[i].Settle();
											}
											return true;
										}
										// One ordered ID consumes one holder item, so the scan
										// stops and moves on to the next ordered ID.
										break;
									}
								}
							}
						}
						// Resets count so the next order item starts its own tally.
						this.count = 0;
					}
				}
			}
		}
		return false;
	}

	public void ComboStuff(CustomerController customer, int orderIndex)
	{
		Singleton<_ComboController>.Instance.isComboEnabled = true;
		Singleton<_ComboController>.Instance.CheckForCombo();
		Singleton<_ComboController>.Instance.ComboTxtEnable(customer, orderIndex);
	}

	/// <summary>
	/// Destroys obj after 0.6 s through DestroyGO. The coroutine runs on this component, so it
	/// stops if this object is disabled or destroyed first.
	/// </summary>
	public void ResetValues(GameObject obj)
	{
		base.StartCoroutine(this.DestroyGO(obj));
	}

	private IEnumerator DestroyGO(GameObject obj)
	{
		Debug.Log("DESTROY THE OBJECT TO SERVE NOW :::::::::::" + Time.timeScale);
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the object stays until time
		// resumes.
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(obj);
		yield break;
	}

	/// <summary>
	/// Adds the FinalCoins for the first IngredientController found on obj or its children, plus
	/// one entry for each direct child of that ingredient's object; grandchildren are not counted.
	/// A base of 10 with children of 4 and 6 gives 20, or 40 while the price doubler is active.
	/// </summary>
	public int GetCost(GameObject obj)
	{
		IngredientController ingredientController = obj.transform.GetComponentInChildren<IngredientController>();
		int cost = 0;
		cost += StoreController.Instance.StoreItemArray[ingredientController._StoreItems.ID].FinalCoins;
		for (int i = 0; i < ingredientController.gameObject.transform.childCount; i++)
		{
			cost += StoreController.Instance.StoreItemArray[ingredientController.gameObject.transform.GetChild(i).GetComponent<IngredientController>()._StoreItems.ID].FinalCoins;
		}
		if (BoostController.isPriceDoublerActive)
		{
			return cost * 2;
		}
		return cost;
	}

	/// <summary>
	/// True while a double-tap window is open. Update sets it, and SingleTap or a quick second
	/// click clears it.
	/// </summary>
	public bool tapping;

	/// <summary>
	/// Time.time of the latest counted click.
	/// </summary>
	public float LastTap;

	public bool isClicked;

	/// <summary>
	/// Chooses the serving branch. True also resets the linked SteakIceCreamController and may
	/// regenerate its glass; false plays click feedback when no order matches.
	/// </summary>
	public bool isSingleItem;

	public bool isDontTrashOnDoubleTap;

	/// <summary>
	/// Length in seconds of the double-tap window, used both by SingleTap and by the gap check in
	/// Update.
	/// </summary>
	public float tapTime = 0.3f;

	private int comboCount;

	private float lastClickedTime;

	private float maxComboDelay;

	public GameObject itemToDestroyOnServe;

	public Animator animator;

	/// <summary>
	/// Written by CheckForOrderServing and read by OnMouseDown as the tween target.
	/// </summary>
	public Vector3 currentCustomerPos;

	public GameObject currentCustomer;

	public List<GameObject> TempIngredients;

	public SteakIceCreamController _SteakIceCreamController;

	/// <summary>
	/// Compared with the tutorial controller's currentTutorial to allow serving during the
	/// tutorial.
	/// </summary>
	public string tutorialSTR;

	/// <summary>
	/// Running tally of paired IDs in CheckForOrderServing. It is reset after each order item and
	/// after failed serves.
	/// </summary>
	public int count;
}
