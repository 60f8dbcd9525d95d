using UnityEngine;

/// <summary>
/// A child of each car: follows the car along the LapLine's AITargets. The current waypoint is the
/// index of the one the car heads for; it goes on once the car passes it, from the last back to 0.
/// The car is on the wrong way while it moves back toward the waypoint it passed, and heads for that
/// one again once it is back behind it.
/// </summary>
public class WayPointsManager : MonoBehaviour
{
	public bool isWrongway;

	private Transform[] targets;
	private int currentWayPoint;
	private Vector3 lastPosition;

	void Start()
	{
		targets = GameObject.FindWithTag(CWConstants.PlayerLapLine).GetComponent<AITargets>().GetTargets();
		currentWayPoint = 0;
		lastPosition = transform.position;
	}

	void Update()
	{
		if (targets == null || targets.Length < 2)
			return;

		Vector3 position = transform.position;
		Vector3 moved = position - lastPosition;
		lastPosition = position;

		// A waypoint is passed once the car is beyond the line through it, across the way from the
		// waypoint before it.
		for (int i = 0; i < targets.Length && Passed(position, currentWayPoint); i++)
		{
			currentWayPoint = (currentWayPoint + 1) % targets.Length;
		}

		if (moved.sqrMagnitude > 0.0001f)
		{
			isWrongway = Vector3.Dot(moved, Direction(currentWayPoint)) < 0;
		}

		// Going the wrong way back behind the waypoint it passed, the car heads for that one again.
		for (int i = 0; i < targets.Length && isWrongway && Behind(position, Previous(currentWayPoint)); i++)
		{
			currentWayPoint = Previous(currentWayPoint);
		}
	}

	int Previous(int wayPoint)
	{
		return (wayPoint + targets.Length - 1) % targets.Length;
	}

	bool Behind(Vector3 position, int wayPoint)
	{
		Vector3 direction = Direction(wayPoint);
		Vector3 toCar = position - targets[wayPoint].position;
		return Vector3.Dot(toCar, direction) < 0 && toCar.magnitude < direction.magnitude;
	}

	Vector3 Direction(int wayPoint)
	{
		return targets[wayPoint].position - targets[Previous(wayPoint)].position;
	}

	bool Passed(Vector3 position, int wayPoint)
	{
		Vector3 direction = Direction(wayPoint);
		Vector3 toCar = position - targets[wayPoint].position;
		return Vector3.Dot(toCar, direction) >= 0 && toCar.magnitude < direction.magnitude;
	}

	/// <summary>
	/// The player's car counts its lap when it heads for the last waypoint on the right way, so then
	/// the last one is handed out once, as for an AI car.
	/// </summary>
	public int GetCurrentWayPoint()
	{
		return isWrongway ? currentWayPoint : GetAICurrentWayPoint();
	}

	/// <summary>
	/// An AI car counts its lap when it heads for the last waypoint, so the last one is handed out
	/// once and the car heads on for the first.
	/// </summary>
	public int GetAICurrentWayPoint()
	{
		int wayPoint = currentWayPoint;
		if (targets != null && wayPoint == targets.Length - 1)
		{
			currentWayPoint = 0;
		}
		return wayPoint;
	}
}
