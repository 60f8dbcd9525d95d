/*
 * Tracks Unity Ads campaign state and records which reward key each finished video returned, for
 * each reward type and slot. EnableMontizationScreen stores a type string and a slot index, then
 * shows a video. The completion callback writes the returned key into that type's eight-slot list.
 * A slot counts as rewarded when its stored key is longer than one character, so the initial "0"
 * entries read as not rewarded.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class UnityAdsTest : MonoBehaviour
{
	public static UnityAdsTest _instance;

	private string unityadsLog = string.Empty;
	public bool _campaignsAvailable;
	private bool isVideoCompleted;
	private bool isVideoFetchFailed;
	private int x;
	private bool isSkipped;
	private int rewardKeyIndex;
	private string rewardKey = "empty";
	List<string> chariotRewardKeyList =new List<string>();
	List<string> charioteerRewardKeyList =new List<string>();
	List<string> horseRewardKeyList =new List<string>();
	public List<string> levelRewardKeyList =new List<string>();
	string rewardType = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		// Set in Start, not Awake, so _instance is still null during other objects' Awake.
		_instance = this;


	}
	
	void Awake()
	{
		//Delegates for campign handling
		UnityAds.setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable);
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setShowDelegate(UnityAdsShow);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		//Delegates for VideoAds
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
		UnityAds.setVideoStartedDelegate(UnityAdsVideoStarted);
		InitializeList ();
	}
	void InitializeList()
	{
		if(chariotRewardKeyList.Count>0)
		{
			chariotRewardKeyList.Clear();
		}
		if(horseRewardKeyList.Count >0)
		{
			horseRewardKeyList.Clear();
		}
		if(charioteerRewardKeyList.Count >0)
		{
			charioteerRewardKeyList.Clear();
		}
		if(levelRewardKeyList.Count >0)
		{
			levelRewardKeyList.Clear();
		}

		// Each list gets eight "0" entries, so valid slot indexes are 0 to 7.
		for (int i=0; i <8; i++) {
			chariotRewardKeyList.Add("0");
			horseRewardKeyList.Add("0");
			charioteerRewardKeyList.Add("0");
			levelRewardKeyList.Add("0");
		}
	}
	public void UnityAdsCampaignsAvailable()
	{
		
		_campaignsAvailable = true;
		// Clears an earlier fetch failure, which would otherwise make GetisCampaignAvailable
		// return false.
		isVideoFetchFailed = false;
		
	}
	public void UnityAdsCampaignsFetchFailed()
	{
		isVideoFetchFailed = true;
		Debug.Log("ADS: CAMPAIGNS FETCH FAILED!");
		Logmanager.AddToLog("ADS: CAMPAIGNS FETCH FAILED!");
	}
	public void UnityAdsShow()
	{
		
		Debug.Log("ADS: SHOW");
		Logmanager.AddToLog ("ADS: SHOW");
	}
	public void UnityAdsHide()
	{
		Debug.Log("ADS: HIDE");
		Logmanager.AddToLog ("ADS: HIDE");
	}
	
	public void UnityAdsVideoCompleted(string rewardItemKey, bool skipped)
	{
		Logmanager.AddToLog("ADS: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped);
		unityadsLog = "UNITYADS: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped;
		// The key goes into the slot chosen by the last EnableMontizationScreen call, using
		// rewardKeyIndex and rewardType as they stand now; the skipped flag is only logged.
		UpdateRewardList(rewardItemKey);
		
		Logmanager.AddToLog("Reward Key " + rewardItemKey);
		UnityAdsVideoCompleted (rewardKeyIndex, rewardType);
		Logmanager.AddToLog("rewardType " + rewardType +"rewardKeyIndex"+rewardKeyIndex );
		DisableApplifier();
		
	}
	public void UnityAdsVideoStarted()
	{
		Debug.Log ("ADS: VIDEO STARTED!");
		Logmanager.AddToLog ("ADS: VIDEO STARTED!");
	}
	
	void UpdateRewardList (string rewardItemKey)
	{
		// A rewardType other than Chariot, Charioteer, Horse or Level leaves every list unchanged.
		if(rewardType == "Chariot")
		{
			chariotRewardKeyList[rewardKeyIndex]= rewardItemKey;
		}
		else if(rewardType=="Charioteer")
		{
			charioteerRewardKeyList[rewardKeyIndex]= rewardItemKey;
		}
		if(rewardType == "Horse")
		{
			horseRewardKeyList[rewardKeyIndex]= rewardItemKey;
		}
		else if(rewardType =="Level")
		{
			levelRewardKeyList[rewardKeyIndex]= rewardItemKey;
		}
		
	}
	
	int GetContentLength(int _idx)
	{
		// Returns the stored key's length for the current rewardType, or 0 for an unknown type.
		if(rewardType == "Chariot")
		{
			return chariotRewardKeyList[_idx].Length;
		}
		else if(rewardType=="Charioteer")
		{
			return charioteerRewardKeyList[_idx].Length;
		}
		else if(rewardType == "Horse")
		{
			return horseRewardKeyList[_idx].Length;
		}
		else if(rewardType =="Level" && levelRewardKeyList.Count >0)
		{
			return levelRewardKeyList[_idx].Length;
		}
		return 0;
	}
	
	/// <summary>
	/// Checks one slot: the initial "0" has length 1 and gives false, while a stored key "abc"
	/// gives true. It also overwrites rewardType, so calling it between EnableMontizationScreen and
	/// the video's completion changes where that video's key is stored.
	/// </summary>
	public bool UnityAdsVideoCompleted(int _idx, string _type)
	{
		rewardType = _type;
		if(GetContentLength (_idx) >1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public bool GetisCampaignAvailable()
	{
		// A fetch failure overrides an earlier availability callback until campaigns arrive again.
		if(isVideoFetchFailed)
		{
			return false;
		}
		
		return _campaignsAvailable;
	}
	
	public void EnableMontizationScreen(int _idx, string _Type)
	{
		// Type and slot must be stored before the video shows, because the completion callback
		// reads them to file the reward.
		rewardType = _Type;
		Debug.Log ("ShowVideo"+_idx);
		rewardKeyIndex = _idx;
		Logmanager.AddToLog("Show video"+_idx);
		UnityAds.show ("YOUR_UNITY_ADS_ZONE_ID");
	}
	public void ShowVideo()
	{
		UnityAds.show ("YOUR_UNITY_ADS_ZONE_ID");
	}
	
	private void DisableApplifier()
	{
	}
	
}
