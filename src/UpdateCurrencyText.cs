/*
 * Grants an event reward after reloading currency. EventCheckPoint 1 adds one spoon, 2 one
 * InstaCook boost and 3 one PriceDoubler boost, each refreshing its EventSelectionManager text.
 * The parent object is then hidden, whatever the value.
 */
using UnityEngine;

public class UpdateCurrencyText : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void UpdateCurrency()
	{
		CurrencyController.Instance.LoadCurrency();
		if (CurrencyController.Instance.EventCheckPoint == 1)
		{
			CurrencyController.Instance.AddSpoons(1, true);
			Singleton<EventSelectionManager>.Instance.UpdateSpoonsText();
		}
		else if (CurrencyController.Instance.EventCheckPoint == 2)
		{
			CurrencyController.Instance.AddInstaCookBoost(1, true);
			Singleton<EventSelectionManager>.Instance.UpdateBoostText();
		}
		else if (CurrencyController.Instance.EventCheckPoint == 3)
		{
			CurrencyController.Instance.AddPriceDoublerBoost(1, true);
			Singleton<EventSelectionManager>.Instance.UpdateBoostText();
		}
		base.transform.parent.gameObject.SetActive(false);
	}
}
