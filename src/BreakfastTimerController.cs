using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fill timer for one station. A processing timer first marks the item cooked and then, if the
/// follow-up burn run happens, marks it burned. Toast, ice cream and juice timers refill their
/// machine when they finish.
/// </summary>
public class BreakfastTimerController : MonoBehaviour
{
    public BreakfastIceCreamController _BreakfastIceCreamController;

    public float processTimer = 5.0f;
    public float burnTimer = 5.0f;

    public Image imageFill;

    public Sprite fillSpr;

    public Image processBgImg;

    public Sprite processBgSpr;

    public int count;

    public BreakfastCookingController _CookingController;

    public bool isProcessingTimer;
    public bool isToastTimer;
    public bool isIceCreamTimer;

    public bool isTimerRunning;

    void Awake()
    {
        iTween.Init(this.gameObject);
        isTimerRunning = false;
    }
    void Start()
    {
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

    public IEnumerator TimerStart(float timer)
    {
        Debug.Log("Timer start hogya : " + CommonManager.gameIsFinished);
        Debug.Log("Timer start hogya : " + timer);
        float t = 0f;
        // The fill runs from 0 to 1 over timer seconds. For timer 5, each 60 fps frame adds about
        // 1/300. Progress stops while the game is finished, and the loop does not exit in that
        // state.
        while (t < 1)
        {
            if (CommonManager.gameIsFinished == true)
            {
                if (_CookingController != null)
                {
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                }
            }
            else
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
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        Debug.Log("Jordan");
        if (isProcessingTimer == true)
        {
            // count 1 means the item is cooked. Any later completion means it is burned.
            count++;
            Debug.Log("Jordan123");
            if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel == true || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST  || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
            {
                Debug.Log("Jordan Count :" + count);
                if (count == 1)
                {
                    Debug.Log("Jordan Count agya hun ");

                    Debug.Log("Cooked Item Sprite STR ::: " + _CookingController.cookedSprPath + StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1.ToString());
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
                        // Sprites are numbered by upgrade level plus 1, so level 0 loads suffix
                        // "1" and level 2 loads suffix "3".
                        int sprIndexNumber = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;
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
                    int sprIndexNumber = StoreController.Instance.StoreItemArray[_CookingController.GetComponent<ID_Holder>().ID].CurrentUpgradeLevel + 1;

                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = false;
                    if (_CookingController.GetComponent<ID_Holder>() != null)
                    {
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
                if (MyConstants.CATEGORY == MyConstants.CATEGORY_DONUT || BonusLevelController.Instance.isBonusLevel == true || MyConstants.CATEGORY == MyConstants.CATEGORY_BURGER || MyConstants.CATEGORY == MyConstants.CATEGORY_BREAKFAST || MyConstants.CATEGORY == MyConstants.CATEGORY_STEAK)
                {
                    _CookingController.gameObject.GetComponent<TweenColor>().enabled = true;
                    StartCoroutine(TimerStart(_CookingController.BurnTime));
                }
            }
        }
        else if (isToastTimer == true)
        {
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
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
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            _BreakfastIceCreamController.instantiateIceCream = true;
            _BreakfastIceCreamController.iceCreamFridgeClose.enabled = false;
            _BreakfastIceCreamController.iceCreamFridgeOpen.enabled = true;
            _BreakfastIceCreamController.CreateIceCream(_BreakfastIceCreamController.Holderts, _BreakfastIceCreamController.SortingOrder);
        }
        else
        {
            Debug.Log("juice banao");
            yield return new WaitForSeconds(0.3f);
            imageFill.fillAmount = 0;
            _BreakfastIceCreamController.instantiateIceCream = true;
        }
    }
}
