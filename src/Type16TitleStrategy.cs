/*
 * Sets up type 16 UI through Context; other hooks only log.
 */
using UnityEngine;

public class Type16TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType16();
    	}
}
