/*
 * Handles taps on a food holder that carries a prepared item. Update marks a press on this holder
 * as the start of a double-tap window, and OnMouseDown reads that window. Outside the tutorials, a
 * second press inside the window throws the item away; otherwise CheckForOrderServing matches the
 * holder's ingredient IDs against the orders of seated customers. On a match the item flies to
 * that customer and shrinks, is destroyed 0.6 s later, and the holder is emptied and made
 * untappable. In tutorial modes, serving also requires tutorialSTR to equal the current step, and
 * serving moves the tutorial forward. GetCost adds up store coin prices for an item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderController : Singleton<OrderController>
{
	/// <summary>
	/// tapping is true from a counted press until tapTime seconds pass or another press comes
	/// within tapTime. OnMouseDown treats true as a double tap.
	/// </summary>
	public bool tapping;
	public float tapTime = 0.3f;
	/// <summary>
	/// Time.time of the last press counted on this holder, used to measure the gap to the next
	/// press.
	/// </summary>
	public float LastTap;
	
	/// <summary>
	/// isClicked is true between OnMouseDown and OnMouseUp on this holder. Every holder's Update
	/// sees every mouse press, so this flag limits tap timing to presses on this holder.
	/// </summary>
	public bool isClicked = false;
	public bool isSingleItem = false;
	public bool isDontTrashOnDoubleTap;

	private int comboCount;
	private float lastClickedTime;
	private float maxComboDelay;

	/// <summary>
	/// The item object that is either flown to the customer and destroyed, or destroyed straight
	/// away when trashed.
	/// </summary>
	public GameObject itemToDestroyOnServe;
	public Animator animator;

	/// <summary>
	/// CheckForOrderServing sets these on a match. The serve tween then targets a point 2 units
	/// above currentCustomerPos.
	/// </summary>
	public Vector3 currentCustomerPos;
	public GameObject currentCustomer;
	public List<GameObject> TempIngredients; 

	public IceCreamController _IceCreamController;
	/// <summary>
	/// In tutorial modes, a tap serves only while this equals the tutorial's currentTutorial. The
	/// combo tutorial rewrites this value on other holders so each step unlocks the next holder.
	/// </summary>
	public string tutorialSTR;
	/// <summary>
	/// Number of ingredient matches found for the order item being compared. It is reset before
	/// each order item, after a serve, and after a failed serve.
	/// </summary>
	public int count = 0; 

void Awake ()
{
		comboCount = 0;
		maxComboDelay = 2.0f;
		lastClickedTime = 0;
}  
    
	void Update ()
	{
        // Unity sends OnMouseDown before Update in a frame. On a first press, OnMouseDown
        // therefore sees tapping as false and tries to serve, and this code then sets tapping and
        // starts the window.
        if (Input.GetMouseButtonDown (0)) 
		{
			if (isClicked) {
				if (!tapping) {
					tapping = true;
					StartCoroutine(SingleTap ());
				} 
				
				// A press inside the window ends it. Example with tapTime 0.3: presses at 1.00 s
				// and 1.20 s are 0.20 s apart, so the second press is read as a double tap and
				// then tapping is cleared here.
				if ((Time.time - LastTap) < tapTime) {
					tapping = false;
				}
				LastTap = Time.time;
			}
		}
	}
	
	IEnumerator SingleTap ()
	{
		// Ends the double-tap window tapTime seconds after the press that started it, if no second
		// press ended it first.
		yield return new WaitForSeconds(tapTime);
		
		if(tapping)
		{
			tapping = false;
		}
	}

    void OnMouseDown()
    {
		isClicked = true;
		
		// Once the game is finished, a tap does nothing, but isClicked is still set so Update
		// keeps timing presses.
		if(! CommonManager.gameIsFinished)
		{
			HolderInfo holder = gameObject.GetComponent<HolderInfo>();
                  #region  ForTutorialServingAction
                  // The regular and combo tutorials share this path. A tap on a holder that is not
                  // the current step's holder does nothing at all, not even the click animation.
                  if (GamePlayTutorialController.isTutorialActive || GamePlayTutorialController.isComboTutorialActive)
                  {
                      Debug.Log("Serve karo123");
                      if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                      {
                          Debug.Log("Serve karo456");
                          if (CheckForOrderServing(holder.deliveryQueueItemsContentOfHolder))
                          {
                              Debug.Log("Serve karo789");
                              Vector3 offset = new Vector3(0, 2, 0);
                              Vector3 dest = currentCustomerPos + offset;

                              // The multi-ingredient branch. The else branch below handles a
                              // single item from the ice cream machine and also frees that
                              // machine.
                              if (!isSingleItem)
                              {
                                  if (GamePlayTutorialController.isTutorialActive)
                                  {
                                      GamePlayTutorialController.Instance.serveOrderTutorial.SetActive(false);
                                      GamePlayTutorialController.Instance.serveOrderFill.SetActive(false);
                                      // In the regular tutorial, this hides the serve prompt,
                                      // spawns a second customer, and moves to the serve-again
                                      // step 3.5 s later.
                                      StartCoroutine(IE_ChangeToServeOrderAgain());
                                  }
                                  else if (GamePlayTutorialController.isComboTutorialActive && GamePlayTutorialController.Instance.currentTutorial == "ServeFirstOrder")
                                  {
                                      // The first combo serve hands the next step to
                                      // CookedDonutHolder1, and the second hands it to
                                      // IceCreamHolder1. Each serve therefore enables exactly the
                                      // holder the next step expects.
                                      GamePlayTutorialController.Instance.ChangeToServeSecondOrder(GamePlayTutorialController.Instance.comboServeFirstTutorial);
                                      DonutGpManager.Instance.CookedDonutHolder1.GetComponent<OrderController>().tutorialSTR = "ServeSecondOrder";
                                  }
                                  else if (GamePlayTutorialController.isComboTutorialActive && GamePlayTutorialController.Instance.currentTutorial == "ServeSecondOrder")
                                  {
                                      DonutGpManager.Instance.IceCreamHolder1.GetComponent<OrderController>().tutorialSTR = "ServeThirdOrder";
                                      GamePlayTutorialController.Instance.ChangeToServeThirdOrder(GamePlayTutorialController.Instance.comboServeSecondTutorial);
                                  }
                                  // Over 0.5 s the item moves to 2 units above the customer and
                                  // scales to zero. ResetValues then destroys it at 0.6 s, after
                                  // both tweens have ended.
                                  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                                  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                              }
                              else
                              {

                                  if (GamePlayTutorialController.isTutorialActive)
                                  {
                                      GamePlayTutorialController.Instance.ChangeToTutorialFinish(GamePlayTutorialController.Instance.serveOrderAgainTutorial);
                                  }
                                  else if (GamePlayTutorialController.isComboTutorialActive && GamePlayTutorialController.Instance.currentTutorial == "ServeThirdOrder")
                                  {
                                      IceCreamController.Instance.isMachineProcessing = false;
                                      Debug.Log("Combo Tutorial Serving Shake");
                                      GamePlayTutorialController.Instance.ChangeToComboTutorialFinish(GamePlayTutorialController.Instance.comboServeThirdTutorial);
                                      _ComboController.Instance.burstShine.Play ();
                                  }
                                  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                                  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                                  _IceCreamController.isMachineProcessing = false;
                                  if (_IceCreamController.isLiquidAnimation == true)
                                  {
                                      // With the liquid animation, the holder's child at index
                                      // childNoToInstantiate - 1 is removed at once before a new
                                      // glass is generated. For example, childNoToInstantiate 2
                                      // removes child 1. DestroyImmediate means the logged
                                      // childCount already excludes it.
                                      DestroyImmediate(this.gameObject.transform.GetChild(_IceCreamController.childNoToInstantiate - 1).gameObject);
                                      Debug.Log("HOLDER CHILD COUNT :::" + this.gameObject.transform.childCount);
                                      StartCoroutine(_IceCreamController.CallGenerateGlass());
                                  }
                              }

                              ResetValues(itemToDestroyOnServe.gameObject);
                              // Turning off the collider stops any further OnMouseDown on this
                              // holder until other code enables it again. The HolderInfo fields
                              // then mark the holder as empty with no queued items.
                              gameObject.GetComponent<Collider2D>().enabled = false;

                              gameObject.GetComponent<HolderInfo>().isOccupied = "empty";
                              gameObject.GetComponent<HolderInfo>().deliveryQueueItemsOfHolder = 0;
                              gameObject.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Clear();
                          }
                          else
                          {
                              // GetComponent<HolderInfo>().GetComponent<OrderController>()
                              // resolves to this same component, so the click animation plays on
                              // this holder's own item. Single-item holders get no feedback.
                              if (!isSingleItem)
                                  CommonManager.Instance.ClickAnimation(gameObject.GetComponent<HolderInfo>().GetComponent<OrderController>().itemToDestroyOnServe.gameObject);
							count = 0;
                          }
                      }
                  }
                  else if (GamePlayTutorialController.isBurgerTutorialActive)
                  {
                      Debug.Log("Serve karo123");
                      if (GamePlayTutorialController.Instance.currentTutorial == tutorialSTR)
                      {
                          Debug.Log("Serve karo456");
                          if (CheckForOrderServing(holder.deliveryQueueItemsContentOfHolder))
                          {
                              Debug.Log("Serve karo789");
                              Vector3 offset = new Vector3(0, 2, 0);
                              Vector3 dest = currentCustomerPos + offset;

                              if (!isSingleItem)
                              {
                                  Debug.Log("BurgerTutorialFinish :::: 0000000");
                                  GamePlayTutorialController.Instance.ChangeToTutorialFinishBurger(GamePlayTutorialController.Instance.serveOrderTutorial);
                                  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                                  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                              }
                              else
                              {

                                  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
                                  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
                                  _IceCreamController.isMachineProcessing = false;
                                  if (_IceCreamController.isLiquidAnimation == true)
                                  {
                                      DestroyImmediate(this.gameObject.transform.GetChild(_IceCreamController.childNoToInstantiate - 1).gameObject);
                                      Debug.Log("HOLDER CHILD COUNT :::" + this.gameObject.transform.childCount);
                                      StartCoroutine(_IceCreamController.CallGenerateGlass());
                                  }
                              }

                              ResetValues(itemToDestroyOnServe.gameObject);
                              gameObject.GetComponent<Collider2D>().enabled = false;

                              gameObject.GetComponent<HolderInfo>().isOccupied = "empty";
                              gameObject.GetComponent<HolderInfo>().deliveryQueueItemsOfHolder = 0;
                              gameObject.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Clear();
                          }
                          else
                          {
                              if (!isSingleItem)
                                  CommonManager.Instance.ClickAnimation(gameObject.GetComponent<HolderInfo>().GetComponent<OrderController>().itemToDestroyOnServe.gameObject);
							count = 0;
                          }
                      }
                  }
                #endregion
                else
                  {

				  	Debug.Log("TAPPING ::"+tapping);
					  // A double tap trashes the item unless isDontTrashOnDoubleTap is set. The
					  // item is destroyed with no fly-out tween, the holder is emptied, and level
					  // completion is checked with the "trash" reason.
					  if (tapping && !isDontTrashOnDoubleTap)
					  {
							  DustBinController.Instance.CallDustBinAnim();
							  SoundController.Instance.BinSound();

							  Destroy(itemToDestroyOnServe.gameObject);
							  gameObject.GetComponent<Collider2D>().enabled = false;

							  gameObject.GetComponent<HolderInfo>().isOccupied = "empty";
							  gameObject.GetComponent<HolderInfo>().deliveryQueueItemsOfHolder = 0;
							  gameObject.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Clear();

							  CommonManager.Instance.CheckForLevelCompletion("trash");
							  count = 0; 
							// If the trash-tap tutorial is showing, this first trash ends it: it
							// hides the prompt, its fill and the overlay Image two parents up, and
							// re-enables donutBin.
							if(GamePlayTutorialController.isTrashTapActive){
								GamePlayTutorialController.isTrashTapActive=false;
								
								GamePlayTutorialController.Instance.trashTapTutorial.SetActive(false);
								GamePlayTutorialController.Instance.trashTapTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
								GamePlayTutorialController.Instance.trashFill.SetActive(false);
								GamePlayTutorialController.Instance.donutBin.enabled=true;
							}
					  }
					  else
					  {
							  // This serve path runs when the tap is a single tap, or a double tap
							  // on a holder whose item is kept from being trashed.
							  if (CheckForOrderServing(holder.deliveryQueueItemsContentOfHolder))
							  {
								  Vector3 offset = new Vector3(0, 2, 0);
								  Vector3 dest = currentCustomerPos + offset;

								  if (!isSingleItem)
								  {
									  animator.enabled = false;
									  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
									  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
								  }
								  else
								  {
									  iTween.MoveTo(itemToDestroyOnServe.gameObject, iTween.Hash("position", dest, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", false));
									  iTween.ScaleTo(itemToDestroyOnServe.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
									  _IceCreamController.isMachineProcessing = false;
									  if (_IceCreamController.isLiquidAnimation == true)
									  {
										  DestroyImmediate(this.gameObject.transform.GetChild(_IceCreamController.childNoToInstantiate - 1).gameObject);
										  Debug.Log("HOLDER CHILD COUNT :::" + this.gameObject.transform.childCount);
										  StartCoroutine(_IceCreamController.CallGenerateGlass());
									  }
								  }

								  ResetValues(itemToDestroyOnServe.gameObject);
								  gameObject.GetComponent<Collider2D>().enabled = false;

								  gameObject.GetComponent<HolderInfo>().isOccupied = "empty";
								  gameObject.GetComponent<HolderInfo>().deliveryQueueItemsOfHolder = 0;
								  gameObject.GetComponent<HolderInfo>().deliveryQueueItemsContentOfHolder.Clear();
							  }
							  else
							  {
								  if (!isSingleItem)
									  CommonManager.Instance.ClickAnimation(gameObject.GetComponent<HolderInfo>().GetComponent<OrderController>().itemToDestroyOnServe.gameObject);
								  count = 0;
							  }
					  }
				  }
		}
    }
    /// <summary>
    /// Spawns a customer (argument 2 is passed through unchanged) and refreshes the top bar count.
    /// After 3.5 s it switches the tutorial to the serve-again step.
    /// </summary>
    IEnumerator IE_ChangeToServeOrderAgain()
    {
        CommonManager.Instance.CreateCustomer(2);
        TopBarController.Instance.UpdateCustomerCount ();
        yield return new WaitForSeconds(3.5f);
        GamePlayTutorialController.Instance.ChangeToServeAgain(GamePlayTutorialController.Instance.serveOrderTutorial);
    }

    void OnMouseUp()
	{
		// Ends this holder's press, so later presses elsewhere no longer count toward its tap
		// timing.
		isClicked = false;
	}
	
	//< This method checks that if the unit stacked in any givein holder is a suitable match to any of the held orders or not
	public bool CheckForOrderServing( List<int> holderItems)
	{
        Debug.Log("oye huay!");
        List<CustomerController> sortedList = CommonManager.Instance.GetSortedCustomerList(CommonManager.Instance.CurrentlyAvailableCustomers);
		// This 10-slot array is replaced by each order item's ingredientIDs before it is ever
		// read.
		int[] orderedList = new int[10];

		for(int  i = 0 ; i < sortedList.Count ; i++){

			
			if(sortedList[i].isOnSeat == false){
				continue;
			}
			Debug.Log("123");
			if(sortedList[i].isLeaving == true){
				continue;
			}

			Debug.Log("45");
			for(int	j = 0; j < sortedList[i].orderItem.Count ; j++){
				count = 0;
				orderedList = sortedList[i].orderItem[j].gameObject.GetComponent<ProductManager>().ingredientIDs;
				Debug.Log("order list "+orderedList.Length + "holder item "+ holderItems.Count);
				if( holderItems.Count == orderedList.Length ){
					Debug.Log("556");
					// Each holder item can match one order item only.
					bool[] used = new bool[holderItems.Count];
                    for(int  x = 0 ; x < orderedList.Length ; x++){
							for(int  y = 0  ; y < holderItems.Count  ; y++){
								Debug.Log ("Before orderedList["+x+"]: "+ orderedList[x]+" ---  Before holderItems["+y+"]: " + holderItems[y]);
								if( orderedList[x] == holderItems[y] && !used[y]){
									Debug.Log ("orderedList["+x+"]: "+ orderedList[x]+" --- holderItems["+y+"]: " + holderItems[y]);
									used[y] = true;
									count++;
									Debug.Log("count: "+count);
									Debug.Log("count "+ count + "order list" + orderedList.Length + "holder items "+ holderItems.Count);
									// The lengths were checked equal, so both conditions become
									// true together once every order ID has been paired.
									if( count == holderItems.Count  || count == orderedList.Length ){
										Debug.Log("6675");
											// ComboStuff runs while j still points at the served
											// order, before it is removed from the list.
											ComboStuff(sortedList[i],j);
			                            sortedList[i].orderItem[j].gameObject.SetActive(false);
			                            sortedList[i].EnableTickImage( sortedList[i].orderItem[j].transform.parent.gameObject );
			                            // RemoveAt shifts the customer's later orders down by one.
			                            // The method returns right after, so the j loop never
			                            // continues over the shifted list.
			                            sortedList[i].orderItem.RemoveAt(j);
			                            count = 0;
			                            sortedList[i].orderServingCount--;
			                             
			                            currentCustomer = sortedList[i].gameObject;
			                            currentCustomerPos = sortedList[i].transform.position;
			                            
										// Progress is reported per served item, unless the target
										// type is OnComboCompletion. In that case it is reported
										// only when the customer's last order is served. Example:
										// a customer with two orders under OnComboCompletion
										// reports nothing on the first serve and once on the
										// second.
										if(MyConstants.TargetTypeProgressUpdateEnum != MyConstants.TargetTypeProgressUpdate.OnComboCompletion){
											Debug.Log("8867");
											Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum,gameObject,sortedList[i]);
										}
										sortedList[i].RefillCustomerPatienceBar();

										if(sortedList[i].orderServingCount == 0){
										
											if(MyConstants.TargetTypeProgressUpdateEnum == MyConstants.TargetTypeProgressUpdate.OnComboCompletion)
											{
												Context.ProgressUpdate(MyConstants.TargetTypeProgressUpdateEnum,gameObject,sortedList[i]);
											}
											sortedList[i].orderServingCount = 0;
											sortedList[i].CallHappyAnimation();
											// When the customer has no orders left, they play the
											// happy animation and are settled.
											sortedList[i].Settle();
											
										}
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
        return false;
    }
	
	/// <summary>
	/// Turns the combo on, lets the combo controller evaluate it, and shows the combo text for this
	/// customer's order at orderIndex.
	/// </summary>
	public void ComboStuff(CustomerController customer, int orderIndex)
	{
		Singleton<_ComboController>.Instance.isComboEnabled = true;
		Singleton<_ComboController>.Instance.CheckForCombo();
		Singleton<_ComboController>.Instance.ComboTxtEnable(customer,orderIndex);		
	}
	
	/// <summary>
	/// Destruction waits 0.6 s so the 0.5 s tweens can finish first. The coroutine runs on this
	/// holder, so it stops if the holder is disabled or destroyed before then.
	/// </summary>
	public void ResetValues (GameObject obj)
	{
		StartCoroutine(DestroyGO(obj));
	}
	
	IEnumerator DestroyGO(GameObject obj)
	{
		yield return new WaitForSeconds(0.6f);
		Destroy(obj);
	}

		/// <summary>
		/// Adds the FinalCoins of the first IngredientController under obj to one store entry for
		/// each direct child of that ingredient's object, then doubles the total while the price
		/// doubler is active. Every direct child is expected to carry an IngredientController.
		/// Example: a base of 10 with children worth 5 and 3 gives 18, or 36 when doubled.
		/// </summary>
		public int GetCost(GameObject obj)
		{
			IngredientController ingredientController = obj.transform.GetComponentInChildren<IngredientController>();
			int amount = 0;
			amount = amount + StoreController.Instance.StoreItemArray[ingredientController._StoreItems.ID].FinalCoins;
			for(int i = 0 ; i < ingredientController.gameObject.transform.childCount ; i ++)
			{
			
				amount = amount + StoreController.Instance.StoreItemArray[ingredientController.gameObject.transform.GetChild(i).
				GetComponent<IngredientController>()._StoreItems.ID].FinalCoins;	
			}
			if(BoostController.isPriceDoublerActive){
				return amount * 2;
			}
			return amount;
		}

}
