/*
 * Plays a random background clip at BackgroundMusicVol whenever the source is idle, until
 * StopBackgroundMusic is called. A stored IS_MUSIC_OFF of 1 disables the component at start.
 */
using UnityEngine;



public class GamePlayAudioController : MonoBehaviour {
	
	public AudioClip[] backgroundMusic;
	public float BackgroundMusicVol;

	private int prevMusic;
	
	private bool isStop;

// Use this for initialization
	void Start () {
		isStop = false;
		
		prevMusic = -1;

		GetMusicPreference();
	}
	

	void GetMusicPreference() {
		
		if (PlayerPrefs.HasKey ("IS_MUSIC_OFF") && PlayerPrefs.GetInt ("IS_MUSIC_OFF") == 1) {
			this.enabled = false;
		}

	}

	void ChooseBackgroundMusic(){
		
		int _randomchoice = UnityEngine.Random.Range(0, backgroundMusic.Length);
		
		// The loop exits only when the new draw equals prevMusic, so the index played always
		// equals the one kept in prevMusic.
		while(prevMusic != _randomchoice){
			prevMusic = _randomchoice;
			_randomchoice = UnityEngine.Random.Range(0, backgroundMusic.Length);			
		}
		
		PlayBackgroundMusic(backgroundMusic[_randomchoice]);
	}

	void Update ()
	 {
		if (!audio.isPlaying && !isStop) {
			ChooseBackgroundMusic ();		
		}
	}

	void PlayBackgroundMusic (AudioClip _backgroundMusic)
	{
		audio.volume = BackgroundMusicVol;
		audio.clip = _backgroundMusic;
		audio.Play();
	}	
	
	public void StopBackgroundMusic () 
	{
		if (audio.isPlaying) 
		{
			isStop = true;
			audio.Stop();
		}
	}
}
