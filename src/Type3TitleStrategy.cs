/*
 * Sends type 3 setup, progress, like image, patience refill, failure check, target image and
 * condition check to Context. Tips, combo rewards, the timer and ConstraintsLevelFail keep the
 * base log.
 */
using UnityEngine;

public class Type3TitleStrategy : StrategyPattern {
	public override void SetUI() {
        Debug.Log("Set Pop UI");
        Singleton<Context>.Instance.SetUpUIType3();
        Debug.Log("HERE TYPE IS 3");
    }
    public override void ProgressUpdate(GameObject obj, CustomerController currentCustomer){
         // Only the customer is passed on; obj is dropped.
         Singleton<Context>.Instance.ProgressUpdateType3(currentCustomer);
    }
    public override void EnableLikeImage(GameObject obj){
        Singleton<Context>.Instance.EnableLikeImageType3(obj);
    }

    public override void RefillCustomerPatience(float patience, CustomerController currentCustomer){
        Singleton<Context>.Instance.RefillPatienceBarType3(patience,currentCustomer);
    }
    public override void CheckForLevelFail(string target,bool isGameFinishedOrCustomerLost){
        // For this type, failure is decided by Context.Trash.
        Singleton<Context>.Instance.Trash(target,isGameFinishedOrCustomerLost);
    }


    public override void SetTargetImg(UnityEngine.UI.Image sr,bool isCalledFromStart){
        Debug.Log("Helloo415");
        Singleton<Context>.Instance.SetTargetImgType3(sr,isCalledFromStart);
    }
    public override void CheckCondition(GameObject obj){
       Singleton<Context>.Instance.CheckConditionType3(obj);
    }
}
