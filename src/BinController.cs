/*
 * Handles a tap on an ingredient bin by walking its holders in array order. It places the bin's
 * product on the first active holder whose state string matches this bin's preReq, then returns
 * after that one placement. Holder state lives in HolderInfo.isOccupied: bins read it as preReq
 * and overwrite it with their own tag, so the bins' inspector values chain into a build order.
 * Cooking items spawn a CookingController and start its timer. Toppings and core ingredients add
 * their factoryID to the holder's delivery list. Tutorial modes repeat the same paths with extra
 * step checks and one-shot latch flags.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BinController : MonoBehaviour
{

	public StoreItems _StoreItems;
	/// <summary>
	/// A holder is considered only while its parent GameObject is active, and array index order
	/// decides which holder receives the product when several match.
	/// </summary>
	public HolderInfo[] Holders;
	public Transform productToInstantiate;
	/// <summary>
	/// Hides the inherited Object.name, so InstantiateObject names each clone with this inspector
	/// string, not the bin GameObject's name.
	/// </summary>
	public string name;
	/// <summary>
	/// Hides Component.tag. After a placement it is written into the holder's isOccupied, so it
	/// becomes the preReq that the next bin in the build order looks for.
	/// </summary>
	public string tag = string.Empty;
	/// <summary>
	/// A holder must show exactly this state string before this bin can place anything on it.
	/// </summary>
	public string preReq = string.Empty;

	public bool isCookingItem;
	/// <summary>
	/// Chooses the non-cooking path: false places a topping on the holder's first grandchild with a
	/// duplicate check; true spawns a fresh container under the holder for a base ingredient.
	/// </summary>
	public bool isCoreIngredientAndNoCookingReq = false;
	/// <summary>
	/// Compared against each holder's delivery list to refuse a second copy of the same topping.
	/// </summary>
	public int factoryID;
	/// <summary>
	/// When true, a topping also advances the holder's state to tag; when false, the state stays,
	/// so toppings can go on in any order.
	/// </summary>
	public bool isOrderMatters = false;

	/// <summary>
	/// One-shot latches for tutorial steps: once set, the matching tutorial path in OnMouseDown no
	/// longer places anything until something resets the flag.
	/// </summary>
	public bool isOneTime;
	public bool isOneTimeTopping;
	public bool isOneTimeBurgerBun;
	public bool isOneTimePatty;
	/// <summary>
	/// Must equal GamePlayTutorialController.currentTutorial for most tutorial paths to accept a
	/// tap on this bin.
	/// </summary>
	public string tutorialSTR;
	/// <summary>
	/// Local scale given to the container spawned under a holder for a core ingredient.
	/// </summary>
	public Vector3 emptyGOScale = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Unity calls this on a click over this object's collider. The static tutorial flags pick the
	/// mode, and the first true condition wins. Each loop returns after the first placement, so one
	/// tap fills at most one holder; if no holder matches, nothing changes.
	/// </summary>
	private void OnMouseDown()
	{
		Debug.Log("GAME IS FINISHED :::: " + CommonManager.gameIsFinished);
		if (CommonManager.gameIsFinished == false)
		{
			if (GamePlayTutorialController.isTutorialActive || GamePlayTutorialController.isComboTutorialActive)
			{
				for (int i = 0; i < Holders.Length; i++)
				{
					Debug.Log("IIII >>>>" + i);
					//START OF IF1
					if (Holders[i].transform.parent.gameObject.activeSelf)
					{
						Transform resultGO = null;

						//START OF IF2
						if (this.isCookingItem && Holders[i].isOccupied == this.preReq)
						{
							// A holder that matches the cooking prerequisite but fails this step
							// check or latch doesn't fall through to the topping path; the loop
							// just moves to the next holder.
							if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
							{
								if (isOneTime == false)
								{
									// Latched before spawning, so a second tap during this
									// tutorial step can't start another cooking item.
									isOneTime = true;
									Holders[i].isOccupied = this.tag;
									//Add ID holder
									if (this.GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
									{
										// Swaps the sprite on productToInstantiate itself before
										// cloning, indexing orderUpgradeSPR by the store upgrade
										// level; level 2 picks orderUpgradeSPR[2]. The swap stays
										// for every later clone from this bin.
										productToInstantiate.GetComponent<SpriteRenderer>().sprite = this.GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
									}
									//Add ID holder
									resultGO = InstantiateObject(productToInstantiate, Holders[i].transform);
									// The spawned product must carry a CookingController.
									// Instantiate has already run its Awake, so CookingTime holds
									// TotalCookingTime when TimerSetUp runs.
									CookingController scriptRef = resultGO.GetComponent<CookingController>();
									scriptRef.timer.SetActive(true);
									GamePlayTutorialController.Instance.cookingBinTutorial.SetActive(false);
									GamePlayTutorialController.Instance.cookingBinFill.SetActive(false);
									scriptRef.TimerSetUp();
									resultGO.GetComponent<CookingController>().CookingHolderRef = Holders[i].transform;
									Debug.Log("I :" + this.gameObject.name);
									SoundController.Instance.Cookingsound();
									// Finishing the cooking step also asks CommonManager to create
									// a customer and refreshes the top bar count.
									Singleton<CommonManager>.Instance.CreateCustomer(3);
									Singleton<TopBarController>.Instance.UpdateCustomerCount();
									return;
								}
							}
						} //END OF IF2
						else
						{
							HolderInfo holder = Holders[i];
							// Non-cooking bins arrive here, and so do cooking bins whose
							// prerequisite didn't match this holder.
							if (this.isCoreIngredientAndNoCookingReq == false)
							{
								if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
								{
									if (isOneTimeTopping == false)
									{
										Debug.Log("isCoreIngredientAndNoCookingReq");
										if (Holders[i].isOccupied == this.preReq)
										{
											Debug.Log("ADEeeeeeeeeellllllll");
											// A topping already listed on this holder is refused
											// and the latch stays unset, so the loop can still try
											// the next holder.
											if (isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder) == false)
											{
												isOneTimeTopping = true;
												CurrencyController.Instance.UpdateAchievements(17, 1);
												if (this.isOrderMatters == true)
												{
													Holders[i].isOccupied = this.tag;
												}
												Debug.Log("isCoreIngredientAndNoCookingReq123");
												// Toppings are parented to the holder's first
												// child's first child, so each holder prefab needs
												// that two-level hierarchy; the factoryID comes from
												// the clone's IngredientController.
												resultGO = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
												holder.deliveryQueueItemsOfHolder++;
												holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
												Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
												SoundController.Instance.TapSound();
												GamePlayTutorialController.Instance.ChangeToServeOrder(GamePlayTutorialController.Instance.addToppingTutorial);
												return;
											}
										}
									}
								}
							}
							else
							{
								Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
								Debug.Log("preReq >>>> " + preReq);
								// Unlike the other tutorial paths, this one checks neither
								// tutorialSTR nor a latch.
								if (Holders[i].isOccupied == this.preReq)
								{
									Debug.Log("First Time..");
									Holders[i].isOccupied = this.tag;
									// A core ingredient gets a fresh container from
									// CommonManager.emptyGO. It is stored as
									// OrderController.itemToDestroyOnServe, which
									// CookingController later uses as the parent for stacked
									// items.
									Transform spawnedEmptyGO = Instantiate(Singleton<CommonManager>.Instance.emptyGO, Holders[i].transform);
									spawnedEmptyGO.transform.localScale = emptyGOScale;
									resultGO = InstantiateObject(productToInstantiate, spawnedEmptyGO.transform);
									holder.deliveryQueueItemsOfHolder++;
									holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
									Holders[i].GetComponent<OrderController>().itemToDestroyOnServe = spawnedEmptyGO.gameObject;
									Singleton<CommonManager>.Instance.JellyAnimation(resultGO.gameObject);
									return;
								}
							}
						}
					}
				}
			}
			else if (GamePlayTutorialController.isBurgerTutorialActive)
			{
				// Burger tutorial: the same three paths, except that the cooking path latches on
				// isOneTimePatty, toppings have no latch, and the bun path moves the tutorial on
				// to the patty bin.
				for (int i = 0; i < Holders.Length; i++)
				{
					Debug.Log("IIII >>>>" + i);
					//START OF IF1
					if (Holders[i].transform.parent.gameObject.activeSelf)
					{
						Transform resultGO = null;

						//START OF IF2
						if (this.isCookingItem && Holders[i].isOccupied == this.preReq)
						{
							if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
							{
								if (isOneTimePatty == false)
								{
									isOneTimePatty = true;
									Holders[i].isOccupied = this.tag;
									resultGO = InstantiateObject(productToInstantiate, Holders[i].transform);
									CookingController scriptRef = resultGO.GetComponent<CookingController>();
									scriptRef.timer.SetActive(true);
									scriptRef.TimerSetUp();
									GamePlayTutorialController.Instance.pattyBinTutorial.SetActive(false);
									GamePlayTutorialController.Instance.pattyBinFill.SetActive(false);
									resultGO.GetComponent<CookingController>().CookingHolderRef = Holders[i].transform;
									Debug.Log("I :" + this.gameObject.name);
									SoundController.Instance.Cookingsound();
									Singleton<CommonManager>.Instance.CreateCustomer(3);
									Singleton<TopBarController>.Instance.UpdateCustomerCount();
									return;
								}
							}
						} //END OF IF2
						else
						{
							HolderInfo holder = Holders[i];
							if (this.isCoreIngredientAndNoCookingReq == false)
							{
								if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
								{
									Debug.Log("isCoreIngredientAndNoCookingReq");
									if (Holders[i].isOccupied == this.preReq)
									{
										Debug.Log("ADEeeeeeeeeellllllll");
										if (isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder) == false)
										{
											CurrencyController.Instance.UpdateAchievements(17, 1);
											if (this.isOrderMatters == true)
											{
												Holders[i].isOccupied = this.tag;
											}
											Debug.Log("isCoreIngredientAndNoCookingReq123");
											resultGO = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
											holder.deliveryQueueItemsOfHolder++;
											holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
											Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
											SoundController.Instance.TapSound();
											return;
										}
									}
								}
							}
							else
							{
								// The bun latch is set only once a bun is placed, so a holder
								// that isn't ready passes the tap on to the next one.
								if (isOneTimeBurgerBun == false)
								{
									Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
									Debug.Log("preReq >>>> " + preReq);
									if (Holders[i].isOccupied == this.preReq)
									{
										isOneTimeBurgerBun = true;
										Debug.Log("First Time..");
										Holders[i].isOccupied = this.tag;
										Transform spawnedEmptyGO = Instantiate(Singleton<CommonManager>.Instance.emptyGO, Holders[i].transform);
										spawnedEmptyGO.transform.localScale = emptyGOScale;
										resultGO = InstantiateObject(productToInstantiate, spawnedEmptyGO.transform);
										holder.deliveryQueueItemsOfHolder++;
										holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
										Holders[i].GetComponent<OrderController>().itemToDestroyOnServe = spawnedEmptyGO.gameObject;
										Singleton<CommonManager>.Instance.JellyAnimation(resultGO.gameObject);
										GamePlayTutorialController.Instance.ChangeToPattyBinTutorial(GamePlayTutorialController.Instance.burgerBinTutorial);
										return;
									}
								}
							}
						}
						//END OF IF2
					}
				}
			}
			else
			{
				// Normal play has no step checks or latches. The cooking path returns whenever its
				// prerequisite matches, so the code after it sees only non-cooking bins or holders
				// where that match failed.
				for (int i = 0; i < Holders.Length; i++)
				{
					Debug.Log("IIII >>>>" + i);
					//START OF IF1
					if (Holders[i].transform.parent.gameObject.activeSelf)
					{
						Transform resultGO = null;

						//START OF IF2
						if (this.isCookingItem && Holders[i].isOccupied == this.preReq)
						{
							// The holder shows this bin's tag until CookingController sets it back
							// to "empty" when the item is moved to a tray or discarded.
							Holders[i].isOccupied = this.tag;
							//Add ID holder
							if (this.GetComponent<ID_Holder>() != null && StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
							{
								productToInstantiate.GetComponent<SpriteRenderer>().sprite = this.GetComponent<ID_Holder>().orderUpgradeSPR[StoreController.Instance.StoreItemArray[this.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel];
							}
							//Add ID holder
							resultGO = InstantiateObject(productToInstantiate, Holders[i].transform);
							CookingController scriptRef = resultGO.GetComponent<CookingController>();
							scriptRef.timer.SetActive(true);
							scriptRef.TimerSetUp();
							resultGO.GetComponent<CookingController>().CookingHolderRef = Holders[i].transform;
							Debug.Log("I :" + this.gameObject.name);
							SoundController.Instance.Cookingsound();
							return;
						}
						HolderInfo holder = Holders[i];
						if (this.isCoreIngredientAndNoCookingReq == false)
						{
							Debug.Log("isCoreIngredientAndNoCookingReq");
							if (Holders[i].isOccupied == this.preReq)
							{
								// Achievement 17 counts each topping placed; a tap rejected below
								// as a duplicate doesn't count.
								Debug.Log("ADEeeeeeeeeellllllll");
								if (isIngrideintAlreadyPresent(Holders[i].deliveryQueueItemsContentOfHolder) == false)
								{
									CurrencyController.Instance.UpdateAchievements(17, 1);
									if (this.isOrderMatters == true)
									{
										Holders[i].isOccupied = this.tag;
									}
									Debug.Log("isCoreIngredientAndNoCookingReq123");
									resultGO = InstantiateObject(productToInstantiate, holder.transform.GetChild(0).GetChild(0));
									// Every placement that appends to the content list also bumps
									// this count, both here and in CookingController.
									holder.deliveryQueueItemsOfHolder++;
									holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
									Singleton<CommonManager>.Instance.JellyAnimation(holder.transform.GetChild(0).gameObject);
									SoundController.Instance.TapSound();
									return;
								}
							}
						}
						else
						{
							Debug.Log("isOccupied >>>> " + Holders[i].isOccupied);
							Debug.Log("preReq >>>> " + preReq);
							if (Holders[i].isOccupied == this.preReq)
							{
								Debug.Log("First Time..");
								Holders[i].isOccupied = this.tag;
								Transform spawnedEmptyGO = Instantiate(Singleton<CommonManager>.Instance.emptyGO, Holders[i].transform);
								spawnedEmptyGO.transform.localScale = emptyGOScale;
								resultGO = InstantiateObject(productToInstantiate, spawnedEmptyGO.transform);
								holder.deliveryQueueItemsOfHolder++;
								holder.deliveryQueueItemsContentOfHolder.Add(resultGO.GetComponent<IngredientController>().factoryID);
								Holders[i].GetComponent<OrderController>().itemToDestroyOnServe = spawnedEmptyGO.gameObject;
								Singleton<CommonManager>.Instance.JellyAnimation(resultGO.gameObject);
								return;
							}
						}
						//END OF IF2
					}
					//END OF IF1
				}
			}
		}
	}

	/// <summary>
	/// Linear scan of a holder's delivery list for this bin's factoryID that returns at the first
	/// hit; an empty list returns false. Example: list [2, 5] with factoryID 5 misses at index 0
	/// and returns true at index 1.
	/// </summary>
	public bool isIngrideintAlreadyPresent(List<int> list)
	{
		Debug.Log("LIST COUNT ::: " + list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			if (factoryID == list[i])
			{
				Debug.Log("Factory ID :::: " + factoryID + ":::: list[" + i + "]:::::" + list[i]);
				return true;
			}
			else
			{
				Debug.Log("Factory ID 123 ::: " + factoryID + ":::: list[" + i + "]:::::" + list[i]);
			}
		}
		return false;
	}

	//Instantiate details
	public Transform InstantiateObject(Transform child, Transform parent)
	{
		// Clones child under parent, then moves it to the clone's PositionController.pos as a
		// local offset and resets its local rotation, so the clone must carry a
		// PositionController.
		Transform resultGO = Instantiate(child, parent);
		resultGO.localPosition = resultGO.GetComponent<PositionController>().pos;
		resultGO.localRotation = Quaternion.identity;
		resultGO.name = this.name;
		return resultGO;
	}

}
