/*
 * Places a visible wheel mesh on its WheelCollider each frame, spins it to match the collider, and
 * drops skid effects when the wheel slides sideways.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour 
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    public float RotationValue;

    void Update()
    {
        RaycastHit hit;
        Vector3 ColliderCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        // The ray from the collider centre reaches the full suspension travel plus the radius; on
        // a hit, the wheel rests one radius above the ground, and otherwise it hangs at full
        // extension.
        if (Physics.Raycast(ColliderCenter, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)) 
        {
            transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
        }
        else 
        {
            transform.position = ColliderCenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
        }

        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue , CorrespondingCollider.steerAngle, 0);
        // rpm * 360 / 60 = rpm * 6 gives degrees per second.
        RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;

        WheelHit CorrespondingGroundHit;
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

        // A new slip object is spawned on every frame the slip stays above 1.5.
        if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 1.5f && SlipPrefab)
        {
            Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
        }
    }
}
