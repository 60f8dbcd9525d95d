/*
 * Sets a light to directional with fixed shadow settings and a random flare from sunFlares.
 */
using UnityEngine;


public class DirectionalLightController : MonoBehaviour {

	Light _directionalLight;

	public  Flare[] sunFlares;

	// Use this for initialization
	void Start () {



	}
	
	void SetLightProperties(Light _light){
		
		_light.type = LightType.Directional;
		
		_light.shadowStrength =0.51f;
		_light.shadowBias = 0.0f;
		_light.renderMode = LightRenderMode.Auto;
		
		// Even stored scene values turn shadows off; odd ones give hard shadows.
		if(PlayerPrefs.GetInt ("NEXTLOADINGLEVELNAME") % 2 == 0 ){
			_light.shadows = LightShadows.None;
		}else{
			_light.shadows = LightShadows.Hard;//None,Hard,Soft
		}
		
		SetSunFlares(_light);
		
	}


	void SetSunFlares(Light _light){
		
		try{
		
			// An empty array makes the index throw, which the catch swallows, leaving the flare as
			// it was.
			int _index = UnityEngine.Random.Range(0, sunFlares.Length);
		
			_light.flare = sunFlares[_index];
			}catch{
		}
	}
}
