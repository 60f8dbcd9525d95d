using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class CubeExtra : Photon.MonoBehaviour
{

    Vector3 latestCorrectPos = Vector3.zero;
    Vector3 lastMovement = Vector3.zero;
    float lastTime = 0;

    public void Awake()
    {
        // The owner sends its position instead of extrapolating, so Update is off for it.
        if (this.photonView.isMine)
        {
            this.enabled = false;
        }

        latestCorrectPos = this.transform.position;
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
            stream.Serialize(ref correctPos);
            stream.Serialize(ref correctRot);

            // Velocity is the distance between the last two received positions over the time
            // between them. For example, 2 units over 0.1 s gives 20 units per second. The first
            // update measures from time 0. A second update in the same frame keeps the last velocity.
            if (Time.time > this.lastTime)
                this.lastMovement = (correctPos - this.latestCorrectPos) / (Time.time - this.lastTime);

            this.lastTime = Time.time;

            // store correct values. incorporated in Update()
            latestCorrectPos = correctPos;

            // correct here.
            this.transform.position = latestCorrectPos;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        this.transform.localPosition += this.lastMovement * Time.deltaTime;

    }
}
