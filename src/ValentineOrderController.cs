/*
 * Handles taps on a filled order holder. A quick second tap trashes the held item, while a single
 * tap matches the holder's ingredient IDs against a seated customer's open orders and, on a match,
 * flies the item to that customer and empties the holder. Update and SingleTap keep the tapping
 * flag that OnMouseDown reads to tell the two cases apart. CheckForOrderServing does the matching,
 * updates customer, combo and progress state, and leaves the served customer's position in
 * currentCustomerPos for the serve tween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ValentineOrderController : MonoBehaviour
{

	/// <summary>
	/// Set true by a press that starts a tap sequence. SingleTap clears it tapTime seconds later,
	/// and a press landing within tapTime of the previous one clears it at once; OnMouseDown treats
	/// true as a double tap.
	/// </summary>
	public bool tapping;
	public float tapTime = 0.3f;
	public float LastTap;

	/// <summary>
	/// OnMouseDown sets this and OnMouseUp clears it, so Update only tracks presses that land on
	/// this object's collider.
	/// </summary>
	public bool isClicked;
	public bool isSingleItem;

	public bool isDontTrashOnDoubleTap;

	private int comboCount;
	private float lastClickedTime;
	private float maxComboDelay;

	public GameObject itemToDestroyOnServe;

	public Animator animator;

	public Vector3 currentCustomerPos;
	public GameObject currentCustomer;

	public List<GameObject> TempIngredients;

	public ValentineIceCreamController _ValentineIceCreamController;

	public string tutorialSTR;

	public int count;

	// Use this for initialization
	private void Awake()
	{
		comboCount = 0;
		maxComboDelay = 2.0f;
		lastClickedTime = 0;

	}

	// Update is called once per frame
	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && isClicked)
		{
			if (!tapping)
			{
				tapping = true;
				StartCoroutine(SingleTap());

			}
			// Example with tapTime 0.3: presses at 1.0 and 1.2 are 0.2 apart, so the second press
			// clears tapping and LastTap becomes 1.2. The SingleTap started at 1.0 then ends at
			// 1.3 with nothing left to clear.
			if (Time.time - LastTap < tapTime)
			{
				tapping = false;

			}
			LastTap = Time.time;

		}
	}

	IEnumerator SingleTap()
	{
		yield return new WaitForSeconds(tapTime);

		if (tapping)
		{
			tapping = false;


		}
	}

	private void OnMouseDown()
	{
		isClicked = true;
		if (!CommonManager.gameIsFinished)
		{
			HolderInfo holderInfo = this.gameObject.GetComponent<HolderInfo>();
			Debug.Log("TAPPING ::" + tapping);
			// With isDontTrashOnDoubleTap set, a double tap falls through to the serve attempt
			// instead of trashing the item.
			if (tapping && !isDontTrashOnDoubleTap)
			{
				DustBinController.Instance.CallDustBinAnim();
				Destroy(itemToDestroyOnServe.gameObject);
				SoundController.Instance.BinSound();
				gameObject.GetComponent<Collider2D>().enabled = false;
				holderInfo.isOccupied = "empty";
				holderInfo.deliveryQueueItemsOfHolder = 0;
				holderInfo.deliveryQueueItemsContentOfHolder.Clear();
				CommonManager.Instance.CheckForLevelCompletion("trash");
				count = 0;
				// A trash finishes the trash tutorial: its prompt, the image two levels above the
				// prompt and the fill are hidden, and the bin is enabled.
				if (GamePlayTutorialController.isTrashTapActive)
				{
					GamePlayTutorialController.isTrashTapActive = false;
					GamePlayTutorialController.Instance.trashTapTutorial.SetActive(false);
					GamePlayTutorialController.Instance.trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
					GamePlayTutorialController.Instance.trashFill.SetActive(false);
					GamePlayTutorialController.Instance.donutBin.enabled = true;
				}
			}
			//checking for item created
			else
			{

				if (CheckForOrderServing(holderInfo.deliveryQueueItemsContentOfHolder))
				{
					Vector3 offset = new Vector3(0, 2, 0);
					Vector3 finalPos = currentCustomerPos + offset;
					if (!isSingleItem)
					{
						if (animator != null)
						{
							animator.GetComponent<Animator>().enabled = false;
						}
						// The move and shrink both take 0.5 s, so the 0.6 s delay in ResetValues
						// destroys the object just after both finish.
						iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", finalPos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
						iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
						Debug.Log("Christmas Here Count Single Item :::: ");
					}
					else
					{
						iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", finalPos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
						iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
						_ValentineIceCreamController.isMachineProcessing = false;
						Debug.Log("Christmas Here Count :::: ");


					}
					ResetValues(itemToDestroyOnServe.gameObject);
					gameObject.GetComponent<Collider2D>().enabled = false;
					holderInfo.isOccupied = "empty";
					holderInfo.deliveryQueueItemsOfHolder = 0;
					holderInfo.deliveryQueueItemsContentOfHolder.Clear();


				}
				else
				{
					if (!isSingleItem)
					{
						// A miss only plays the click animation and leaves the holder untouched.
						CommonManager.Instance.ClickAnimation(this.gameObject.GetComponent<ValentineOrderController>().itemToDestroyOnServe.gameObject);
					}
					count = 0;
				}

			}

		}
	}

	/// <summary>
	/// Calls CreateCustomer(2) and refreshes the top bar count, then after 3.5 s returns the
	/// tutorial to its serve step. The breakfast variant below moves it to the egg bin step
	/// instead.
	/// </summary>
	IEnumerator IE_ChangeToServeOrderAgain()
	{
		CommonManager.Instance.CreateCustomer(2);
		TopBarController.Instance.UpdateCustomerCount();

		yield return new WaitForSeconds(3.5f);
		GamePlayTutorialController.Instance.ChangeToServeAgain(GamePlayTutorialController.Instance.serveOrderTutorial);
	}
	IEnumerator IE_ChangeToServeOrderAgainBreakfast()
	{
		CommonManager.Instance.CreateCustomer(2);
		TopBarController.Instance.UpdateCustomerCount();

		yield return new WaitForSeconds(3.5f);
		GamePlayTutorialController.Instance.ChangeToEggBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
	}

	private void OnMouseUp()
	{
		isClicked = false;
	}

	/// <summary>
	/// Walks seated, non-leaving customers in list order and each of their order items, and serves
	/// the first item whose ingredient IDs match holderItems as a multiset. It returns false when
	/// nothing matches, including for an empty holder, because the match test only runs after a
	/// pair is found. Example: order {3,5,3} against holder {5,3,3} pairs the first 3 with index 1,
	/// 5 with index 0 and the second 3 with index 2, so count reaches 3 and the item is served.
	/// </summary>
	public bool CheckForOrderServing(List<int> holderItems)
	{
		Debug.Log("oye huay!");
		List<CustomerController> allCustomers = CommonManager.Instance.CurrentlyAvailableCustomers;
		for (int i = 0; i < allCustomers.Count; i++)
		{
			if (allCustomers[i].isOnSeat)
			{
				Debug.Log("123");
				if (!allCustomers[i].isLeaving)
				{
					Debug.Log("45");
					int[] orderedList = new int[10];
					for (int j = 0; j < allCustomers[i].orderItem.Count; j++)
					{
						count = 0;
						orderedList = allCustomers[i].orderItem[j].GetComponent<ProductManager>().ingredientIDs;
						Debug.Log("order list " + orderedList.Length + "holder item " + holderItems.Count);

						// Each holder item can match one order item only, so order {1,1}
						// against holder {1,2} doesn't match. Order is not compared.
						if (holderItems.Count == orderedList.Length)
						{
							Debug.Log("556");
							bool[] used = new bool[holderItems.Count];
							for (int k = 0; k < orderedList.Length; k++)
							{
								for (int m = 0; m < holderItems.Count; m++)
								{
									Debug.Log("Before orderedList[" + k + "]: " + orderedList[k] + " ---  Before holderItems[" + m + "]: " + holderItems[m]);
									if (orderedList[k] == holderItems[m] && !used[m])
									{
										used[m] = true;

										Debug.Log("orderedList[" + k + "]: " + orderedList[k] + " --- holderItems[" + m + "]: " + holderItems[m]);
										count++;
										Debug.Log("count: " + count);

										Debug.Log("count " + count + "order list" + orderedList.Length + "holder items " + holderItems.Count);
										if (count == holderItems.Count || count == orderedList.Length)
										{
											Debug.Log("6675");
											// ComboStuff and EnableTickImage both reach the
											// order's parent through orderItem[j], so they must
											// run before RemoveAt.
											ComboStuff(allCustomers[i], j);

											allCustomers[i].orderItem[j].gameObject.SetActive(false);
											allCustomers[i].EnableTickImage(allCustomers[i].orderItem[j].transform.parent.gameObject);
											allCustomers[i].orderItem.RemoveAt(j);
											count = 0;
											allCustomers[i].orderServingCount--;
											currentCustomer = allCustomers[i].gameObject;
											currentCustomerPos = allCustomers[i].transform.position;
											// Progress is reported once per served item, or, in
											// OnComboCompletion mode, only when the customer's
											// last item is served.
											if (MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
											{
												Debug.Log("8867");
												Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, gameObject, allCustomers[i]);
											}
											allCustomers[i].RefillCustomerPatienceBar();
											if (allCustomers[i].orderServingCount == 0)
											{
												if (MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
												{
													Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum, gameObject, allCustomers[i]);
												}
												allCustomers[i].orderServingCount = 0;
												allCustomers[i].CallHappyAnimation();
												allCustomers[i].Settle();
											}
											// Returning on the first match means one tap serves at
											// most one order item.
											return true;
										}
										break;
									}
								}
							}
						}
						count = 0;

					}
				}
			}
		}
		return false;
	}

	public void ComboStuff(CustomerController customer, int orderIndex)
	{
		_ComboController.Instance.isComboEnabled = true;
		_ComboController.Instance.CheckForCombo();
		_ComboController.Instance.ComboTxtEnable(customer, orderIndex);
	}

	public void ResetValues(GameObject obj)
	{

		StartCoroutine(DestroyGO(obj));

	}

	IEnumerator DestroyGO(GameObject obj)
	{
		yield return new WaitForSeconds(0.6f);
		Destroy(obj);
	}



	/// <summary>
	/// Sums FinalCoins from StoreItemArray for the first IngredientController on obj or its
	/// children, plus each direct child of that ingredient; every such child needs an
	/// IngredientController. Example: a base of 10 with toppings of 5 and 5 gives 20, or 40 while
	/// the price doubler is active.
	/// </summary>
	public int GetCost(GameObject obj)
	{
		IngredientController subIngredient = obj.transform.GetComponentInChildren<IngredientController>();
		int temp_coins = 0;
		temp_coins += StoreController.Instance.StoreItemArray[subIngredient._StoreItems.ID].FinalCoins;
		for (int i = 0; i < subIngredient.gameObject.transform.childCount; i++)
		{
			temp_coins += StoreController.Instance.StoreItemArray[subIngredient.gameObject.transform.GetChild(i).GetComponent<IngredientController>()._StoreItems.ID].FinalCoins;
		}

		if (BoostController.isPriceDoublerActive)
		{
			return temp_coins * 2;
		}
		else
		{
			return temp_coins;
		}
	}


}
