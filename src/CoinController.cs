/*
 * Flies a coin to the top bar's coin counter while shrinking it, then destroys it after half a
 * second of real time. The animation starts on Start, on a click, and on every frame the O key is
 * held, and it ignores time scale.
 */
using System.Collections;
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public static class CoroutineUtilities
    {
        /// <summary>
        /// Waits on realtimeSinceStartup, so a time scale of 0 does not stall it; the outer loop
        /// runs once.
        /// </summary>
        public static IEnumerator WaitForRealTime(float delay)
        {
            while (true)
            {
                float pauseEndTime = Time.realtimeSinceStartup + delay;
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
                break;
            }
        }
    }

    private void Start()
    {
        AnimateCoins();
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.O))
        {
            AnimateCoins();
        }
    }

    private void OnMouseDown()
    {
        AnimateCoins();
    }

    private void AnimateCoins()
    {
        Vector3 position = Singleton<TopBarController>.Instance.topBarCoin.transform.position;
        // The coin counter's world position is already the target of the (non-local) move.
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "islocal", false, "delay", 0f, "ignoretimescale", true));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.8f, "easetype", iTween.EaseType.easeInBack, "islocal", false, "delay", 0f, "ignoretimescale", true));
        StartCoroutine(DestroyCoin());
    }

    private IEnumerator DestroyCoin()
    {
        // The coin is destroyed at 0.5 s, when the move ends, before the 0.8 s shrink finishes.
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.5f));
        Object.Destroy(gameObject);
    }
}
