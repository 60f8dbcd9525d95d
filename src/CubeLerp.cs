/*
 * Smooths remote copies of a networked object: the owner sends local position then rotation, and
 * other clients snap to the rotation but glide from their current spot to each received position.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class CubeLerp : Photon.MonoBehaviour
{
    Vector3 latestCorrectPos;
    Vector3 onUpdatePos;
    float fraction = 0;

    public void Awake()
    {
        // On the owner this script stops updating, so only remote copies interpolate.
        if (this.photonView.isMine)
        {
            this.enabled = false;
        }

        // Both ends start at the spawn position, so Lerp holds still until the first update
        // arrives.
        this.latestCorrectPos = this.transform.position;
        this.onUpdatePos = this.transform.position;

    }
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            Vector3 pos = transform.localPosition;
            Quaternion rot = transform.localRotation;
            stream.Serialize(ref pos);
            stream.Serialize(ref rot);
        }
        else
        {
            Vector3 correctPos = Vector3.zero;
            Quaternion correctRot = Quaternion.identity;
            // Must read in the same order as written above: position, then rotation.
            stream.Serialize(ref correctPos);
            stream.Serialize(ref correctRot);

            // store correct values. incorporated in Update()
            latestCorrectPos = correctPos;
            // The new glide starts from wherever the copy is now, so a late update does not cause
            // a jump back.
            onUpdatePos = this.transform.localPosition;
            fraction = 0;
            this.transform.localRotation = correctRot;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // The fraction grows by 9 per second, so each glide ends after about 0.11 s; at 60 fps
        // that is roughly 0.15 per frame, or 7 frames. Lerp clamps values above 1, so the object
        // then rests on the target.
        this.fraction = this.fraction + Time.deltaTime * 9;
        this.transform.localPosition = Vector3.Lerp(this.onUpdatePos, this.latestCorrectPos, this.fraction);
    }
}
