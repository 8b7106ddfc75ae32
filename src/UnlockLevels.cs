/*
 * Shows a ConsoliAds interstitial ad for the given index.
 */
using ConsoliLT;
using UnityEngine;
using UnityEngine.SceneManagement;
public class UnlockLevels : MonoBehaviour
{
   public int LevelsUnlocked;

    public void Consoli1(int ad)
    {
        ConsoliAds.Instance.ShowInterstitial(ad);
    }
}
