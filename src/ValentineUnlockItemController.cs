/*
 * On Awake, unlocks ItemToUnlock once the Christmas level has reached UnlockInLevel; for example,
 * an UnlockInLevel of 3 unlocks at level 3 or later. A normal item is activated, while an oven
 * hides its own sprite and activates each direct child instead. Below that level nothing is
 * changed.
 */
using UnityEngine;

public class ValentineUnlockItemController : MonoBehaviour
{
    public int UnlockInLevel;
    public GameObject ItemToUnlock;
    public bool isOvenUnlocking;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if(!isOvenUnlocking)
        {
            if(UnlockInLevel <= CurrencyController.Instance.CurrentLevelChristmas)
            {
                ItemToUnlock.SetActive(true);
            }
        }
        else
        {
            if(UnlockInLevel <= CurrencyController.Instance.CurrentLevelChristmas)
            {
                ItemToUnlock.GetComponent<SpriteRenderer>().enabled = false;
                for (int i = 0; i < ItemToUnlock.transform.childCount; i++)
                {
                    //This is because there are multiple child elements which are inactive thats why
                    ItemToUnlock.transform.GetChild(i).transform.gameObject.SetActive(true);
                }
            }
        }
    }
}
