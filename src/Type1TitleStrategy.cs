/*
 * Sends the type 1 setup, progress, tips, combo rewards, failure check, timer, target image and
 * condition check to Context. EnableLikeImage and RefillCustomerPatience keep the base logging.
 */
using UnityEngine;

public class Type1TitleStrategy : StrategyPattern {
   public override void SetUI() {
        Singleton<Context>.Instance.SetUpUIType1();
   }
   public override void ProgressUpdate(GameObject obj, CustomerController currentCustomer){
       Debug.Log("Progress Updated HERE :::");
       Singleton<Context>.Instance.ProgressUpdateType1(obj,currentCustomer);
   }
   public override void AddTip(int tip){
    Singleton<Context>.Instance.AddTipType1(tip);
   }

   /// <summary>
   /// Overridden empty, so this call does nothing, not even the base log line.
   /// </summary>
   public override void ConstraintsLevelFail(){
   }
   public override void AddComboReward(int comboReward){
       // Calls Context's shared AddComboReward rather than a type 1 variant.
       Singleton<Context>.Instance.AddComboReward(comboReward);
   }

   public override void CheckForLevelFail(string target,bool isGameFinishedOrCustomerLost){
       // For this type, failure is judged by Context.DontLoose with the target and the finish
       // flag.
       Singleton<Context>.Instance.DontLoose(target,isGameFinishedOrCustomerLost);
   }
   public override void CheckForTimer(){
       Singleton<Context>.Instance.CheckForTimer();
   }
   public override void SetTargetImg(UnityEngine.UI.Image sr,bool isCalledFromStart){
        Debug.Log("Helloo413");
       Singleton<Context>.Instance.SetTargetImgType1(sr,isCalledFromStart);
   }
    public override void CheckCondition(GameObject obj){
       Singleton<Context>.Instance.CheckconditionType1(obj);
   }
}
