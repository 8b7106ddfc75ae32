/*
 * Runs a cooking timer shown as a filling image and finishes the step it times. TimerStart raises
 * imageFill.fillAmount from 0 to 1 over the given seconds and holds still while the game is
 * finished, then starts Scale and clears isTimerRunning. Scale shrinks the timer and acts on the
 * first flag that is set. In the listed categories, a processing timer marks its
 * CroissantCookingController cooked on its first finish and burned on a later one. Toast and ice
 * cream timers make the linked CroissantIceCreamController create a new item, and any other timer
 * only resets. count tracks processing finishes and is reset in OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CroissantTimerController : MonoBehaviour
{
    public float processTimer = 5f;
    public float burnTimer = 5f;
    public CroissantIceCreamController _CroissantIceCreamController;

    public Image imageFill;
    public Sprite fillSpr;

    public Image processBgImg;

    public Sprite processBgSpr;

    /// <summary>
    /// Completed processing runs since the last enable: 1 selects the cooked branch in Scale, any
    /// later value the burned branch.
    /// </summary>
    public int count;

    public CroissantCookingController _CookingController;

    /// <summary>
    /// Scale tests these in this order, so if several are true only the first one acts.
    /// </summary>
    public bool isProcessingTimer;
    public bool isToastTimer;
    public bool isIceCreamTimer;
    public bool isTimerRunning;

    void Awake()
    {
        // Prepares iTween on this object before any ScaleTo runs on it.
        iTween.Init(gameObject);
        isTimerRunning = false;
    }
    void Start()
    {
        // Time.timeScale is global, so this also sets the Time.deltaTime that TimerStart and every
        // other script read.
        Time.timeScale = 1;
    }
    void Update()
    {
    }
    void OnEnable()
    {
        // Reset here so a re-enabled timer starts in the cooked phase again.
        count = 0;
    }

    #region TimerFunctions

    public IEnumerator TimerStart(float timer)
    {
        Debug.Log("Timer start hogya : " + CommonManager.gameIsFinished);
        Debug.Log("Timer start hogya : " + timer);
        float t = 0f;
        while (t < 1)
        {
            // While the game is finished t stays put, so the loop keeps yielding each frame and
            // keeps the cooking item's TweenColor off.
            if (CommonManager.gameIsFinished)
            {
                if (_CookingController != null)
                {
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                }
            }
            else
            {
                // With timer 5 at 60 frames per second, each frame adds about 0.0033, so the fill
                // reaches 1 after about 300 frames.
                t += Time.deltaTime * (1 / timer);
                imageFill.fillAmount = t;
            }
            yield return 0;
        }

        if (t >= 1f)
        {
            StartCoroutine(Scale());
            isTimerRunning = false;
        }
    }
    IEnumerator Scale()
    {
        // Shrinks to zero over 0.3 s; the 0.3 s waits in the branches below match it.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        Debug.Log("Marlo");
        if (isProcessingTimer)
        {
            count += 1;
            Debug.Log("Marlo123");

            // Cooked and burned handling applies only in these categories or a bonus level, though
            // count still rises outside them.
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel ||
                MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
            {
                Debug.Log("Marlo Count :" + count);

                if (count == 1)
                {
                    Debug.Log("Marlo Count agya hun ");
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        Debug.Log("Cooked Item Sprite STR ::: " + _CookingController.cookedSprPath + StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1);
                        // Sprite paths append upgrade level + 1: level 0 loads cookedSprPath +
                        // "1", and level 2 loads cookedSprPath + "3".
                        int spriteLevel = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;
                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + spriteLevel.ToString());
                        }
                        else if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + "1");
                        }
                    }
                    // In the breakfast tutorial, a cook finish moves the pancake step to
                    // put-in-tray breakfast, and any other step to put-in-tray egg.
                    if (GamePlayTutorialController.isBreakfastTutorialActive && GamePlayTutorialController.Instance.isPanCakeTutorialActive)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayBreakfast(GamePlayTutorialController.Instance.panCakeBinTutorial);
                    }
                    else if (GamePlayTutorialController.isBreakfastTutorialActive && !GamePlayTutorialController.Instance.isPanCakeTutorialActive && GamePlayTutorialController.Instance.isEggTutorialActive)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayEgg(GamePlayTutorialController.Instance.eggBinTutorial);
                    }
                    else if (GamePlayTutorialController.isBreakfastTutorialActive && !GamePlayTutorialController.Instance.isPanCakeTutorialActive && !GamePlayTutorialController.Instance.isEggTutorialActive)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayEgg(GamePlayTutorialController.Instance.eggBinTutorial);
                    }
                    _CookingController.Status = "cooked";
                    SoundController.Instance.DoneSound();
                }
                else
                {
                    // Later finish: the color tween stops and the burned sprite replaces the
                    // cooked one by the same level rule.
                    _CookingController.GetComponent<TweenColor>().enabled = false;
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        int burnedSpriteLevel = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;
                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + burnedSpriteLevel.ToString());
                        }
                        else if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)
                        {
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + "1");
                        }
                    }
                    _CookingController.Status = "burned";
                    // Burning counts toward level completion under the "burn" reason.
                    Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
                    // The burn tutorial is shown only while the stored "isBurnTutorialActive" bool
                    // is unset, and setting it here blocks later repeats.
                    if (!CommonManager.gameIsFinished && !MyUtils.GetBool("isBurnTutorialActive"))
                    {
                        GamePlayTutorialController.Instance.BurnTutorialBreakfast();
                        MyUtils.SetBool("isBurnTutorialActive",true);
                    }
                }
            }

            // Restart happens only after the first finish, without the burn proofer and outside
            // all tutorials: the fill is reset, processBgSpr and fillSpr are restored, the timer
            // grows back and reruns for BurnTime, so its next finish burns the item.
            if (count < 2 && !BoostController.isBurnProoferActive && !GamePlayTutorialController.isTutorialActive && !GamePlayTutorialController.isBurgerTutorialActive && !GamePlayTutorialController.isBreakfastTutorialActive)
            {
                yield return new WaitForSeconds(0.3f);
                Debug.Log("Marlo Me");

                imageFill.fillAmount = 0;
                processBgImg.sprite = processBgSpr;
                imageFill.sprite = fillSpr;

                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
                if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel ||
                MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
                {
                    _CookingController.GetComponent<TweenColor>().enabled = true;
                    StartCoroutine(TimerStart(_CookingController.BurnTime));
                }
            }
        }
        else if (isToastTimer)
        {
            // Toast finish: after the shrink, the machine shows the toast outside and its idle
            // sprite, and a new item is created at Holderts with SortingOrder.
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            _CroissantIceCreamController.instantiateIceCream = true;
            _CroissantIceCreamController.toastInsideMachine.enabled = false;
            _CroissantIceCreamController.toastOutsideMachine.enabled = true;
            _CroissantIceCreamController.GetComponent<SpriteRenderer>().sprite = _CroissantIceCreamController.machineNotWorking;
            _CroissantIceCreamController.CreateIceCream(_CroissantIceCreamController.Holderts, _CroissantIceCreamController.SortingOrder);
            // Advances the breakfast tutorial only when the current step is "toastMachine".
            if(GamePlayTutorialController.Instance.currentTutorial == "toastMachine" && GamePlayTutorialController.isBreakfastTutorialActive)
            {
                GamePlayTutorialController.Instance.ChangeToToastBinTutorial(GamePlayTutorialController.Instance.serveOrderTutorial);
            }

        }
        else if (isIceCreamTimer)
        {
            // Ice cream finish: the fridge sprite switches from closed to open and a new item is
            // created the same way.
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            _CroissantIceCreamController.instantiateIceCream = true;
            _CroissantIceCreamController.iceCreamFridgeClose.enabled = false;
            _CroissantIceCreamController.iceCreamFridgeOpen.enabled = true;
            _CroissantIceCreamController.CreateIceCream(_CroissantIceCreamController.Holderts, _CroissantIceCreamController.SortingOrder);
        }
        else
        {
            // Any other timer only resets the fill and sets instantiateIceCream.
            Debug.Log("juice banao");
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            _CroissantIceCreamController.instantiateIceCream = true;
        }

    }
    #endregion
}
