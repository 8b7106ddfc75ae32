using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutinePool : Singleton<CoroutinePool>
{

    // Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The caller must start this with StartCoroutine.
    /// </summary>
    public IEnumerator IE_BringSecondChancePopDelay(string target, bool isGameFinishedOrCustomerLost)
    {
        // gameIsFinished is checked once before the 1 s wait. If false, the coroutine ends without
        // showing anything.
        if (CommonManager.gameIsFinished)
        {
            yield return new WaitForSeconds(1f);
            // targetLocal is set before BringSecondChancePop runs.
            Context.Instance.targetLocal = target;
            Context.Instance.BringSecondChancePop(target, isGameFinishedOrCustomerLost);
        }
    }
}
