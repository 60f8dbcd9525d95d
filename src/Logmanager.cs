using UnityEngine;

/// <summary>
/// Writes the game's log lines to the debug log.
/// </summary>
public static class Logmanager
{
	public static void AddToLog(string message)
	{
		Debug.Log(message);
	}
}
