/*
 * A strategy whose SetUI hands setup to Context's type-26 UI method.
 */
using UnityEngine;

public class Type26TitleStrategy : StrategyPattern
{
    public override void SetUI() {
        Debug.Log("Set Pop UI");
        Context.Instance.SetUpUIType26();
    }
}
