using UnityEngine;

public class TurboController : MonoBehaviour {
	/// <summary>
	/// Editable in the Inspector; 5 applies only when the scene does not override it.
	/// </summary>
	public int noOfCoinForTurbo =5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ApplyTurbo()
	{

	}

}
