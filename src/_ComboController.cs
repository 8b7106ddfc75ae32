/*
 * Tracks chains of serves and pays a reward for chains of 3, 4 and 5. Each serve enables the combo
 * and calls CheckForCombo, which raises ComboCount, lights a split bar and pays out at 3, 4 or 5.
 * ComboTxtEnable then shows the matching popup and ends the chain at 5. Outside the combo
 * tutorial, Update fills a circular bar while the combo is on and resets everything once the bar
 * is full or the combo is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ComboController : Singleton<_ComboController>
{
    public float maxComboDelay;
    public GameObject[] splitBars;
    public Image circleBarFG;
    public bool isComboEnabled;
    public Transform _3Combo, _4Combo, _5Combo;

    private int comboReward = 0;

    public int ComboBonus;

    public ParticleSystem burstShine;

    private int comboCount;

    public int ComboCount { get { return comboCount; } set { comboCount = value; } }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            isComboEnabled = true;
            CheckForCombo();
        }
        if (!GamePlayTutorialController.isComboTutorialActive)
        {
            // The fill is not reset per serve, so a chain must finish within maxComboDelay of the
            // serve that started it. Example with maxComboDelay 6: serves at 0, 2 and 4 s reach
            // count 3, and at about 6 s the bar is full and the count drops to 0.
            if (circleBarFG.fillAmount < 1 && isComboEnabled)
            {
                // The bar fills in maxComboDelay real seconds, whatever the target frame rate.
                circleBarFG.fillAmount += Time.deltaTime / maxComboDelay;
            }
            else
            {
                // This branch also runs every frame while the combo is off, which keeps the count
                // at 0 between chains.
                ComboCount = 0;
                ResetCombo();
            }
        }
        else
        {
            if (GamePlayTutorialController.Instance.currentTutorial == "ServeFirstOrder")
            {
                circleBarFG.fillAmount = 1;
            }
            else if (GamePlayTutorialController.Instance.currentTutorial == "ServeSecondOrder")
            {
                circleBarFG.fillAmount = 0.8f;
            }
            else if (GamePlayTutorialController.Instance.currentTutorial == "ServeThirdOrder")
            {
                circleBarFG.fillAmount = 0.40f;
            }
        }
    }

    public void CheckForCombo()
    {
        ComboCount++;
        // Lights the bar for the new count, so splitBars needs one entry per count, five for a
        // full chain.
        splitBars[ComboCount - 1].gameObject.SetActive(true);

        Debug.Log("COMBO COUNT :::" + ComboCount);

        if (ComboCount == 5)
        {
            comboReward = 0;
            burstShine.Play();
            SoundController.Instance.TakeRewardSound();
            CurrencyController.Instance.UpdateAchievements(15, 1);
            Debug.Log("Give 30 Coins For Combo::" + comboReward + "::Combo Bonus::" + ComboBonus);
            // Each tier sets comboReward to a fixed amount: 30 here, 20 and 10 below. ComboBonus
            // keeps the running sum, so a 3-4-5 chain adds 60.
            comboReward = comboReward + 30;
            Context.AddComboReward(MyConstants.TargetTypeProgressUpdateEnum, comboReward);
            ComboBonus = ComboBonus + comboReward;
            Debug.Log("Combo Bonus ::: " + ComboBonus);
        }
        else if (ComboCount == 4)
        {
            comboReward = 0;
            burstShine.Play();
            SoundController.Instance.TakeRewardSound();
            CurrencyController.Instance.UpdateAchievements(14, 1);
            Debug.Log("Give 20 Coins For Combo::" + comboReward + "::Combo Bonus::" + ComboBonus);
            comboReward = comboReward + 20;
            Context.AddComboReward(MyConstants.TargetTypeProgressUpdateEnum, comboReward);
            ComboBonus = ComboBonus + comboReward;
            Debug.Log("Combo Bonus ::: " + ComboBonus);
        }
        else if (ComboCount == 3)
        {
            comboReward = 0;
            burstShine.Play();
            SoundController.Instance.TakeRewardSound();
            CurrencyController.Instance.UpdateAchievements(13, 1);
            Debug.Log("Give 10 Coins For Combo::" + comboReward + "::Combo Bonus::" + ComboBonus);
            comboReward = comboReward + 10;
            Context.AddComboReward(MyConstants.TargetTypeProgressUpdateEnum, comboReward);
            ComboBonus = ComboBonus + comboReward;
            Debug.Log("Combo Bonus ::: " + ComboBonus);
        }
    }
    public void ComboTxtEnable(CustomerController customer, int orderIndex)
    {
        if (isComboEnabled)
        {
            Debug.Log("COMBO COUNT 123 :::" + ComboCount);

            if (ComboCount == 3)
            {
                Instantiate(_3Combo, customer.orderItem[orderIndex].transform.parent.gameObject.transform);
            }
            else if (ComboCount == 4)
            {
                Instantiate(_4Combo, customer.orderItem[orderIndex].transform.parent.gameObject.transform);
            }
            else if (ComboCount == 5)
            {
                Instantiate(_5Combo, customer.orderItem[orderIndex].transform.parent.gameObject.transform);
                // Reaching 5 ends the chain: the count is zeroed now, and the bar and split bars
                // are cleared 0.2 s later.
                ComboCount = 0;
                Invoke("ResetCombo", 0.2f);
            }
        }

    }
    public void ResetCombo()
    {
        isComboEnabled = false;
        circleBarFG.fillAmount = 0;
        comboReward = 0;
        for (int i = 0; i < splitBars.Length; i++)
        {
            splitBars[i].gameObject.SetActive(false);
        }
    }
}
