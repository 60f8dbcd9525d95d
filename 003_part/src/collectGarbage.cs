using UnityEngine;
using System;

public class collectGarbage : MonoBehaviour {
	
	public int tick;
	// Use this for initialization

	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
		if(tick == 0)
		{
			tick = 10;
		}
		CancelInvoke("collect");
		// Runs collect every tick seconds, the first time after tick seconds; a tick of 0 becomes
		// 10.
		InvokeRepeating("collect",tick,tick);
	}
	
	public static void collect () 
	{
		GC.Collect();
		 Resources.UnloadUnusedAssets();
	}
}
