/*
 * Tracks rewarded video ads shown through ApplifierImpactMobile and records the reward key each
 * finished video reports. Start runs CustomUpdate at once and then every 30 seconds after a
 * 15-second delay. Each run registers the callbacks and resets four eight-slot key lists.
 * ShowVideo stores the slot index and reward type that the completion callback later uses to pick
 * a list and slot. Completion, close and fetch failure each destroy the host GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplifierImpactTest : MonoBehaviour
{
	private bool _campaignsAvailable;
	private bool isVideoCompleted;
	private bool isVideoFetchFailed;
	private int x;
	private string applifierLog = string.Empty;
	private bool isSkipped;
	private int rewardKeyIndex;
	private string rewardKey = "empty";
	private List< string > chariotRewardKeyList = new List< string >();
	private List< string > charioteerRewardKeyList = new List< string >();
	private List< string > horseRewardKeyList = new List< string >();
	private List< string > levelRewardKeyList = new List< string >();
	private string rewardType = string.Empty;
	
	private void Start()
	{
		CustomUpdate();
		InvokeRepeating("CustomUpdate", 15f,30f);	
	}
	
	private void CustomUpdate()
	{
		ApplifierImpactMobile.setCampaignsAvailableDelegate(ApplifierImpactCampaignsAvailable);
		ApplifierImpactMobile.setCloseDelegate(ApplifierImpactClose);
		ApplifierImpactMobile.setOpenDelegate(ApplifierImpactOpen);
		ApplifierImpactMobile.setCampaignsFetchFailedDelegate(ApplifierImpactCampaignsFetchFailed);
		ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
		ApplifierImpactMobile.setVideoStartedDelegate(ApplifierImpactVideoStarted);

		// Because this runs on every repeat, any keys recorded before the next tick are reset to
		// "0".
		InitializeList();
	}
	
	private void InitializeList()
	{
		if(chariotRewardKeyList.Count>0)
		{
			chariotRewardKeyList.Clear();
		}
		if(horseRewardKeyList.Count>0)
		{
			horseRewardKeyList.Clear();
		}
		if(charioteerRewardKeyList.Count>0)
		{
			charioteerRewardKeyList.Clear();
		}
		if(levelRewardKeyList.Count>0)
		{
			levelRewardKeyList.Clear();
		}
		// Each list gets eight slots, so only indices 0 to 7 are valid; a larger index passed to
		// ShowVideo throws when the callback writes or reads it.
		for(int i=0;i<8;i++)
		{
			chariotRewardKeyList.Add("0");
			horseRewardKeyList.Add("0");
			charioteerRewardKeyList.Add("0");
			levelRewardKeyList.Add("0");
		}
	}
	

	
	public void ApplifierImpactCampaignsAvailable()
	{
		_campaignsAvailable=true;
		isVideoFetchFailed=false;
	}
	
	public void ApplifierImpactCampaignsFetchFailed()
	{
		isVideoFetchFailed=true;
		DisableApplifier();
	}
	
	public void ApplifierImpactOpen()
	{
		
	}
	
	public void ApplifierImpactClose()
	{
		DisableApplifier();	
	}	
	
	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped)
	{
		applifierLog = "IMPACT: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped;
		
		// Writes the reported key into the slot chosen by the rewardKeyIndex and rewardType set in
		// the last ShowVideo call.
		UpdateRewardList(rewardItemKey);
		ApplifierVideoCompleted(rewardKeyIndex, rewardType);
		
		DisableApplifier();
	}
	
	public void ApplifierImpactVideoStarted()
	{
		
	}
	
	private void UpdateRewardList (string rewardItemKey)
	{
		if (rewardType == "Chariot")
		{
			chariotRewardKeyList[rewardKeyIndex] = rewardItemKey;	
		}
		else if (rewardType == "Charioteer")
		{
			charioteerRewardKeyList[rewardKeyIndex] = rewardItemKey;	
		}
		
		// A type matching none of the four names writes nothing.
		if (rewardType == "Horse")
		{
			horseRewardKeyList[rewardKeyIndex] = rewardItemKey;	
		}
		else if (rewardType == "Level")
		{
			levelRewardKeyList[rewardKeyIndex] = rewardItemKey;	
		}
	}
	

	
	private int GetContentLength(int _idx)
	{
		if (rewardType == "Chariot")
		{
			return chariotRewardKeyList[_idx].Length;
		}
		else if (rewardType == "Charioteer")
		{
			return charioteerRewardKeyList[_idx].Length;
		}
		else if (rewardType == "Horse")
		{
			return horseRewardKeyList[_idx].Length;
		}
		else if (rewardType == "Level")
		{
			return levelRewardKeyList[_idx].Length;
		}
		return 0;	
	}
	
	public bool ApplifierVideoCompleted(int _idx, string _type)
	{
		rewardType = _type;
		// The placeholder "0" has length 1, so a slot counts only once a key of two or more
		// characters was written: "0" gives false, "ab" gives true.
		if(GetContentLength(_idx)>1)
		{
			return true;
		}
		
		return false;
	}
	
	public bool GetisCampaignAvailable()
	{
		// A fetch failure overrides an earlier available signal until the next available callback
		// clears the flag.
		if(!isVideoFetchFailed)
		{
			return _campaignsAvailable;
		}
		else
		{
			return false;
		}
	}
	
	public void ShowVideo(int _idx, string _Type)
	{
		// rewardType changes even when no campaign is available, but rewardKeyIndex then keeps its
		// previous value.
		rewardType = _Type;
		if(_campaignsAvailable)
		{
			rewardKeyIndex = _idx;
			ApplifierImpactMobile.showImpact();
		}
	}
	
	 private void DisableApplifier()
	{
		// Destroys the whole host object at once, so this component and its recorded keys go with
		// it.
		DestroyImmediate(gameObject);
	}
}
