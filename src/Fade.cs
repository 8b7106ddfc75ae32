/*
 * Drives a single full-screen Image that fades in and out with CrossFadeAlpha. Start restores
 * normal time, then fades the image from opaque to clear over 2 seconds, after delayAmount seconds
 * if delayFadeInStart is set. The FadeIn methods enable the image and darken it. The FadeOut
 * methods clear it, and a coroutine matching each fade's length disables the image afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fade : Singleton<Fade>
{
	Image imgOfFade;
	public bool delayFadeInStart = false;
	public float delayAmount = 1.0f;

	// Use this for initialization
	void Start()
	{
        // Invoke and WaitForSeconds both use scaled time, so a timeScale of 0 left over from a
        // pause would stall the delayed fade and the disabling coroutine.
        Time.timeScale = 1;
		imgOfFade = GetComponent<Image>();

		if (delayFadeInStart) {
			Load ();
		}
		else
			ScreenLoad ();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Load()
	{
				Invoke ("ScreenLoad", delayAmount);
	}

	public void ScreenLoad()
	{
        Debug.Log("Fade");
        // Snapping alpha to 1 with a duration of 0 makes the 2-second fade to 0 always start from
        // fully opaque. ignoreTimeScale true keeps the tween running even while the game is
        // paused.
        imgOfFade.CrossFadeAlpha(1, 0.0f, true);
		imgOfFade.CrossFadeAlpha(0.0f, 2.0f, true);



		StartCoroutine( DisableFadeImage() );
		
	}
	
	IEnumerator DisableFadeImage()
	{
		// This wait matches the 2-second fade, so the image is disabled only after it is fully
		// transparent and it stops covering the screen.
		yield return new WaitForSeconds(2);
		imgOfFade.enabled = false;
	}

	public void FadeIn()
	{
		imgOfFade.enabled = true;

		imgOfFade.CrossFadeAlpha(0, 0.0f, true);
		imgOfFade.CrossFadeAlpha(1, 1.0f, true);

	}

	public void FadeInFast()
	{
		imgOfFade.enabled = true;
		
		imgOfFade.CrossFadeAlpha(0, 0.0f, true);
		imgOfFade.CrossFadeAlpha(1, 0.5f, true);
	}
	
	public void FadeOut()
	{
		

		imgOfFade.CrossFadeAlpha(1, 0.0f, true);
		imgOfFade.CrossFadeAlpha(0.0f, 1.0f, true);

		StartCoroutine( FadeOutE() );

	}

	public void FadeOutFast()
	{

		imgOfFade.CrossFadeAlpha(1, 0.0f, true);
		imgOfFade.CrossFadeAlpha(0.0f, 0.5f, true);

		StartCoroutine( FadeOutFastE() );
	}


	IEnumerator FadeOutFastE()
	{
	
		yield return new WaitForSeconds(0.5f);
		imgOfFade.enabled = false;
	}
	IEnumerator FadeOutE()
	{
		yield return new WaitForSeconds(1);
		imgOfFade.enabled = false;
	}


	public void FadeInFadeOut()
	{

		imgOfFade.enabled = true;

		StartCoroutine( FadeInThenFadeOutAnimE() );
		
	
	}

	IEnumerator FadeInThenFadeOutAnimE()
	{
		imgOfFade.CrossFadeAlpha(0, 0.0f, true);
		imgOfFade.CrossFadeAlpha(1, 1.0f, true);
		// Waiting 0.2 s past the 1-second fade-in holds the image fully opaque for a moment before
		// the fade-out starts.
		yield return new WaitForSeconds(1.2f);
		imgOfFade.CrossFadeAlpha(0.0f, 1.0f, true);
		yield return new WaitForSeconds(1.0f);
		imgOfFade.enabled = false;
	}
}
