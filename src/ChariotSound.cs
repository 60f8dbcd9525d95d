/*
 * Loops a chariot clip while the RacerDetails on the root reports speed above 4. It uses the first
 * clip on the collider named TRACK_COLLIDER and the second elsewhere. The sound stops at a zero
 * time scale, at low speed or on the race-finished event.
 */
using UnityEngine;

public class ChariotSound : MonoBehaviour
{
	private RacerDetails _racerDetails;
	public AudioClip[] chariotSounds;
	public float chariotSoundVol;

	void Start ()
	{
		_racerDetails = gameObject.transform.root.GetComponent(typeof(RacerDetails)) as RacerDetails;
	}

	void OnEnable ()
	{
		PlayerCar_Engine.RaceFinishedEvent += RaceFinishedEvent;
	}

	void OnDisable ()
	{
		PlayerCar_Engine.RaceFinishedEvent -= RaceFinishedEvent;
	}

	void Update ()
	{
		if(!_racerDetails)
			return;
		
		if (Time.timeScale == 0)
		{
			StopChariotSound ();
			return;
		}
		
		// Speed 30 gives 0.6, so pitch 0.9 and volume 0.3; speed 40 gives 0.8, so pitch 1 and
		// volume 0.6.
		chariotSoundVol = _racerDetails.GetSpeed () / 50;
		audio.pitch = (chariotSoundVol <= .7f) ? .9f : 1f;
		chariotSoundVol = (chariotSoundVol <= .7f) ? .3f : .6f;
		
		if (_racerDetails.GetSpeed () <= 4) 
		{
			StopChariotSound ();
		} 
		else 
		if(_racerDetails.isRaceFinished())
		{
			PauseSoundEffects ();
		}
		else 
		{
			if( _racerDetails.GetTrackColliderName () == "TRACK_COLLIDER" ){
				PlayChariotSound(chariotSounds[0]);
			}else{
				PlayChariotSound(chariotSounds[1]);
			}

		}
	}

	void RaceFinishedEvent ()
	{
		StopChariotSound ();
	}

	void PauseSoundEffects ()
	{
		if (audio.isPlaying)
		{
			audio.Pause ();
		}
	}

	void PlayChariotSound (AudioClip _sound)
	{
    		// Volume and clip are set only when playback starts, so later values wait until the
    		// sound has stopped.
    		if (!audio.isPlaying)
		{
			audio.volume = chariotSoundVol;
			audio.clip = _sound;
			audio.loop = true;
			audio.Play ();
		}
	}
	
	public void StopChariotSound ()
	{
		if (audio.isPlaying)
		{
			audio.Stop ();
		}
	}
}
