/*
 * Plays one randomly picked AudioSource from the array for customer entry, happy leaving or angry
 * leaving; a null or empty array plays nothing.
 */
using UnityEngine;

public class CustomerSoundController : MonoBehaviour
{
    public AudioSource[] customerEntry, customerHappyLeaving, customerAngryLeaving;
    public void PlayCustomerEntrySound()
    {
        Debug.LogError("Playing Entry Sound Now !");
        if (customerEntry != null && customerEntry.Length > 0)
        {
            // Random.Range with ints leaves out the upper bound, so with 3 sources x is 0, 1 or 2.
            int x = Random.Range(0, customerEntry.Length);
            customerEntry[x].Play();
        }
        Debug.LogError("Playing Entry Sound Now 222222222 !");
    }

    public void PlayCustomerAngryLeavingSound()
    {
        Debug.LogError("Playing Angry Leaving Sound Now !");
        if (customerAngryLeaving != null && customerAngryLeaving.Length > 0)
        {
            int x = Random.Range(0, customerAngryLeaving.Length);
            customerAngryLeaving[x].Play();
        }
    }

    public void PlayCustomerHappyLeavingSound()
    {
        Debug.LogError("Playing Happy Leaving Sound Now !");
        if (customerHappyLeaving != null && customerHappyLeaving.Length > 0)
        {
            int x = Random.Range(0, customerHappyLeaving.Length);
            customerHappyLeaving[x].Play();
        }
    }

}
