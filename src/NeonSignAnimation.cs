/*
 * Flickers a neon sign sprite. After delay, and then every RepeatRate*2 seconds, it hides the sign
 * and shows the optional white light for RepeatRate seconds, then swaps them back; with RepeatRate
 * 0.5 the sign goes dark for 0.5 s of every second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NeonSignAnimation : MonoBehaviour
{
    SpriteRenderer light;
    public SpriteRenderer whiteLight;
    public float RepeatRate;
    public float delay;

    // Use this for initialization
    void Start()
    {
        light = GetComponent<SpriteRenderer>();
        // InvokeRepeating finds the method by its string name, so renaming LightAnimation stops
        // the flicker.
        InvokeRepeating("LightAnimation", delay, RepeatRate * 2);
    }

    public void LightAnimation()
    {
        StartCoroutine(LightAnimation_E());
    }

    IEnumerator LightAnimation_E()
    {
        light.enabled = false;
        //enable white light
        if (whiteLight != null)
        {
            whiteLight.enabled = true;
        }
        yield return new WaitForSeconds(RepeatRate);
        light.enabled = true;
        //disable white light
        if (whiteLight != null)
        {
            whiteLight.enabled = false;
        }

    }
    
}
