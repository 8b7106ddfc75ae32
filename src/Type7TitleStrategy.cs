/*
 * Sets up type 7 UI through Context without logging; other hooks only log.
 */
using UnityEngine;

public class Type7TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Singleton<Context>.Instance.SetUpUIType7();
    	}
}
