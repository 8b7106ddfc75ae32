/*
 * Drives a character's looping walk or idle animation from a coroutine started in Start. A walking
 * character tweens through preset local positions; each leg is set to 5 s, but the next step comes
 * after 4.5 s. It can mirror its sprite by negating X scale, then snaps back to defaultPos and
 * repeats. An idle character only sets an Animator bool each frame. Walking outranks front idle,
 * which outranks back idle, and single flip outranks multi flip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParisCharacterAnimationManager : MonoBehaviour
{
    public Vector3 PosFirstAnim;
    public Vector3 PosLastAnim;
    public Vector3 PosSecondAnim;
    public Vector3 PosThirdAnim;
    public Vector3 PosFourthAnim;
    public Vector3 PosFifthAnim;
    public Vector3 PosSixthAnim;
    public Vector3 defaultPos;
    public bool isFlippingChar;
    public bool isSingleFlipChar;
    public bool isMultiFlipChar;
    public bool isFrontIdleAnimChar;
    public bool isWalkingAnimChar;
    public bool isBackIdleAnimChar;
    /// <summary>
    /// Multiplying localScale.x by -1 mirrors the character. Each cycle flips an even number of
    /// times (two on the single route, six on the multi route), so it ends facing as it started.
    /// </summary>
    private float flipScale = -1f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IE_CharAnim());
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    IEnumerator IE_CharAnim() {
        // Each pass either runs one whole walking cycle or sets an idle bool. The yield return
        // null waits one frame, so a walking character with neither route flag, or one with no
        // mode at all, doesn't loop without yielding.
        while(true) {

            // The single-flip route has two 4.5 s legs, about 9 s per cycle.
            if(isWalkingAnimChar) {
                if(isSingleFlipChar) {
                    gameObject.GetComponent<Animator>().SetTrigger("walkBack");
                    // islocal moves in parent space, and ignoretimescale makes the tween run on
                    // real time rather than scaled time.
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosFirstAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true)); 
                    // With a linear 5 s tween, waiting 4.5 s leaves the character 90% of the way
                    // to PosFirstAnim when the next step begins.
                    yield return new WaitForSeconds(4.5f);
                    if(isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosLastAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    // The character snaps back to defaultPos so the next cycle starts from the
                    // same place; the last leg's tween, 0.5 s short of its end, is ended first so
                    // it can't undo the snap.
                    if (iTween.Count(gameObject) > 0) {
                        Destroy(gameObject.GetComponent<iTween>());
                    }
                    gameObject.transform.localPosition = defaultPos;
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);                        
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkBack");
                    
                }
                else if(isMultiFlipChar) {
                    // The multi-flip route walks PosFirstAnim through PosSixthAnim in six 4.5 s
                    // legs, 27 s per cycle. It flips after every leg except the sixth, and once
                    // more after the snap.
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosFirstAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    // No trigger is set for this leg, so the Animator stays in whatever state it
                    // was already in.
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosSecondAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosThirdAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosFourthAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosFifthAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkFront");
                    iTween.MoveTo(gameObject, iTween.Hash("position", PosSixthAnim, "time", 5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
                    yield return new WaitForSeconds(4.5f);
                    // Same cleanup as the single-flip route: the unfinished last tween is
                    // destroyed before the snap to defaultPos.
                    if (iTween.Count(gameObject) > 0) {
                        Destroy(gameObject.GetComponent<iTween>());
                    }
                    gameObject.transform.localPosition = defaultPos;
                    if (isFlippingChar) {
                        transform.localScale = new Vector3(transform.localScale.x * flipScale, transform.localScale.y, transform.localScale.z);
                    }
                    gameObject.GetComponent<Animator>().SetTrigger("walkBack");
                }
            }
            else if(isFrontIdleAnimChar) {
                // This runs every frame with a true value. A character with both idle flags set
                // only ever gets FrontIdle.
                gameObject.GetComponent<Animator>().SetBool("FrontIdle", isFrontIdleAnimChar);
            }
            else if(isBackIdleAnimChar) {
                gameObject.GetComponent<Animator>().SetBool("BackIdle", isBackIdleAnimChar);
            }
            yield return null;
        }   
    }

}
