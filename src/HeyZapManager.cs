using UnityEngine;

/// <summary>
/// Starts Heyzap on scene start and wraps its interstitial and rewarded video calls.
/// </summary>
public class HeyZapManager : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
	}

	public void ShowHeyzapIntertitialAd()
	{
		HZInterstitialAd.show ("default");	
	}
	
	public void HideHeyzapIntertitialAd()
	{
		HZInterstitialAd.hide ();	
	}
	
	public void showHeyzapVideoAd()
	{		
		// A rewarded video shows only if one is already available when checked; the fetch started
		// here may only help a later call.
		HZIncentivizedAd.fetch();
        if (HZIncentivizedAd.isAvailable()) {
            HZIncentivizedAd.show ();
        }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
