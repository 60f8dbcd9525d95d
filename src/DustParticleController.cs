/*
 * Plays this object's particle system while the racer goes faster than 15 on the collider named
 * TRACK_COLLIDER, and stops it otherwise. The racer's RacerDetails is looked up on the root, or
 * else among the root's children. A stored IS_DUST_PARTICLES_ON of 0 stops the particles at start
 * and turns the per-frame check off for good.
 */
using UnityEngine;

public class DustParticleController : MonoBehaviour
 {
	private RacerDetails _racerDetails;
	private ParticleSystem _ParticleSystem;
	private bool bTurnOffDust;
	// Use this for initialization
	void Start () 
	{
		bTurnOffDust = false;
		_racerDetails = gameObject.transform.root.GetComponent(typeof(RacerDetails)) as RacerDetails;	
		if (!_racerDetails) {
			_racerDetails = gameObject.transform.root.GetComponentInChildren (typeof(RacerDetails)) as RacerDetails;
		}
		_ParticleSystem = gameObject.GetComponent<ParticleSystem>();
		// A missing key leaves dust enabled.
		if (PlayerPrefs.HasKey ("IS_DUST_PARTICLES_ON")) {
			if (PlayerPrefs.GetInt("IS_DUST_PARTICLES_ON") == 0 ) {
				bTurnOffDust  = true;
				StopDustParticles();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (bTurnOffDust) {
			return;		
		}
		if( _racerDetails.GetSpeed() > 15  && _racerDetails.GetTrackColliderName () == "TRACK_COLLIDER") {
			
			// Checking the state first avoids restarting the system every frame.
			if( !isParticlePlaying () ){
				PlayDustParticles();
			}
		}else{
			if( isParticlePlaying() ){
				StopDustParticles();
			}
		}
	}
	
	
	bool isParticleStopped() {
		return _ParticleSystem.isStopped;
	}
	
	bool isParticlePlaying() {
		return _ParticleSystem.isPlaying;
	}	
	
	public void StopDustParticles() {
		_ParticleSystem.Stop ();
	}
	
	public void PlayDustParticles() {
		_ParticleSystem.Play ();
	}	
}
