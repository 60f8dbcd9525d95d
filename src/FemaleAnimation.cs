/*
 * Sets HeavyShake to loop on layer 2, and stops all animation when the player car raises its
 * race-finished event.
 */
using UnityEngine;

public class FemaleAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {

		animation.wrapMode = WrapMode.Default;
		
		animation["HeavyShake"].layer = 2;
		animation["HeavyShake"].wrapMode = WrapMode.Loop;

	}
	
	void OnEnable (){
		// Removed again in OnDisable, so disabled instances get no call.
		PlayerCar_Engine.RaceFinishedEvent += RaceFinishedEvent;
	}
	
	void OnDisable (){
		PlayerCar_Engine.RaceFinishedEvent -= RaceFinishedEvent;
	}


	
	void Animation_Stop(){
		if(animation.isPlaying ){
			animation.Stop();
		}
	}
	
	void RaceFinishedEvent(){
		Animation_Stop();
	}


}
