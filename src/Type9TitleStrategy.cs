/*
 * Sets up type 9 UI through Context without logging; other hooks only log.
 */
using UnityEngine;

public class Type9TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Singleton<Context>.Instance.SetUpUIType9();
    	}
}
