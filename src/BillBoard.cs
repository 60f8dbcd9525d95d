using UnityEngine;

/// <summary>
/// Empty component; Update does nothing.
/// </summary>
public class BillBoard : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	}
}
