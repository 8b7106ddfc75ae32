/*
 * Sets up type 14 UI through Context; other hooks only log.
 */
using UnityEngine;

public class Type14TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType14();
    	}
}
