/*
 * Shows a fill bar for one cooking item or machine and acts when the bar fills. A caller runs
 * TimerStart as a coroutine. It fills imageFill from 0 to 1 over the given seconds, then starts
 * Scale, which shrinks the bar and handles the first kind flag that is set. On a processing run
 * Scale raises the shared count: the first completion marks the item cooked and may restart the
 * bar for a burn run, through BurnTimerStart or a direct TimerStart, and the next completion marks
 * it burned. For the other kinds Scale waits for the shrink, empties the bar and hands production
 * back to the assigned machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fill timer for one station. A processing timer first marks the item cooked and then, if the
/// follow-up burn run happens, marks it burned. Toast, ice cream and juice timers refill their
/// machine when they finish.
/// It serves the burger, breakfast and steak cooking items, the breakfast, croissant and steak
/// machines and the drink machines: the one whose field is set is told when its item is ready.
/// </summary>
public class CommonTimerController : MonoBehaviour
{
    /// <summary>
    /// When a finished non-processing timer picks a machine, the drink and croissant controllers
    /// are checked for null first and the breakfast one is used otherwise, so the breakfast field
    /// must be assigned whenever the others are null.
    /// </summary>
    public BreakfastIceCreamController _BreakfastIceCreamController;
    public CroissantIceCreamController _CroissantIceCreamController;
    public SteakIceCreamController _SteakIceCreamController;
    public DrinkPrepareController _DrinkPrepareController;

    public float processTimer = 5.0f;
    public float burnTimer = 5.0f;

    public Image imageFill;

    /// <summary>
    /// fillSpr and processBgSpr replace the bar's sprites when a burn run begins, both in
    /// BurnTimerStart and in the restart at the end of the processing branch; nothing in this class
    /// switches them back.
    /// </summary>
    public Sprite fillSpr;

    public Image processBgImg;

    public Sprite processBgSpr;

    /// <summary>
    /// Number of processing completions since the last OnEnable: 1 selects the cooked branch, 2 or
    /// more the burned branch, and a burn run is started only while it is below 2.
    /// </summary>
    public int count;

    /// <summary>
    /// The non-null one selects the processing branch in Scale: the burger controller is checked
    /// first, then steak, and this breakfast-style one is used otherwise when the category matches.
    /// </summary>
    public BreakfastCookingController _CookingController;
    public CookingController _BurgerCookingController;
    public SteakCookingController _SteakCookingController;

    /// <summary>
    /// Scale tests these in declaration order and acts on the first true one; with none set, a
    /// finished timer is treated as a drink or juice machine.
    /// </summary>
    public bool isProcessingTimer;
    public bool isToastTimer;
    public bool isIceCreamTimer;
    public bool isBisqueTimer;
    public bool isCheeseCakeTimer;

    /// <summary>
    /// Cleared only in Awake and when a fill completes; OnEnable leaves it as it was.
    /// </summary>
    public bool isTimerRunning;

    void Awake()
    {
        // Prepares iTween on this object before Scale and BurnTimerStart issue their ScaleTo
        // tweens.
        iTween.Init(this.gameObject);
        isTimerRunning = false;
    }
    void Start()
    {
        // The fill uses Time.deltaTime and the delays use WaitForSeconds, and both follow the time
        // scale, so a scale left at 0 would freeze every timer.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets the cooked/burned stage each time the timer object is re-enabled.
    /// </summary>
    void OnEnable()
    {
        count = 0;
    }

    /// <summary>
    /// Must be started with StartCoroutine. timer is the full duration in seconds; a timer of 0
    /// makes 1 / timer infinite, so the first unpaused frame fills the bar at once.
    /// </summary>
    public IEnumerator TimerStart(float timer)
    {
        Debug.Log("Timer start hogya : " + CommonManager.gameIsFinished);
        Debug.Log("Timer start hogya : " + timer);
        float t = 0f;
        // Callers start the timer only while this is false, so one run is made at a time.
        isTimerRunning = true;
        // The fill runs from 0 to 1 over timer seconds. For timer 5, each 60 fps frame adds about
        // 1/300. Progress stops while the game is finished, and the loop does not exit in that
        // state.
        while (t < 1)
        {
            // While the game is finished, every frame switches off the color tween of each
            // assigned cooking item and leaves t unchanged.
            if (CommonManager.gameIsFinished == true)
            {
                if (_CookingController != null)
                {
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                }
                if (_BurgerCookingController != null)
                {
                    _BurgerCookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                }
                if (_SteakCookingController != null)
                {
                    _SteakCookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                }
            }
            else
            {
                t += Time.deltaTime * (1 / timer);
                // On the last frame t can pass 1, for example 0.998 + 0.0033 = 1.0013.
                imageFill.fillAmount = t;
            }

            // Yielding 0 waits one frame, so t advances once per rendered frame.
            yield return 0;

        }
        // StartCoroutine runs Scale up to its first yield at once, so a processing item's new
        // status is set before isTimerRunning is cleared.
        if (t >= 1)
        {
            StartCoroutine(Scale());
            isTimerRunning = false;
        }
    }

    IEnumerator Scale()
    {
        // The 0.3 s shrink matches the 0.3 s waits in the branches below, so the bar is emptied
        // only after it has vanished.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        Debug.Log("Jordan");
        if (isProcessingTimer == true)
        {
            // count 1 means the item is cooked. Any later completion means it is burned.
            count++;
            Debug.Log("Jordan123");
            // Burger patties and steak or fish are handled here; the breakfast item below.
            if (_BurgerCookingController != null)
            {
                // The burger is marked cooked on the first completion and burned on any later one.
                if (count == 1)
                {
                    SetCookingSprite(_BurgerCookingController.gameObject, _BurgerCookingController.cookedSprPath);
                    if (GamePlayTutorialController.isBurgerTutorialActive == true)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayBurger(GamePlayTutorialController.Instance.pattyBinTutorial);
                    }
                    _BurgerCookingController.Status = "cooked";
                    SoundController.Instance.DoneSound();
                }
                else
                {
                    _BurgerCookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                    SetCookingSprite(_BurgerCookingController.gameObject, _BurgerCookingController.burnedSprPath);
                    _BurgerCookingController.Status = "burned";
                    CommonManager.Instance.CheckForLevelCompletion("burn");
                    // The burger uses BurnTutorial while steak and breakfast use
                    // BurnTutorialBreakfast, but all share the saved isBurnTutorialActive flag, so
                    // only the first burn in any category shows it.
                    if (CommonManager.gameIsFinished == false && MyUtils.GetBool("isBurnTutorialActive") == false)
                    {
                        GamePlayTutorialController.Instance.BurnTutorial();
                        MyUtils.SetBool("isBurnTutorialActive", true);
                    }
                }
                // The burger burn run goes through BurnTimerStart, and the yield break below skips
                // the shared restart at the end of the branch. Example: at count 1 the run starts;
                // its completion brings count to 2, which burns the item and starts nothing more.
                if (count < 2 && BoostController.isBurnProoferActive == false && GamePlayTutorialController.isTutorialActive == false && GamePlayTutorialController.isBurgerTutorialActive == false)
                {
                    StartCoroutine(BurnTimerStart(_BurgerCookingController.gameObject, _BurgerCookingController.BurnTime));
                }
                yield break;
            }
            if (_SteakCookingController != null)
            {
                if (count == 1)
                {
                    SetCookingSprite(_SteakCookingController.gameObject, _SteakCookingController.cookedSprPath);
                    // The steak tutorials move on to putting the cooked steak or fish on a tray.
                    if (GamePlayTutorialController.isSteakTutorialActive == true || GamePlayTutorialController.isSOFTutorialActive == true)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTraySteak(GamePlayTutorialController.Instance.steakBinTutorial);
                    }
                    else if (GamePlayTutorialController.isFishTutorialActive == true || GamePlayTutorialController.isGreenTutorialActive == true)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayFish();
                    }
                    _SteakCookingController.Status = "cooked";
                    SoundController.Instance.DoneSound();
                }
                else
                {
                    _SteakCookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                    SetCookingSprite(_SteakCookingController.gameObject, _SteakCookingController.burnedSprPath);
                    _SteakCookingController.Status = "burned";
                    CommonManager.Instance.CheckForLevelCompletion("burn");
                    if (CommonManager.gameIsFinished == false && MyUtils.GetBool("isBurnTutorialActive") == false)
                    {
                        GamePlayTutorialController.Instance.BurnTutorialBreakfast();
                        MyUtils.SetBool("isBurnTutorialActive", true);
                    }
                }
                // Unlike the burger case, the steak burn run is skipped only for the burn-proofer
                // boost or the steak gameplay tutorial, not for the general tutorial flag.
                if (count < 2 && BoostController.isBurnProoferActive == false && GamePlayTutorialController.isSteakGPTutorialActive == false)
                {
                    StartCoroutine(BurnTimerStart(_SteakCookingController.gameObject, _SteakCookingController.BurnTime));
                }
                yield break;
            }
            // Reached only when neither the burger nor the steak controller is set. In any other
            // category count still rises, but the item's sprite and status stay as they are.
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel == true || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST  || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
            {
                Debug.Log("Jordan Count :" + count);
                if (count == 1)
                {
                    Debug.Log("Jordan Count agya hun ");

                    // This log already reads the ID_Holder, so the item needs one for the branch
                    // to go on.
                    Debug.Log("Cooked Item Sprite STR ::: " + _CookingController.cookedSprPath + StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1.ToString());
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        // Sprites are numbered by upgrade level plus 1, so level 0 loads suffix
                        // "1" and level 2 loads suffix "3".
                        int sprIndexNumber = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;
                        // Both branches load cookedSprPath plus level + 1, so level 0 gives suffix
                        // "1" either way. A negative level matches neither branch and leaves the
                        // sprite as it was.
                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + sprIndexNumber.ToString());
                        }
                        else
                        {
                            if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)

                            {
                                _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + "1");

                            }
                        }

                    }
                    // A pancake tutorial moves to the pancake bin; any other breakfast tutorial
                    // step moves to the egg bin, whether or not the egg flag is set.
                    if (GamePlayTutorialController.isBreakfastTutorialActive == true && GamePlayTutorialController.Instance.isPanCakeTutorialActive == true)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayBreakfast(GamePlayTutorialController.Instance.panCakeBinTutorial);
                    }
                    else if (GamePlayTutorialController.isBreakfastTutorialActive == true && GamePlayTutorialController.Instance.isPanCakeTutorialActive == false && GamePlayTutorialController.Instance.isEggTutorialActive == true)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayEgg(GamePlayTutorialController.Instance.eggBinTutorial);
                    }
                    else if (GamePlayTutorialController.isBreakfastTutorialActive == true && GamePlayTutorialController.Instance.isPanCakeTutorialActive == false && GamePlayTutorialController.Instance.isEggTutorialActive == false)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayEgg(GamePlayTutorialController.Instance.eggBinTutorial);
                    }

                    // Status is set after the sprite swap and the tutorial step.
                    _CookingController.Status = "cooked";
                    SoundController.Instance.DoneSound();
                }
                else
                {
                    // As in the cooked branch, the ID_Holder is read here before it is checked for
                    // null.
                    int sprIndexNumber = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;

                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        // Burned sprites follow the same level + 1 numbering as cooked ones, for
                        // example level 1 loads burnedSprPath + "2".
                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + sprIndexNumber.ToString());
                        }
                        else
                        {
                            if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)

                            {
                                _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + "1");
                            }
                        }
                    }

                    _CookingController.Status = "burned";
                    CommonManager.Instance.CheckForLevelCompletion("burn");
                    // The burn tutorial is shown only once, using a saved flag.
                    if (CommonManager.gameIsFinished == false && MyUtils.GetBool("isBurnTutorialActive") == false)
                    {
                        GamePlayTutorialController.Instance.BurnTutorialBreakfast();
                        MyUtils.SetBool("isBurnTutorialActive", true);
                    }

                }
            }
            // The burn timer only runs after the first completion. It is skipped while a
            // burn-proofer boost or any tutorial is active, so tutorial items never burn.
            if (count < 2 && BoostController.isBurnProoferActive == false && GamePlayTutorialController.isTutorialActive == false && GamePlayTutorialController.isBurgerTutorialActive == false && GamePlayTutorialController.isBreakfastTutorialActive == false)
            {
                yield return new WaitForSeconds(0.3f);
                Debug.Log("Jordan Me");
                // The bar is reset and its sprites swapped while it is scaled to zero, then it
                // grows back.
                imageFill.fillAmount = 0;
                processBgImg.sprite = processBgSpr;
                imageFill.sprite = fillSpr;
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
                // Only breakfast-style categories start a new run here; in the others the bar
                // grows back with no run behind it.
                if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel == true || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
                {
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = true;
                    // The burn run calls TimerStart directly; its completion re-enters Scale with
                    // count 2, which marks the item burned and starts no further run.
                    StartCoroutine(TimerStart(_CookingController.BurnTime));
                }
            }
        }
        else if (isToastTimer == true)
        {
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            // The croissant machine takes precedence here, and the breakfast machine is used only
            // when it is null.
            if (_CroissantIceCreamController != null)
            {
                _CroissantIceCreamController.instantiateIceCream = true;
                _CroissantIceCreamController.toastInsideMachine.enabled = false;
                _CroissantIceCreamController.toastOutsideMachine.enabled = true;
                _CroissantIceCreamController.GetComponent<SpriteRenderer>().sprite = _CroissantIceCreamController.machineNotWorking;
                _CroissantIceCreamController.CreateIceCream(_CroissantIceCreamController.Holderts, _CroissantIceCreamController.SortingOrder);
                // The tutorial moves on only if its current step is the toast machine one, so a
                // toast finishing at another step leaves the tutorial unchanged.
                if (GamePlayTutorialController.Instance.currentTutorial == "toastMachine" && GamePlayTutorialController.isBreakfastTutorialActive == true)
                {
                    GamePlayTutorialController.Instance.ChangeToToastBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
                }
                yield break;
            }
            // Lets the machine produce its item again.
            _BreakfastIceCreamController.instantiateIceCream = true;
            _BreakfastIceCreamController.toastInsideMachine.enabled = false;
            _BreakfastIceCreamController.toastOutsideMachine.enabled = true;
            _BreakfastIceCreamController.GetComponent<SpriteRenderer>().sprite = _BreakfastIceCreamController.machineNotWorking;
            _BreakfastIceCreamController.CreateIceCream(_BreakfastIceCreamController.Holderts, _BreakfastIceCreamController.SortingOrder);
            if (GamePlayTutorialController.Instance.currentTutorial == "toastMachine" && GamePlayTutorialController.isBreakfastTutorialActive == true)
            {
                GamePlayTutorialController.Instance.ChangeToToastBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
            }
        }
        else if (isIceCreamTimer == true)
        {
            // Same precedence as the toast branch: croissant machine first, breakfast machine
            // otherwise.
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            if (_CroissantIceCreamController != null)
            {
                _CroissantIceCreamController.instantiateIceCream = true;
                _CroissantIceCreamController.iceCreamFridgeClose.enabled = false;
                _CroissantIceCreamController.iceCreamFridgeOpen.enabled = true;
                _CroissantIceCreamController.CreateIceCream(_CroissantIceCreamController.Holderts, _CroissantIceCreamController.SortingOrder);
                yield break;
            }
            _BreakfastIceCreamController.instantiateIceCream = true;
            _BreakfastIceCreamController.iceCreamFridgeClose.enabled = false;
            _BreakfastIceCreamController.iceCreamFridgeOpen.enabled = true;
            _BreakfastIceCreamController.CreateIceCream(_BreakfastIceCreamController.Holderts, _BreakfastIceCreamController.SortingOrder);
        }
        else if (isBisqueTimer == true || isCheeseCakeTimer == true)
        {
            // Bisque pots and cake ovens work on tap, so the product is placed here rather than
            // by the machine's Update.
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            // Both bisque and cheesecake timers need the steak machine field; only the cheesecake
            // oven also swaps its door sprites and fades its light.
            _SteakIceCreamController.instantiateIceCream = true;
            if (isCheeseCakeTimer == true)
            {
                _SteakIceCreamController.ovenClose.enabled = false;
                _SteakIceCreamController.ovenOpen.enabled = true;
                _SteakIceCreamController.ovenLight.GetComponent<Animator>().SetTrigger("finishFade");
            }
            _SteakIceCreamController.CreateIceCream(_SteakIceCreamController.Holderts, _SteakIceCreamController.SortingOrder);
            // Each tutorial step follows only from its own timer kind, so a bisque finishing
            // during the cheesecake tutorial changes nothing.
            if (GamePlayTutorialController.isSteakGPTutorialActive == true)
            {
                if (isBisqueTimer == true && GamePlayTutorialController.isParsleyBisqueTutorialActive == true)
                {
                    GamePlayTutorialController.Instance.ChangeToAddParsleyTutorial();
                }
                else if (isBisqueTimer == true && GamePlayTutorialController.isBisqueTutorialActive == true)
                {
                    GamePlayTutorialController.Instance.ChangeToServeBisque(GamePlayTutorialController.Instance.bisqueBinTutorial);
                }
                else if (isCheeseCakeTimer == true && GamePlayTutorialController.isCheeseCakeTutorialActive == true)
                {
                    GamePlayTutorialController.Instance.ChangeToServeCheeseCakeTutorial();
                }
            }
        }
        else
        {
            Debug.Log("juice banao");
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            // Drink machines make their drink in their own Update once this is set.
            if (_DrinkPrepareController != null)
            {
                _DrinkPrepareController.instantiateIceCream = true;
                yield break;
            }
            // When no drink machine is set, the croissant machine is tried next and the breakfast
            // machine last.
            if (_CroissantIceCreamController != null)
            {
                _CroissantIceCreamController.instantiateIceCream = true;
                yield break;
            }
            _BreakfastIceCreamController.instantiateIceCream = true;
        }
    }

    /// <summary>
    /// Shows the ring again, empty and in its burn sprites, and runs it for burnTime; its end
    /// marks the item burned.
    /// </summary>
    IEnumerator BurnTimerStart(GameObject cookingItem, float burnTime)
    {
        // The 0.3 s wait lets the shrink started in Scale finish before the bar is emptied and
        // reskinned, and the 0.1 s pause keeps it hidden a moment before it grows back over 0.3 s.
        yield return new WaitForSeconds(0.3f);
        imageFill.fillAmount = 0;
        processBgImg.sprite = processBgSpr;
        imageFill.sprite = fillSpr;
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        // The color tween runs through the burn period; TimerStart switches it off if the game
        // finishes, and the burned branch of Scale switches it off.
        cookingItem.GetComponent<TweenColor>().enabled = true;
        StartCoroutine(TimerStart(burnTime));
    }

    /// <summary>
    /// Sprites are numbered by upgrade level plus 1, so level 0 loads suffix "1". An item without
    /// an ID_Holder loads the plain path.
    /// </summary>
    void SetCookingSprite(GameObject cookingItem, string sprPath)
    {
        if (cookingItem.GetComponent<ID_Holder>() != null)
        {
            int sprIndexNumber = StoreController.Instance.StoreItemArray[cookingItem.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;
            cookingItem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprPath + sprIndexNumber.ToString());
        }
        else
        {
            cookingItem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(sprPath);
        }
    }
}
