using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// On the GameController object: ranks the racers that RaceManager made by the distance each has
/// covered, furthest first, until the race stops the ranking.
/// </summary>
public class PositionInRace : MonoBehaviour
{
	private bool isStarted;
	private bool isStopped;
	private GameObject[] racers = new GameObject[0];

	public void CustomStart()
	{
		isStarted = true;
		isStopped = false;
		UpdatePositions();
	}

	void Update()
	{
		if (isStarted && !isStopped)
		{
			UpdatePositions();
		}
	}

	void UpdatePositions()
	{
		List<RacerDetails> details = new List<RacerDetails>();
		foreach (string tag in new string[] { CWConstants.PlayerTag, CWConstants.AITag })
		{
			foreach (GameObject racer in GameObject.FindGameObjectsWithTag(tag))
			{
				RacerDetails racerDetails = racer.GetComponentInChildren<RacerDetails>();
				if (racerDetails && !details.Contains(racerDetails))
				{
					details.Add(racerDetails);
				}
			}
		}
		// The first to finish ranks first, though its distance may not count its last lap yet.
		racers = details.OrderByDescending(d => d.GetComponent<AICar_Engine>() ? d.GetComponent<AICar_Engine>().currentLap >= Options._instance.noOfLap : d.GetComponent<PlayerCar_Engine>().isRaceFinished)
			.ThenByDescending(d => d.GetDefeatedDistance()).Select(d => d.gameObject).ToArray();
	}

	/// <summary>
	/// The racers' objects in race order.
	/// </summary>
	public GameObject[] GetRacerPoints()
	{
		if (!isStopped)
		{
			UpdatePositions();
		}
		return racers;
	}

	/// <summary>
	/// Freezes the order.
	/// </summary>
	public void StopPositionCalculation()
	{
		if (!isStopped)
		{
			UpdatePositions();
		}
		isStopped = true;
	}
}
