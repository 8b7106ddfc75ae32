/*
 * Fills in the level-failed screen when its object first becomes active. It resets time scale and
 * boosts, records the failed status for the selection screen that matches the level type, and
 * shows progress toward the goal as text, condition icon, target icon and a horizontal bar. Bonus
 * levels have no goal, so the bar is hidden and only the amount earned is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailedOnEnable : MonoBehaviour
{
    public Text goalsText;
    public Text goalHeading;
    public GameObject conditionIcon;
    public GameObject PopUpChef;
    public GameObject barFillGO;
    public Image targetIcon;
    public Animator chefAnim;
    public Animator energyFuse;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        BoostController.ResetSelectionBoosts();
        GamePlayBoostController.ResetInGameBoost();

        if (!BonusLevelController.Instance.isBonusLevel)
        {
            // Only regular levels play the sad chef trigger and energy fuse; Christmas levels
            // record the failure in EventSelectionManager instead.
            if (MyConstants.CATEGORY != MyConstants.CATEGORY_CHRISTMAS)
            {
                chefAnim.SetTrigger("sad");
                energyFuse.enabled = true;
                SelectionManager.isLevelFailed = "failed";
            }
            else if (MyConstants.CATEGORY == MyConstants.CATEGORY_CHRISTMAS) // IF ITS EVENT THEN UPDATE EVENTSELECTIONMANAGER FOR LEVEL FAILED STATUS
            {
                EventSelectionManager.isLevelFailed = "failed";
            }

            goalsText.text = Singleton<TopBarController>.Instance.currentCount + "/" + MyConstants.GOAL;
            Singleton<TopBarController>.Instance.ConditonsCheck(conditionIcon);
            Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon, false);
            // The float casts avoid integer division: 3 of 10 gives 0.3 and the bar is scaled to
            // 30 percent width, while 12 of 10 gives 1.2, which the check below clamps to full
            // width.
            float factor = (float)Singleton<TopBarController>.Instance.currentCount / (float)MyConstants.GOAL;
            Debug.Log("factor :" + factor);
            barFillGO.transform.localScale = new Vector3(factor, 1f, 1f);
            if (barFillGO.transform.localScale.x > 1)
            {
                barFillGO.transform.localScale = Vector3.one;
            }
        }
        else
        {
            SelectionManager.isLevelFailed = "failed";
            goalsText.text = Singleton<TopBarController>.Instance.currentCount.ToString();
            Singleton<TopBarController>.Instance.ConditonsCheck(conditionIcon);
            Singleton<TopBarController>.Instance.SetTargetIcon(targetIcon, false);
            barFillGO.GetComponent<Image>().enabled = false;
            barFillGO.transform.parent.gameObject.GetComponent<Image>().enabled = false;
            goalsText.fontSize = 38;
            targetIcon.transform.localPosition = new Vector3(-83, 0, 0);
            goalHeading.text = "Earned :";
        }
    }
}
