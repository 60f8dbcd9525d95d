/*
 * When this trigger touches an object named TRACK_COLLIDER, it tells the parent's PointScanner to
 * stop, passing this object's name.
 */
using UnityEngine;

public class RaycastManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter(Collider _other)
    {
        if (_other.name == "TRACK_COLLIDER")
        {
            gameObject.transform.parent.GetComponent<PointScanner>().StopTriggerEvent(gameObject.name);
        }
    }
}
