/*
 * Stores the scene's main camera in mainCamera at Start.
 */
using UnityEngine;

public class FindCamera : MonoBehaviour 
{
	public Camera mainCamera;
	void Start () 
	{
		mainCamera = Camera.main;
	}
	
	void Update () 
	{
	}
}
