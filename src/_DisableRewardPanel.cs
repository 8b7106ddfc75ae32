/*
 * DisableRewardPanel deactivates the assigned rewadGotPanelGO; Start and Update are empty.
 */
using UnityEngine;

public class _DisableRewardPanel : MonoBehaviour {

	public GameObject rewadGotPanelGO;

	void Start () {
		
	}

	void Update () {
		
	}

	public void DisableRewardPanel()
	{
		rewadGotPanelGO.SetActive(false);
	}
}
