/*
 * Logs the name of any object that collides with this one.
 */
using UnityEngine;


public class ChariotHittingSound : MonoBehaviour
 {

	void Start () 
	{

	}
	

	void Update () 
	{
	
	}
	
	void OnCollisionEnter (Collision other)
	{
		Debug.Log(" object name =" + other.gameObject.name );
	}
 }
