/*
 * Forwards DisableRewardAnim to the assigned panel's DisableRewardPanel method.
 */
using UnityEngine;

public class DisableRewardGot : MonoBehaviour
{
    public _DisableRewardPanel _DisableRewardGot;
    void Start()
    {

    }

    void Update()
    {

    }

    public void DisableRewardAnim()
    {
        _DisableRewardGot.DisableRewardPanel();
    }
}
