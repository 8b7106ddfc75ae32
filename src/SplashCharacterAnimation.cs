/*
 * Plays a random idle trigger on this object's Animator, first after 4 seconds and then every 5
 * seconds. Before firing a trigger, it resets every other trigger it has fired or been given in
 * animationTriggers, so only the new one is pending. It then moves the chosen trigger to the end
 * of that list, adding it if it was not there.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplashCharacterAnimation : MonoBehaviour
{
    private Animator charAnim;

    public string[] idleAnimTriggers;

    public List<string> animationTriggers;

	// Use this for initialization
	void Start ()
    {
        charAnim = GetComponent<Animator>();
        InvokeRepeating("CallRandomIdleAnimation", 4, 5);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void CallRandomIdleAnimation()
    {
        int random = Random.Range(0, idleAnimTriggers.Length);
        // Clears other pending triggers so the Animator does not act on a stale one after this
        // trigger.
        ResetTriggers(idleAnimTriggers[random]);
        charAnim.SetTrigger(idleAnimTriggers[random]);
    }

    public void ResetTriggers(string triggerNotReset)
    {
        if (animationTriggers.Contains(triggerNotReset))
        {
            animationTriggers.Remove(triggerNotReset);
        }

        for (int i = 0; i < animationTriggers.Count; i++)
        {
            charAnim.ResetTrigger(animationTriggers[i]);
        }

        animationTriggers.Add(triggerNotReset);
    }
}
