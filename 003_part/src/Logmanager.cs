using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the game's log lines and writes each to the debug log.
/// </summary>
public static class Logmanager
{
	public static List<string> log = new List<string>();

	public static void AddToLog(string message)
	{
		log.Add(message);
		Debug.Log(message);
	}
}
