using UnityEngine;

public class CameraRenderTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Points this object's forward against the camera's view, so it faces the camera.
		transform.rotation = Quaternion.LookRotation (- Camera.main.transform.forward);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
