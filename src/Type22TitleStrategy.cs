/*
 * Sets up type 22 UI through Context; other hooks only log.
 */
using UnityEngine;

public class Type22TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType22();
    	}
}
