/*
 * Drives a radial fill bar and what happens when it fills. TimerStart fills imageFill from 0 to 1
 * over the given seconds, then Scale shrinks the bar. For a processing timer, the first completion
 * marks the linked cooking item cooked and, unless burn protection or a tutorial is on, refills
 * the bar as a burn timer using the item's BurnTime; the second completion marks the item burned.
 * For any other timer, completion resets the fill and tells the ice cream controller to make its
 * item. The count field links the two stages and is reset to 0 whenever the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TimerController : Singleton<TimerController>
{
    public IceCreamController _IceCreamController;
    public UnityEngine.UI.Image imageFill;
    public Sprite fillSpr;
    public UnityEngine.UI.Image processBgImg;
    public Sprite processBgSpr;
    /// <summary>
    /// Completions since the object was last enabled: 1 means cooked, and 2 or more means burned.
    /// </summary>
    public int count = 0;
    public CookingController _CookingController;
    public bool isProcessingTimer = false;
    public bool isTimerRunning = false;

    #region Process Timer Controller
    /// <summary>
    /// for processing items: oven, toaster, pot, fryer, stove
    /// </summary>
    public float processTimer = 5;
    /// <summary>
    /// for burning items(cooked items if not removed from their processing item) : oven, toaster, pot, fryer, stove
    /// </summary>
    public float burnTimer = 5;
    #endregion

    void Awake()
    {
        iTween.Init(gameObject);
        isTimerRunning = false;
    }

    // Use this for initialization
    void Start()
    {
        // Restores normal time scale, because the fill uses Time.deltaTime and the waits use
        // WaitForSeconds, and both stall at a scale of 0.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        count = 0;
    }

    public IEnumerator TimerStart(float timer)
    {
        Debug.Log("Timer start hogya : " + CommonManager.gameIsFinished);
        Debug.Log("Timer start hogya : " + timer);
        // t advances by deltaTime / timer each frame, so it reaches 1 after about timer seconds.
        // With timer 5 at 60 frames per second, that is about 0.0033 per frame, or roughly 300
        // frames.
        float t = 0;
        while (t < 1)
        {
            // While the game is finished, the fill stops advancing and the item's color tween is
            // turned off, but the loop keeps yielding every frame.
            if (CommonManager.gameIsFinished)
            {
                if (_CookingController != null)
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
            } else
            {
                t += Time.deltaTime * (1 / timer);
                imageFill.fillAmount = t;
            }
            yield return 0;
        }

        if (t >= 1)
        {
            StartCoroutine(Scale());
            isTimerRunning = false;
        }
    }

    IEnumerator Scale()
    {
        // Shrinks the bar to zero over 0.3 seconds before the stage result is applied.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", .30f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        Debug.Log("Rowan");

        if (isProcessingTimer)
        {

            count++;

            Debug.Log("Rowan123");

            // The cooked and burned outcomes apply only in the donut, burger and breakfast
            // categories, or in a bonus level.
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
            {
                Debug.Log("Rowan Count :" + count);

                if (count == 1)
                {
                    Debug.Log("Rowan Count agya hun ");

                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        // An upgrade level above 0 loads the path plus level + 1, and level 0
                        // loads the path plus 1. For level 2 that is cookedSprPath followed by 3.
                        // Items without an ID_Holder use the bare path.
                        int UpgradeLevel = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;

                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + UpgradeLevel);
                        else if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath + "1");
                    }
                    else
                    {
                        _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath);
                    }

                    if (GamePlayTutorialController.isTutorialActive || GamePlayTutorialController.isComboTutorialActive)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTray(GamePlayTutorialController.Instance.cookingBinTutorial);
                    }
                    else if (GamePlayTutorialController.isBurgerTutorialActive)
                    {
                        GamePlayTutorialController.Instance.ChangeToPutInTrayBurger(GamePlayTutorialController.Instance.pattyBinTutorial);
                    }
                    _CookingController.Status = "cooked";

                    SoundController.Instance.DoneSound();
                }
                else
                {
                    // Second completion: the color tween stops, and the same path rule picks the
                    // burned sprite.
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;

                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        int UpgradeLevel = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;

                        if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel > 0)
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + UpgradeLevel);
                        else if (StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel == 0)
                            _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath + "1");
                    }
                    else
                    {
                        _CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath);
                    }

                    _CookingController.Status = "burned";

                    // Reports the burn to the level check, then shows the burn tutorial the first
                    // time only, tracked by a saved flag.
                    Singleton<CommonManager>.Instance.CheckForLevelCompletion("burn");
                    if (!CommonManager.gameIsFinished)
                    {
                        if (!MyUtils.GetBool("isBurnTutorialActive"))
                        {
                            GamePlayTutorialController.Instance.BurnTutorial();
                            MyUtils.SetBool("isBurnTutorialActive", true);
                        }
                    }
                }
            }

            // The refill happens only after the first completion. It is skipped when burn
            // protection is active or during the basic or burger tutorial, in which case the item
            // stays cooked.
            if (count < 2 && !BoostController.isBurnProoferActive && !GamePlayTutorialController.isTutorialActive && !GamePlayTutorialController.isBurgerTutorialActive)
            {
                yield return new WaitForSeconds(.3f);

                Debug.Log("Rowan Me");
                imageFill.fillAmount = 0;
                // The bar switches to the burn-stage background and fill sprites before it scales
                // back up.
                processBgImg.sprite = processBgSpr;
                imageFill.sprite = fillSpr;

                yield return new WaitForSeconds(.1f);
                iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", .3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));


                if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST)
                {
                    Debug.Log("YAHAN AO" + count);

                    _CookingController.GetComponent<TweenColor>().enabled = true;

                    // Starts the burn stage on this same object, and its completion returns to
                    // Scale with count at 2.
                    StartCoroutine(TimerStart(_CookingController.BurnTime));
                }
            }
        }
        else
        {
            // Non-processing timers skip the stages: after the shrink, the fill resets and the ice
            // cream controller is flagged to produce its item.
            yield return new WaitForSeconds(.3f);
            imageFill.fillAmount = 0;
            _IceCreamController.instantiateIceCream = true;
        }
    }
}
