/*
 * Applies stored graphics preferences to this object's camera at start. HDR, the antialiasing post
 * effect and sun shafts are each switched off first. Each is then turned on only when its
 * PlayerPrefs key holds 1.
 */
using UnityEngine;

public  class ComponentController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		HDRInitialSetUp();
		AntialiasingInitialSetUp();
		SunshaftInitialSetUp();
	}
	
	
	void HDRInitialSetUp(){
		
		gameObject.GetComponent<Camera>().hdr = false;
		
		if (PlayerPrefs.HasKey ("IS_HDR_ON") && PlayerPrefs.GetInt ("IS_HDR_ON")==1) {
			// HDR stays off, even with the preference set, unless the stored next scene equals
			// CWConstants.SCENE_ENUM.EGYPT_DAY.
			if(PlayerPrefs.GetInt ("NEXTLOADINGLEVELNAME") == (int)CWConstants.SCENE_ENUM.EGYPT_DAY){
					EnableHDR();
			}
		}
	}
	
	void EnableHDR(){
		
		Debug.Log("EnableHDR");
		
		gameObject.GetComponent<Camera>().hdr = true;
		
	}
	
	void  AntialiasingInitialSetUp(){
		
		(	gameObject.GetComponent("AntialiasingAsPostEffect") as AntialiasingAsPostEffect).enabled = false;
		
		
		if (PlayerPrefs.HasKey ("IS_ANTIALIASING_ON")) 
		{
			if (PlayerPrefs.GetInt ("IS_ANTIALIASING_ON")==1) {
				
				EnableAntialiasing();
				
			}		
		}else{
			(	gameObject.GetComponent("AntialiasingAsPostEffect") as AntialiasingAsPostEffect).enabled = false;
		}
	}
	
	void EnableAntialiasing(){
		
		(	gameObject.GetComponent("AntialiasingAsPostEffect") as AntialiasingAsPostEffect).enabled = true;
	}
	
	/// <summary>
	/// The sun-shafts effect is disabled first; only a stored 1 (GODRAYS ON) leads on to EnableSunShaft.
	/// </summary>
	void SunshaftInitialSetUp(){
		
		(	gameObject.GetComponent("SunShafts") as SunShafts).enabled = false;
		
		// A missing key reads as 0 from GetInt, so sun shafts stay off.
		if (PlayerPrefs.GetInt ("IS_GODRAYS_ON")==1) {
			
			EnableSunShaft();
		}
	}
	
	void EnableSunShaft(){
		
		(	gameObject.GetComponent("SunShafts") as SunShafts).enabled = true;
	}




}
