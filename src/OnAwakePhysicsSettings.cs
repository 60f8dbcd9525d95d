/*
 * Makes the rigidbody kinematic on copies this client does not own, so local physics leaves them
 * to network updates.
 */
using UnityEngine;


[RequireComponent(typeof(PhotonView))]
[RequireComponent(typeof(Rigidbody))]
public class OnAwakePhysicsSettings : Photon.MonoBehaviour
{
    void Awake()
    {
        if (!this.photonView.isMine)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
            }
        }
    }
}
