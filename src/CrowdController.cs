using UnityEngine;

public class CrowdController : MonoBehaviour
{

	public GameObject crowd;
	public GameObject player;
	public Vector3 targetPos;
	public float crowdOffDistance;

	// Use this for initialization
	void Start ()
	{
		// Delay the Player lookup briefly; Update retries every frame while it is missing.
		Invoke ("init", .1f);
	}

	void init ()
	{
		player = GameObject.FindWithTag ("Player");
	}

	// Update is called once per frame
	void Update ()
	{
		if (player == null) {
			init ();
			return;
		}

		// The crowd is shown only within crowdOffDistance of targetPos.
		float dist = Vector3.Distance (targetPos, player.transform.localPosition);

		if (dist > crowdOffDistance) {
			if (crowd.activeInHierarchy) {
				crowd.SetActive (false);
			} else {
				//already off
			}
		} else {
			if (crowd.activeInHierarchy) {
				//already on
			} else {
				crowd.SetActive (true);
			}
		}	
	}
}
