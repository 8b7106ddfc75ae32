/*
 * Closes the oven sprite, turns off the oven's own Collider2D, and spawns an uncooked croissant as
 * a child whose timer starts right away.
 */
using UnityEngine;

public class CroissantOvenController : MonoBehaviour
{
    public GameObject uncookedGO;
    public SpriteRenderer ovenClose, ovenOpen;
    public void ActivateOven()
    {
        ovenClose.enabled = true;
        ovenOpen.enabled = false;
        GetComponent<Collider2D>().enabled = false;
        Transform uncookedCroissant = Instantiate(uncookedGO.transform, transform);
        uncookedCroissant.GetComponent<CroissantCookingController>().TimerSetUp(); // Activates Timer after instantiating
    }

    void Start()
    {
    }
}
