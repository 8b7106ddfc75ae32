/*
 * Runs the achievements popup as a single scene-wide instance. It slides the panel in and scales
 * it out through the shared PopupAnimation. Half a second after start, it lights the achievement
 * flare if any reward button is showing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake. Any later copy destroys its own GameObject at once.
    /// </summary>
    public static AchievementManager Instance;
    public GameObject AchievementPanel;
    public GameObject AchievementPanelScroller;
    public GameObject CloseGO;
    public GameObject[] RewardsButtons;
    public GameObject achievementFlare;
    public GameObject GemGO;
    public GameObject GemGOCanvasParent;
    public GameObject TopBarGemGO;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        SetActiveAchievementFlare();
    }

    public void EnableShop()
    {
        // Resets the scroll content to a fixed local position so the list opens at the same spot
        // each time.
        AchievementPanelScroller.transform.localPosition = new Vector3(-12f, -1130.213f, 0f);
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(AchievementPanel.transform.GetChild(0).gameObject);
    }

    public void HidePopup()
    {
        CloseGO.GetComponent<Animator>().SetTrigger("JellyAnimation");
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", AchievementPanel.transform.GetChild(0).gameObject);
    }

    public void SetActiveAchievementFlare()
    {
        for (int i = 0; i < RewardsButtons.Length; i++)
        {
            if (RewardsButtons[i].activeSelf)
            {
                achievementFlare.SetActive(true);
            }
        }
    }
}
