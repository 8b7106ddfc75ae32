/*
 * Sets up type 8 UI through Context without logging; other hooks only log.
 */
using UnityEngine;

public class Type8TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Singleton<Context>.Instance.SetUpUIType8();
    	}
}
