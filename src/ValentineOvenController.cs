/*
 * A click disables the oven's collider, spawns a copy of uncookedGO under the oven, and starts
 * that item's cooking timer.
 */
using UnityEngine;
public class ValentineOvenController : Singleton<ValentineOvenController>
{
    public GameObject uncookedGO;
    public SpriteRenderer ovenClose, ovenOpen;
    void OnMouseDown()
    {

        GetComponent<Collider2D>().enabled = false;

        Transform obj = Instantiate(uncookedGO.transform, transform);
        obj.GetComponent<ValentineCookingController>().TimerSetUp();

    }



    void Start()
    {

    }
}
