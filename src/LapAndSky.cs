/*
 * Holds lap and sky values; the last instance enabled becomes _instance.
 */
using UnityEngine;

public class LapAndSky : MonoBehaviour {
	
	
	public static LapAndSky _instance;
	public int lap;
	public string sky;
	
	void OnEnable()
	{
		_instance = this;
	}

}
