using UnityEngine;

/// <summary>
/// The SocialManager object's hub for ads and social services, kept across loads. The static
/// switches say which services this build uses; the methods hand each call to the component on
/// this object that talks to that service.
/// </summary>
public class socialManager : MonoBehaviour
{
	/// <summary>On: this build is for Google Play (PublishManager.currentStore).</summary>
	public static bool googlePlus = true;
	public static bool inAppPurchase;
	public static bool omPlay;
	public static bool unityAdsapplifier;
	public static bool Applifier;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (googlePlus)
		{
			PlayGameServicesManager.CustomStart();
		}
	}

	public void ShowHeyzapInterstitialAd()
	{
		GetComponent<HeyZapManager>().ShowHeyzapIntertitialAd();
	}

	public void HideHeyzapInterstitialAd()
	{
		GetComponent<HeyZapManager>().HideHeyzapIntertitialAd();
	}

	public void ShowHeyzapvideoAD()
	{
		GetComponent<HeyZapManager>().showHeyzapVideoAd();
	}

	public void ShowW3iBanner()
	{
		BannerAd.Show();
	}

	public void RemoveW3iBanner()
	{
		BannerAd.Remove();
	}

	public void Facebookwallpost(string message)
	{
		GetComponent<FacebookUIManager>().Facebookwallpost(message);
	}

	public void FacebookwallpostMultiplayer(string message)
	{
		BroadcastMessage("postScoreToFacebookMultiplayer", message, SendMessageOptions.DontRequireReceiver);
	}
}
