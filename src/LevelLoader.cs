/*
 * Runs the loading screen. It keeps itself and its loading camera alive across the scene change,
 * and shows its renderer and camera while LevelInfo's selected level loads asynchronously. About
 * 0.1 seconds after the load, it clears the IS_LOADING_LEVEL flag, hides ads and destroys both
 * objects. When a mode other than MULTIPLAYER is saved and LevelInfo.fullgame is false, Start also
 * shows an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour 
{	
	#region public and private variables declaration

	public Camera _loadingCamera;

	AsyncOperation async;

	#endregion
	
	#region MonoMethods

	void Start()
	{	

		Debug.LogError("...");
		
		// The loader and its camera stay over the load, so that MoveCamera runs after it.
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(_loadingCamera.gameObject);
		// The coroutine runs at once up to its first yield, so the async load has already begun
		// before the ad check below.
		StartCoroutine("LoadNextLevel");

		if(PlayerPrefs.HasKey(CWConstants.gameMode))
		{
			if(PlayerPrefs.GetString(CWConstants.gameMode) != "MULTIPLAYER")
			{
				if(!LevelInfo.instance.fullgame)
				{
                    print(Application.loadedLevel + " is the current level");
					ShowHeyzapAd();
				}
			}
		}
	
	}

	#endregion
	
	#region CoroutinesMethods

	IEnumerator LoadNextLevel()
	{

		renderer.enabled = true;
		_loadingCamera.enabled = true;

		PlayerPrefs.SetInt("IS_LOADING_LEVEL", 1);
		// A depth of 3 draws this camera over cameras with a lower depth.
		_loadingCamera.depth = 3;

		async = Application.LoadLevelAsync(LevelInfo.instance.selectedLevelidx);

        print(LevelInfo.instance.selectedLevelidx + " level is loaded");

		// Waits until the new scene has loaded.
		yield return async;
		
		renderer.enabled = false;

		yield return new WaitForSeconds(0.1f);
		MoveCamera();
		
	}
	
	#endregion
	
	#region OtherMethods
	
	void MoveCamera()
	{
		_loadingCamera.enabled = false;
		
		PlayerPrefs.SetInt("IS_LOADING_LEVEL", 0);

		HideHeyzapAd();
		RemoveW3iBanner();
		// The camera object is destroyed on its own, because DontDestroyOnLoad kept it apart from
		// this object.
		Destroy(_loadingCamera.gameObject);
		Destroy(gameObject);

	}

	void ShowW3iBanner()
	{
		// Each ad and banner helper needs an object tagged SocialManager that carries a
		// socialManager component.
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowW3iBanner();
	}

	void RemoveW3iBanner()
	{
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().RemoveW3iBanner();
	}

	
	void ShowHeyzapAd()
	{
		print("heyzap ad is shown >:(");
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowHeyzapInterstitialAd();
	}


	
	void HideHeyzapAd()
	{
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().HideHeyzapInterstitialAd();
	}

	void ShowHeyzapVideoAd()
	{
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowHeyzapvideoAD();
	}
	
	#endregion
}
