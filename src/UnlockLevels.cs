using ConsoliLT;
using UnityEngine;
using UnityEngine.SceneManagement;
public class UnlockLevels : MonoBehaviour
{
   /// <summary>
   /// ad is passed unchanged to ConsoliAds as the interstitial index.
   /// </summary>
   public int LevelsUnlocked;

    public void Consoli1(int ad)
    {
        ConsoliAds.Instance.ShowInterstitial(ad);
    }
}
