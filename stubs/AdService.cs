// Stands in for the rewarded-video ad service: there is never an ad to show.
using System;
using UnityEngine;

public static class AdService
{
    public static bool ShowRewardedAd(Action onRewarded)
    {
        Debug.Log("AdService: no rewarded ad to show");
        return false;
    }
}
