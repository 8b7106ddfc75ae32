/*
 * Sets up type 15 UI through Context; other hooks only log.
 */
using UnityEngine;

public class Type15TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType15();
    	}
}
