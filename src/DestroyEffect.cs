using UnityEngine;

public class DestroyEffect : MonoBehaviour {

	public float time;

	// Use this for initialization
	void Start () {
		// Removes the whole object time seconds after Start.
		Destroy(gameObject, time);
	}
}
