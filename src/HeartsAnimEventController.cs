/*
 * Stops this object's Animator when DisableAnimatorOnSelection is called, but only while
 * isGameObjectOnSelection is set.
 */
using UnityEngine;
using Anima2D;

public class HeartsAnimEventController : MonoBehaviour
{
    public bool isGameObjectOnSelection;

    void Start()
    {
    }
    void Update()
    {
     
    }

    public void DisableAnimatorOnSelection()
    {
        if(isGameObjectOnSelection)
        {
            this.GetComponent<Animator>().enabled = false;
        }
        
    }


}
