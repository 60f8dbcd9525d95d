/*
 * Keeps a racer's name, score and per-lap times, and forwards speed, distance, waypoint and track
 * queries to the car engine component on the same object. Start makes one zeroed lap slot per
 * configured lap, then picks the AI or player engine. In multiplayer, Photon ownership then
 * overrides the AI flag. UpdateLapTime overwrites a slot and reformats its text, which GetLapTime
 * returns as the live list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RacerDetails : MonoBehaviour {

	public string RacerName;

	AICar_Engine aiCarEngine;
	PlayerCar_Engine playerCarEngine;

 	bool isAI = false;
	int racerScore = 0;

	public GameObject blinkText;
	bool isCollided = false;

	List<float> lapTiming = null;
	List<string> lapTimingInString = null;
	// Use this for initialization
	void Start () {
		lapTiming = new List<float>();
		lapTimingInString = new List<string>();
		// Any exception while reading the lap count is swallowed, leaving fewer or no lap slots.
		try{
			for(int plap = 0; plap < Options._instance.noOfLap; plap ++ ){
			AddLapTime(0);
		}
		}catch{}
		racerScore = 0;
		if(gameObject.GetComponent("AICar_Engine"))
		{
			isAI = true;
			aiCarEngine = gameObject.GetComponent("AICar_Engine") as AICar_Engine;
		}
		else
		{
			isAI = false;
			playerCarEngine = gameObject.GetComponent("PlayerCar_Engine") as PlayerCar_Engine;
		}
		// Only the locally owned networked car counts as the player; remote cars are flagged AI
		// even without an AI engine.
		if(CWConstants.gameMode == "MULTIPLAYER")
		{
			if(gameObject.GetComponent<PhotonView>())
			{
				if(gameObject.GetComponent<PhotonView>().isMine)
				{
					isAI = false;
					SetRacerName(PhotonNetwork.playerName);
				}
				else
				{
					isAI = true;
				}
			}
		}
		
		if(CWConstants.gameMode == "TURNBASED")
		{
			if(gameObject.GetComponent<PhotonView>())
			{
				print("Turn based");
			}
		}
		
	}

	public void AddLapTime(float _time)
	{
		lapTiming.Add(_time);
		lapTimingInString.Add("00:00");
	}

	public void UpdateLapTime(float _time, int _currentLap)
	{
		// Laps at or past the configured count are ignored; an index outside the lists is
		// swallowed by the catch.
		if(_currentLap<Options._instance.noOfLap){
			try{
				lapTiming[_currentLap] = _time;
				TimeFormat(_currentLap);
			}
			catch{
			}
		}
	}


	/// <summary>
	/// Example: 125.7 seconds gives floor(2.095) = "02" and floor(5.7) = "05", so "02 : 05"; unset
	/// slots keep "00:00".
	/// </summary>
	void TimeFormat(int _index)
	{
		string minutes=string.Empty;
		string seconds=string.Empty;
		float time=lapTiming[_index];
		minutes=Mathf.Floor(time/60).ToString("00");
		seconds=Mathf.Floor(time%60).ToString("00");
		lapTimingInString[_index] = minutes+" : " + seconds;
	}

	public List<string> GetLapTime()
	{
		return lapTimingInString;
	}

	public bool isPlayer()
	{
		return !isAI;
	}

	public void SetRacerName(string _name)
	{
		RacerName = _name;
	}
	
	public string GetRacerName()
	{
		return RacerName;
	}

	public float GetDefeatedDistance()
	{
		// An AI racer with no AI engine falls through to the player engine; 0 when neither exists.
		if(isAI && aiCarEngine)
			return aiCarEngine.GetDefeatedDistance();
		else if(playerCarEngine)
			return playerCarEngine.GetDefeatedDistance();
		
		return 0;
	}

	public float GetDistanceToTarget()
	{
		if(!isAI && playerCarEngine)
			return playerCarEngine.GetDistanceToTarget();
		return 0;
	}

	public void AddScore(int _val)
	{
		racerScore += _val;
	}

	public int getScore()
	{
		return racerScore;
	}

	public float GetSpeed()
	{
		try{
			// A missing engine throws here, and the catch turns that into 0.
			return (isAI)?aiCarEngine.GetCurrentSpeed():playerCarEngine.GetCurrentSpeed();
		}
		catch{}
		return 0f;
	}

	public string GetTrackColliderName()
	{
		return isAI && aiCarEngine? aiCarEngine.GetTrackName():playerCarEngine.GetTrackName();
	}

	public int GetWaypointsCount()
	{
		if(isAI)
		{
			if(aiCarEngine )
				return aiCarEngine.GetWaypointCount();
		}
		else
		{
			if(playerCarEngine)
				return playerCarEngine.GetWaypointCount();
		}
		return 0;
	}

	/// <summary>
	/// Reads the player engine whatever isAI says.
	/// </summary>
	public bool isRaceFinished(){
		return playerCarEngine.isRaceFinished;
	}
}
