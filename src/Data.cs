using UnityEngine;

public class Data : Singleton<Data>
{
    public WorldName worldName;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.M)) {
			CurrencyController.Instance.Coins += 77;
			CurrencyController.Instance.SaveCurrency();
		}
    }

    public void AddCoins()
    {
        // Adds 77 coins and saves at once, the same as releasing M in Update.
        CurrencyController.Instance.Coins += 77;
        CurrencyController.Instance.SaveCurrency();
    }

    public enum WorldName{Default, NewYork, Paris};
}
