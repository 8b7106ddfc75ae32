/*
 * Sets up type 5 UI through Context; other hooks only log.
 */
using UnityEngine;

public class Type5TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType5();
    	}
}
