/*
 * Makes the camera drift between random points near its start position while it keeps facing a
 * target.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MoveCam : MonoBehaviour
{

    private Vector3 originalPos;
    private Vector3 randomPos;
    private Transform camTransform;
    public Transform lookAt;

    void Start()
    {
        camTransform = this.GetComponent<Camera>().transform;
        originalPos = camTransform.position;
        // The integer overload of Range excludes its maximum, so x and y offsets come from -2 to 1
        // and z from -1 to 0.
        randomPos = originalPos + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-1, 1));
    }

    // Update is called once per frame
    void Update()
    {


        camTransform.position = Vector3.Slerp(camTransform.position, randomPos, Time.deltaTime);

        camTransform.LookAt(lookAt);
        // Within 0.5 units of the target, a new random target is chosen.
        if (Vector3.Distance(camTransform.position, randomPos) < 0.5f)
        {
            randomPos = originalPos + new Vector3(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-1, 1));
        }

    }
}
