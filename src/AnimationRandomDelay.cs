/*
 * Pauses this object's Animator for a random whole number of seconds, from 0 to 5, then turns it
 * back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationRandomDelay : MonoBehaviour {
	private Animator anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	
	public void RandomDelay ()
	{
		StartCoroutine(IE_RandomDelay() );
	}

	private IEnumerator IE_RandomDelay()
	{
		var random = Random.Range (0, 6);
		anim.enabled = false;
		yield return new WaitForSeconds (random);
		anim.enabled = true;
	}
}
