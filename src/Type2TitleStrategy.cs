/*
 * Sends type 2 setup, progress, failure check, target image and condition check to Context; other
 * hooks keep the base log.
 */
using UnityEngine;

public class Type2TitleStrategy : StrategyPattern {
    	public override void SetUI() {
            Debug.Log("Set Pop UI");
            Singleton<Context>.Instance.SetUpUIType2();
    	}
        public override void ProgressUpdate(GameObject obj, CustomerController currentCustomer){
            // Both arguments are dropped; the type 2 progress call takes none.
            Singleton<Context>.Instance.ProgressUpdateType2();
        }

        public override void CheckForLevelFail(string target,bool isGameFinishedOrCustomerLost){
        Singleton<Context>.Instance.DontBurn(target,isGameFinishedOrCustomerLost);
    }
        public override void SetTargetImg(UnityEngine.UI.Image sr,bool isCalledFromStart){
        Debug.Log("Helloo414");
       // isCalledFromStart is dropped; only the image reaches Context.
       Singleton<Context>.Instance.SetTargetImgType2(sr);
        }
        public override void CheckCondition(GameObject obj){
       Singleton<Context>.Instance.CheckconditionType2(obj);
   }
}
