/*
 * Runs a radial fill bar for cooking or processing and acts when the bar fills. TimerStart
 * advances the fill each frame, then hands off to Scale, which shrinks the bar. Scale either marks
 * the cooking item cooked, or burned on a second run, or flags the ice cream controller to produce
 * its item. count records how many runs have finished since the object was last enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ValentineTimerController : MonoBehaviour
{

	public ValentineIceCreamController _ChristmasIceCreamController;

	public Image imageFill;
	public Sprite fillSpr;

	public Image processBgImg;

	public Sprite processBgSpr;
	public int count;



	public float processTimer = 5, burnTimer = 5;



	public ValentineCookingController _CookingController;

	public bool isProcessingTimer;
	public bool isTimerRunning;
	public bool isGingerBreadTimer;

	public Animator soupSpoonAnim;
	public SpriteRenderer spoonOnTable;

	// Use this for initialization
	void Awake()
	{
		iTween.Init(gameObject);
		isTimerRunning = false;


	}
	void Start()
	{
		// Resets the time scale to normal so the deltaTime-driven fill and the WaitForSeconds
		// delays run at full speed.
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
		float t = 0;
		if (soupSpoonAnim != null)
		{
			spoonOnTable.enabled = false;
			soupSpoonAnim.SetTrigger("InPot");
		}
		// Example: with timer 5, each frame adds deltaTime/5, about 0.0033 at 60 fps, so the bar
		// fills in about 300 frames, or 5 s. While the game is finished, t stays where it is and
		// the cooking item's TweenColor is turned off.
		while (t < 1)
		{
			if (CommonManager.gameIsFinished)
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
		if (soupSpoonAnim != null)
		{
			spoonOnTable.enabled = true;
			soupSpoonAnim.SetTrigger("NotInPot");
		}

		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3, "easetype", iTween.EaseType.easeInBack, "islocal", true));

		Debug.Log("Evtavio");
		if (isProcessingTimer)
		{
			count++;
			Debug.Log("Evtavio123");

			// The first completion cooks the item and opens the oven. Any later completion burns
			// it and reports "burn" for level completion.
			if (count == 1)
			{
				_CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.cookedSprPath);
				_CookingController.Status = "cooked";
				_CookingController.gameObject.GetComponentInParent<ValentineOvenController>().ovenOpen.enabled = true;
				_CookingController.gameObject.GetComponentInParent<ValentineOvenController>().ovenClose.enabled = false;
				SoundController.Instance.DoneSound();
			}
			else
			{

				_CookingController.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(_CookingController.burnedSprPath);
				_CookingController.Status = "burned";
				CommonManager.Instance.CheckForLevelCompletion("burn");


			}
			// The burn timer starts only after the first completion, and never while burn proofing
			// or any of these tutorials is active.
			if (count < 2 && !BoostController.isBurnProoferActive && !GamePlayTutorialController.isTutorialActive && !GamePlayTutorialController.isBurgerTutorialActive && !GamePlayTutorialController.isBreakfastTutorialActive)
			{

				yield return new WaitForSeconds(0.3f);

				Debug.Log("Evtavio Me");
				imageFill.fillAmount = 0;
				processBgImg.sprite = processBgSpr;
				imageFill.sprite = fillSpr;

				yield return new WaitForSeconds(0.1f);

				iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3, "easetype", iTween.EaseType.easeOutBack, "islocal", true));

				StartCoroutine(TimerStart(_CookingController.BurnTime));
			}
		}
		else
		{
			Debug.Log("juice banao");

			yield return new WaitForSeconds(0.3f);
			imageFill.fillAmount = 0;
			if (_ChristmasIceCreamController != null)
				_ChristmasIceCreamController.instantiateIceCream = true;
			if (isGingerBreadTimer && _ChristmasIceCreamController != null)
			{
				_ChristmasIceCreamController.ovenOpen.enabled = true;
				_ChristmasIceCreamController.ovenClose.enabled = false;
			}
		}

	}



}
