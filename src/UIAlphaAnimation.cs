/*
 * Pulses every image in fadeImgs. Start hides them at once, then an endless coroutine fades them
 * in and out over 1 s each, starting each fade after 0.9 s, so every fade is replaced just before
 * it completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIAlphaAnimation : MonoBehaviour
{
	private void Start()
	{
		for (int i = 0; i < this.fadeImgs.Length; i++)
		{
			this.fadeImgs[i].CrossFadeAlpha(0f, 0f, true);
		}
		base.StartCoroutine(this.IE_UIAlphaAnim());
	}

	private void Update()
	{
	}

	private IEnumerator IE_UIAlphaAnim()
	{
		for (;;)
		{
			for (int i = 0; i < this.fadeImgs.Length; i++)
			{
				this.fadeImgs[i].CrossFadeAlpha(1f, 1f, true);
			}
			yield return new WaitForSeconds(0.9f);
			for (int j = 0; j < this.fadeImgs.Length; j++)
			{
				this.fadeImgs[j].CrossFadeAlpha(0f, 1f, true);
			}
			yield return new WaitForSeconds(0.9f);
		}
	}

	public Image[] fadeImgs;
}
