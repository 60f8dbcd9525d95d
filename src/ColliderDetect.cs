/*
 * Reports through Information whether any collider not on layer 2 is inside this trigger; any
 * exit, from any layer, sets "clear" even if other colliders remain inside.
 */
using UnityEngine;

public class ColliderDetect: MonoBehaviour
{
    public string Information;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 2)
        {
            return;
        }
        Information = "object detected";
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 2)// icons and enginenoise will be in 2nd layer(ignorelayer)
        {
            return;
        }
        Information = "object detected";

    }

    void OnTriggerExit(Collider other)
    {
        Information = "clear";
    }
}
