/*
 * Each call to ChangeChefAnimation waits a random whole 1 to 5 seconds, since Range(1, 6) excludes
 * 6. It then sets one randomly chosen trigger on this object's Animator. Each call fires a single
 * trigger, and overlapping calls run independently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashChefAnimation : MonoBehaviour
{
    private Animator anim;
    public string[] animationTriggers;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    public void ChangeChefAnimation()
    {
        StartCoroutine(IE_ChefAnim());
    }

    IEnumerator IE_ChefAnim()
    {
        int randomIndex = Random.Range(0, animationTriggers.Length);

        int random = Random.Range(1, 6);
        yield return new WaitForSeconds(random);
        anim.SetTrigger(animationTriggers[randomIndex]);
    }
}
