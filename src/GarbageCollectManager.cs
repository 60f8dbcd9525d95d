/*
 * Forces a garbage collection on every frameFreq-th frame, for example every 30th.
 */
using UnityEngine;

public class GarbageCollectManager : MonoBehaviour {
	
	public int frameFreq = 30;

	void Start () 
	{
	}
	
	void Update () 
	{
		
		if(Time.frameCount % frameFreq == 0)
		{
			System.GC.Collect();
		}
	}
}
