/*
 * Shows either a lock object or the boost panel, depending on whether CurrencyController's current
 * level has reached BoostUnlockInLevel. A click on the lock fills the given panel's text with that
 * level and pops the panel in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBoostInfo : MonoBehaviour
{
    public int BoostUnlockInLevel;
    public GameObject LockGO;
    public GameObject BoostPanelGO;
    // Start is called before the first frame update
    void Start()
    {
        UpdateBoostPanelLayOut();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateBoostPanelLayOut()
    {
        // Reaching the level exactly unlocks the boost: with BoostUnlockInLevel 5, level 5 shows
        // the panel.
        if (CurrencyController.Instance.CurrentLevel >= BoostUnlockInLevel)
        {
            LockGO.SetActive(false);
            BoostPanelGO.SetActive(true);
        }
        else
        {
            LockGO.SetActive(true);
            BoostPanelGO.SetActive(false);
        }
    }

    public void BoostLockedClicked(GameObject boostUnlockPanel)
    {
        boostUnlockPanel.GetComponentInChildren<Text>().text = "Complete Level " + BoostUnlockInLevel.ToString() + " To Unlock";
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(boostUnlockPanel);
    }
}
