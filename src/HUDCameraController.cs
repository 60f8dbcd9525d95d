using UnityEngine;

/// <summary>
/// Hides this HUD camera object while an AfterRaceGUI object exists and shows it otherwise.
/// </summary>
public class HUDCameraController : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		SetRendersettingsMaterial();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Hiding deactivates this object, which stops Update too; the after-race GUI stays until a
		// scene load replaces both.
		if(GameObject.FindWithTag("AfterRaceGUI"))
		{
			DisableHUDCamera();
		}
		else
		{
			EnableHUDCamera();
		}
	}
	private void DisableHUDCamera()
	{
		gameObject.SetActive(false);
	}
	private void EnableHUDCamera()
	{
		gameObject.SetActive(true);
	}
	
	private void SetRendersettingsMaterial()
	{
		// An empty sky name keeps the current skybox.
		if(LapAndSky._instance.sky != string.Empty)
		RenderSettings.skybox = Resources.Load<Material>(LapAndSky._instance.sky);
	}
}
