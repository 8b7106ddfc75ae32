/*
 * Decides what the event level map shows on Start, from the stored event progress that
 * CurrencyController reloads. While the event level is within maxEventLevels, it lets the fail
 * manager for the current checkpoint undo a failed run, and it reveals that checkpoint's gift box
 * if its completed flag is stored. Past the limit, it locks the map and shows the event-complete
 * popup. GiftBoxClicked then clears the completed flag, raises the checkpoint flag and shows the
 * reward. checkpointLevel is shared between the two, so CallEventLevelFail must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventCheckpointController : MonoBehaviour {

    /// <summary>
    /// Copied from EventCheckPoint in CallEventLevelFail and read by GiftBoxClicked; it stays 0
    /// until the in-range branch runs.
    /// </summary>
    private int checkpointLevel;

    public EventLevelFailManager[] _EventLevelFailManager;
    public int maxEventLevels;
    public GameObject[] levels;

    public GameObject[] checkPointGiftBoxes;
    public GameObject fireWorkParticles;

    public GameObject eventCoompletePopUp;

    public GameObject giftBoxAnimGO;
    public Image rewardImg;
    public Sprite[] rewardSPR;
    public Text rewardCountTxt;
    /// <summary>
    /// Indexed, like rewardSPR, by checkpoint minus one, so checkpoint 1 uses element 0.
    /// </summary>
    public string[] rewardSTR;
	// Use this for initialization
	void Start () {
        CallEventLevelFail();
    
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void CallEventLevelFail(){
        // Reloading first makes CurrentLevelChristmas and EventCheckPoint reflect the stored
        // values.
        CurrencyController.Instance.LoadCurrency();//Load
        Debug.Log("VALENTINE LEVEL ::: " + CurrencyController.Instance.CurrentLevelChristmas);
        // Inclusive: with maxEventLevels 20, level 20 stays here and level 21 takes the completion
        // branch.
        if (maxEventLevels >= (CurrencyController.Instance.CurrentLevelChristmas))
        {
            checkpointLevel = CurrencyController.Instance.EventCheckPoint;

            if (CurrencyController.Instance.EventCheckPoint < 4)
            {
                // The manager array is indexed directly by checkpoint, so checkpoint 3 uses the
                // fourth manager.
                _EventLevelFailManager[checkpointLevel].CheckForLevelFail();
            }


            // The key is built by concatenation, e.g. checkpoint 2 reads
            // "CheckPointLevelCompleted2" and opens gift box index 1.
            if (MyUtils.GetBool("CheckPointLevelCompleted" + CurrencyController.Instance.EventCheckPoint))
            {
                checkPointGiftBoxes[(checkpointLevel - 1)].SetActive(true);
                checkPointGiftBoxes[(checkpointLevel - 1)].transform.parent.GetComponent<Animator>().SetTrigger("box" + CurrencyController.Instance.EventCheckPoint);

            }
        }
        else
        {
            // Every level is locked; the completion popup and EventCompleted run once.
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i].transform.GetChild(0).GetComponent<Button>().interactable = false;
                levels[i].transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                fireWorkParticles.SetActive(true);
            }
            Singleton<PopupAnimation>.Instance.PopUpMoveIn(Singleton<EventSelectionManager>.Instance.eventCompletePopUp.transform.GetChild(0).gameObject);
            Singleton<EventSelectionManager>.Instance.EventCompleted();
        }
    }

    public void GiftBoxClicked(){
        CurrencyController.Instance.LoadCurrency();
        checkPointGiftBoxes[checkpointLevel-1].SetActive(false);
        // Clearing this flag keeps the gift box hidden the next time CallEventLevelFail runs.
        MyUtils.SetBool("CheckPointLevelCompleted" + CurrencyController.Instance.EventCheckPoint, false);
        // Stored before ActiveCheckPointFlag is invoked on the next lines.
        MyUtils.SetBool("EnableCheckPointFlag" + CurrencyController.Instance.EventCheckPoint, true);
        Debug.Log("EnableCheckPointFlag >>>>> " + MyUtils.GetBool("EnableCheckPointFlag" + CurrencyController.Instance.EventCheckPoint) + "<<<< EventCheckPointNumber >>>> " + CurrencyController.Instance.EventCheckPoint);
        Singleton<EnableCheckPointFlag>.Instance.ActiveCheckPointFlag();
        rewardImg.sprite = rewardSPR[CurrencyController.Instance.EventCheckPoint - 1];
        rewardCountTxt.text = rewardSTR[CurrencyController.Instance.EventCheckPoint - 1];
        giftBoxAnimGO.SetActive(true);
    }
}
