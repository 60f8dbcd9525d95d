using UnityEngine;

public class RotateObject : MonoBehaviour {
    private Quaternion preRotation;
    float rotationSpeed = 10.0F;

	// Use this for initialization
	void Start () {
        // OnEnable runs before Start, so this restores the rotation captured at enable.
        this.transform.rotation = preRotation;
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 10 degrees per second about the local up axis.
        this.transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);

	}

    void OnEnable()
    {
        preRotation = this.gameObject.transform.rotation;
    }
}
