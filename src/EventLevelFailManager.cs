/*
 * Undoes a failed event run for one chunk of levels: on the "failed" marker it locks the chunk's
 * buttons, unlocks the first, moves the current event level back to that first level's LevelID and
 * saves.
 */
using UnityEngine;
using UnityEngine.UI;
public class EventLevelFailManager : MonoBehaviour {

    public  GameObject[] levelsChunkGO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CheckForLevelFail(){
        if (EventSelectionManager.isLevelFailed == "failed")
        { 
			// Resetting the marker first makes the rollback happen once per failure.
			EventSelectionManager.isLevelFailed = "empty"; 
			for(int i=0;i<levelsChunkGO.Length;i++){
                levelsChunkGO[i].transform.GetChild(0).GetComponent<Button>().interactable = false;
				CurrencyController.Instance.CurrentLevelChristmas = levelsChunkGO[0].transform.GetChild(0).GetComponent<ValentineLevel>().LevelID;
			}
            levelsChunkGO[0].transform.GetChild(0).GetComponent<Button>().interactable = true;
            // Persists the rewound level so a reload keeps it.
            CurrencyController.Instance.SaveCurrency();//Save 
		}
	}
}
