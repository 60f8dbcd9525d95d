using UnityEngine;

public class BrakeButtonController : MonoBehaviour {

    // Reference to the brake image
    public Texture2D BrakeTexture;
    //Parameters for Brake
    public GUIStyle BrakeButtonStyle;
    //To access the PlayerCar_Engine Script
    public PlayerCar_Engine _playerCarEngine;

	// Use this for initialization
    public void CustomStart()
    {
        // Requires an object tagged "Player" that has a PlayerCar_Engine; otherwise this throws.
        _playerCarEngine = GameObject.FindWithTag(CWConstants.PlayerTag).GetComponent<PlayerCar_Engine>();
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
