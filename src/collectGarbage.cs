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
		CancelInvoke("collectNow");
		// Runs collect every tick seconds, the first time after tick seconds; a tick of 0 becomes
		// 10. Invoke calls an instance method by name, so it goes through collectNow.
		InvokeRepeating("collectNow",tick,tick);
	}
	
	void collectNow ()
	{
		collect();
	}
	
	public static void collect () 
	{
		GC.Collect();
		 Resources.UnloadUnusedAssets();
	}
}
