/*
 * Sets the hooks that each title type supplies: every subclass must give SetUI, and may override
 * the rest. By default those hooks only write a debug log line, so a hook a subclass leaves alone
 * just logs.
 */
using UnityEngine;
using UnityEngine.UI;


abstract public class StrategyPattern {
   /// <summary>
   /// Abstract, so each subclass must supply its own UI setup.
   /// </summary>
   abstract public void SetUI();

   public virtual void ProgressUpdate(GameObject obj, CustomerController currentCustomer){
       Debug.Log("Hello");
   }

   public virtual void EnableLikeImage(GameObject obj){
       Debug.Log("Hello2");
   }
   public virtual void ConstraintsLevelFail(){
       Debug.Log("Hello3");
   }

   public virtual void CheckForLevelFail(string target,bool isGameFinishedOrCustomerLost){
       Debug.Log("Hello33");
   }

   public virtual void AddTip(int tip){
       Debug.Log("Hello4");
   }
    public virtual void RefillCustomerPatience(float patience, CustomerController currentCustomer){
        Debug.Log("Hello5");
    }
    public virtual void AddComboReward(int comboReward){
        Debug.Log("Hello6");
    }
    public virtual void CheckForTimer(){
        Debug.Log("Hello 7");
    }
    public virtual void SetTargetImg(Image sr,bool isCalledFromStart){
        Debug.Log("123");
    }
    public virtual void CheckCondition(GameObject obj){
        Debug.Log("456");
    }
}
