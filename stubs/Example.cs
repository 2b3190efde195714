// Stand-in for the ad SDK's example controller: loading fills a slot, showing logs and empties it.
// It grants nothing; no ad service is reached.
using UnityEngine;

public class Example : MonoBehaviour
{
    public object fullScreenVideoAd;
    public object rewardAd;

    public void LoadFullScreenVideoAd()
    {
        fullScreenVideoAd = "full-screen video ad";
        Debug.Log("Ad loaded: " + fullScreenVideoAd);
    }

    public void ShowFullScreenVideoAd()
    {
        Debug.Log("Ad shown: " + fullScreenVideoAd);
        fullScreenVideoAd = null;
    }

    public void LoadRewardAd()
    {
        rewardAd = "reward video ad";
        Debug.Log("Ad loaded: " + rewardAd);
    }

    public void ShowRewardAd()
    {
        Debug.Log("Ad shown: " + rewardAd);
        rewardAd = null;
    }
}
