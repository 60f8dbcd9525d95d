/*
 * Configures a horse's legacy Animation clips: the gallop clips go on layer 1 and the trot clips
 * on layer 2, all looping. Idle and walk crossfade to Trot, while run and turn blend in the gallop
 * variants. While enabled, it subscribes to PlayerCar_Engine.RaceFinishedEvent with an empty
 * handler, and the subscription is removed in OnDisable.
 */
using UnityEngine;

public class HorseAnimation : MonoBehaviour
{
	#region INItilaizers
	  
	void Start ()
	{
		
		animation.wrapMode = WrapMode.Default;
		
		// In legacy animation, higher layers take weight first, so a playing trot clip on layer 2
		// overrides gallop clips on layer 1.
		animation ["Gallop"].layer = 1;
		animation ["GallopLeft"].layer = 1;
		animation ["GallopRight"].layer = 1;
		animation ["Trot"].layer = 2;
		animation ["TrotLeft"].layer = 2;
		animation ["TrotRight"].layer = 2;
		
		
		animation ["Gallop"].wrapMode = WrapMode.Loop;
		animation ["GallopLeft"].wrapMode = WrapMode.Loop;
		animation ["GallopRight"].wrapMode = WrapMode.Loop;
		animation ["Trot"].wrapMode = WrapMode.Loop;
		animation ["TrotLeft"].wrapMode = WrapMode.Loop;
		animation ["TrotRight"].wrapMode = WrapMode.Loop;
  
	}
	
	#endregion
	
	#region Events
	
	void OnEnable ()
	{
		PlayerCar_Engine.RaceFinishedEvent += RaceFinishedEvent;
	}
	
	void OnDisable ()
	{
		PlayerCar_Engine.RaceFinishedEvent -= RaceFinishedEvent;
		
	}
	
	#endregion
	
	#region HorseAnimation
	
	void Animation_Idle ()
	{
		animation.CrossFade ("Trot");
	}
	
	void Animation_Walk ()
	{
		animation.CrossFade ("Trot");
	}
	
	void Animation_Run ()
	{
		animation.Blend ("Gallop");
	}
	
	void Animation_RunLeft ()
	{
		animation.Blend ("GallopLeft");
	}
	
	void Animation_RunRight ()
	{
		animation.Blend ("GallopRight");
	}
	
	
	void Animation_Stop ()
	{
		
	}
	
	#endregion
	
	#region public Methods
	
	void RaceFinishedEvent()
	{
		 
	}
	
	#endregion
}
