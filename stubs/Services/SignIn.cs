// Plain stand-ins for the sign-in services (Twitter, Facebook, play services) and the rate-us
// popup. No service is reached: each request is logged and answered signed out.
using UnityEngine;

public class TwitterManager : MonoBehaviour
{
	public void FollowOnTwitter() => Debug.Log("Twitter: follow requested; signed out");
}

public class FBManager : MonoBehaviour
{
	public void FBLogin() => Debug.Log("Facebook: login requested; signed out");
}

/// <summary>Answers on the asking object with its disconnect event.</summary>
public class PlayServices : MonoBehaviour
{
	public void ConnectToPlaySertivce()
	{
		Debug.Log("Play services: connect requested; signed out");
		gameObject.SendMessage("PlayerDisconected");
	}
}

public class RateUs : MonoBehaviour
{
	public void CreateRateUsPopup() => Debug.Log("Rate us: popup requested");
}
