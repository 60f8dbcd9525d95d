/*
 * Hooks three UnityAds callbacks and reacts when a video ad finishes: it re-enables the main menu
 * if a player exists, then either sets the time-trial unlock flag at the menu's idx or shows the
 * championship item selection. Awake sets the static _instance. campignsAvailable turns true once
 * campaigns arrive and is read through GetisCampaignAvailable.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

public class UnityAdsHelper : MonoBehaviour 
{
	public int idx;
	public static UnityAdsHelper _instance;
	
	private bool campignsAvailable;

	void Awake()
	{
		_instance = this;

		// The delegates are set in Awake so they are in place before any Start runs.
		UnityAds.setCampaignsAvailableDelegate(MakeCampignAdsAvailable);
		UnityAds.setVideoStartedDelegate (UnityAdsVideoStarted);
		UnityAds.setVideoCompletedDelegate (UnityAdsVideoCompleted);
	}
	// Use this for initialization
	void Start () {

	}
	public bool GetisCampaignAvailable()
	{
		return campignsAvailable;
	}
	public void ShowVideo()
	{
		UnityAds.show("YOUR_UNITY_ADS_ZONE_ID");
	}
	void MakeCampignAdsAvailable()
	{
		campignsAvailable = true;
		Logmanager.AddToLog("Campigns ads are available now");
	}
	void UnityAdsVideoStarted()
	{
		Logmanager.AddToLog("Video Ads Started");
	}
	void UnityAdsVideoCompleted(string key,bool isSkipped)
	{
		Logmanager.AddToLog("Key is:"+key + " skipped status is:"+isSkipped);

		// The skipped flag is only logged; the menu and reward steps below run either way.
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			MainMneu_GUI2._instance.enabled =true;
		}
		
		// The mode string is read from PlayerPrefs under CWConstants.gameMode; any mode other than
		// TIMETRIAL goes to the championship menu.
		if(PlayerPrefs.GetString(CWConstants.gameMode) == "TIMETRIAL")
		{	
			Logmanager.AddToLog("if");
			MainMneu_GUI2._instance.timeTrialLevelUnlocking[MainMneu_GUI2._instance.idx] =true;
		}
		else
		{
			Logmanager.AddToLog ("else");
			AfterRaceChampionshipGUI._instance.ShowMenuItemSelection();
		}
	}
}
