/*
 * Loops hoof sounds for a horse racer, with pitch and volume following speed and the clip chosen
 * by the surface under the front wheels. Update disables the component in the main menu, stops the
 * sound when time is frozen or speed is 4 or less, and otherwise plays the track or off-track
 * clip. When the race finishes, the sound stops and the component destroys itself.
 */
using UnityEngine;

public class HorseHoovesSound : MonoBehaviour
{
	#region Variabled decalred
	
	public WheelCollider FWL;
	public WheelCollider FWR;
	
	public AudioClip[] horseSounds;
	
	public float horseSoundVol;
	
	WheelHit hitInfo;
	
	private RacerDetails _racerDetails;
	
	private string frontWheelsGroundName = string.Empty;
	
	#endregion
	
	#region INItilaizers
	
	void Start ()
	{
		_racerDetails = gameObject.transform.root.GetComponent<RacerDetails>();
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
	
	#region Update
	
	void Update ()
	{
		if(CWConstants.currentLevel == CWConstants.SCENE_ENUM.MAIN_MENU)
		{
			enabled = false;
			return;
		}
		if(Time.timeScale == 0.0f) 
		{
			PauseSoundEffects();
			return;
		}
		
		if(!_racerDetails) {
			return;
		}
		
		// Speed 25 gives 0.5, which is at or below 0.7, so pitch becomes 0.9 and volume 0.8. Speed
		// 60 gives 1.2 for both.
		horseSoundVol = _racerDetails.GetSpeed() / 50;
		
		audio.pitch = horseSoundVol <= 0.7f ? 0.9f : horseSoundVol;
		
		horseSoundVol = horseSoundVol <= 0.7f ? 0.8f : horseSoundVol;
		
		if (_racerDetails.GetSpeed() <= 4.0F || _racerDetails.GetSpeed() < 0.0f) 
		{   
			StopHorseSound ();
			return;
		}
		
		 
		if (FWL.GetGroundHit (out hitInfo)) {
			frontWheelsGroundName = hitInfo.collider.name;
		} 
		
		if (FWR.GetGroundHit (out hitInfo)) {
			// Marks mismatched surfaces so the off-track clip plays. If the left wheel has no hit,
			// the name from an earlier frame is kept.
			if (frontWheelsGroundName != hitInfo.collider.name)
				frontWheelsGroundName = "xx";
		}
		
		if (frontWheelsGroundName == "TRACK_COLLIDER") {
			PlayHorseSound (horseSounds [0]);
		} else {
			PlayHorseSound (horseSounds [1]);
		}
		 
	}
	
	void PauseSoundEffects() 
	{
	if(audio.isPlaying) {
			audio.Stop();
		}
	}
	
	#endregion
	
	#region Private Methods
	
	void RaceFinishedEvent()
	{
		StopHorseSound();
		Destroy(this);
	}
	
	void PlayHorseSound (AudioClip _sound)
	{
		
		// Volume and clip are set only when nothing is playing, so speed or surface changes take
		// effect only after the sound has been stopped.
		if (!audio.isPlaying ) {
			audio.volume = horseSoundVol;
			audio.clip = _sound;
			audio.loop = true;
			audio.Play ();
		}
	}
	
	#endregion 
	
	#region public Methods
	
	public void StopHorseSound ()
	{
		if (audio.isPlaying ) {
			audio.loop = false;
			audio.Stop ();
		}
	}
	
	#endregion
	
}
