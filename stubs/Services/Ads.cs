// Plain stand-ins for the ad services: the interstitial manager on the "AdmobManager" object and
// the reward-video object. No ad network is reached: each request is logged, and no video is ever
// available.
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	public void ShowInterstitial() => Debug.Log("Ads: interstitial requested");
	public void ShowUnityAdOrInterestitial() => Debug.Log("Ads: video or interstitial requested");
}

public class UnityAdManager : MonoBehaviour
{
	public void IsUnityAdVideoAvailable()
	{
		Debug.Log("Ads: reward video availability asked; none available");
		Constants.IsUnityRewardVideoAvailable = false;
	}

	public void ShowUnityRewardVideo() => Debug.Log("Ads: reward video requested");
}
