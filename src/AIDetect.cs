/*
 * Each frame, reads the Information string from the ColliderDetect component on each of the three
 * sensor objects (front, front-left, front-right) and stores it in the matching public field,
 * which AICar_Engine compares with "object detected" to steer, brake or reverse. It then draws
 * each sensor's line from its start point to its target point. Each of the three localization
 * objects needs a ColliderDetect component.
 */
using UnityEngine;

/// <summary>
/// Copies the three ColliderDetect results into strings that AICar_Engine reads, and draws each
/// sensor line.
/// </summary>
public class AIDetect : MonoBehaviour
{
    public GameObject FrontColliderLocalization;
    public Transform FrontStartPoint;
    public Transform FrontTargetPoint;
    Vector3 FrontVector;
    public string FSInfo;
    public GameObject FrontLeftColliderLocalization;
    public Transform FrontLeftStartPoint;
    public Transform FrontLeftTargetPoint;
    Vector3 FrontLeftVector;
    public string FLSInfo;
    public GameObject FrontRightColliderLocalization;
    public Transform FrontRightStartPoint;
    public Transform FrontRightTargetPoint;
    Vector3 FrontRightVector;
    public string FRSInfo;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The components are fetched again every frame, so a sensor object that is swapped in
        // takes effect on the next frame.
        ColliderDetect frontSensor = FrontColliderLocalization.GetComponent<ColliderDetect>();
        ColliderDetect frontLeftSensor = FrontLeftColliderLocalization.GetComponent<ColliderDetect>();
        ColliderDetect frontRightSensor = FrontRightColliderLocalization.GetComponent<ColliderDetect>();
        // AICar_Engine reads these fields in its own Update, so depending on script order it may
        // act on values from the previous frame.
        FSInfo = frontSensor.Information;
        FLSInfo = frontLeftSensor.Information;
        FRSInfo = frontRightSensor.Information;

        // The vector is built from FrontTargetPoint's world position, so the line ends wherever
        // that point currently is.
        FrontVector = new Vector3(FrontTargetPoint.position.x, FrontTargetPoint.position.y, FrontTargetPoint.position.z);

        // Red means the sensor reports "object detected" and green means it does not; the line is
        // drawn only in the Scene view.
        if (frontSensor.Information != "object detected")
        {
            Debug.DrawLine(FrontStartPoint.position, FrontVector, Color.green);
        }
        else if (frontSensor.Information == "object detected")
        {
            Debug.DrawLine(FrontStartPoint.position, FrontVector, Color.red);
        }

        FrontLeftVector = new Vector3(FrontLeftTargetPoint.position.x, FrontLeftTargetPoint.position.y, FrontLeftTargetPoint.position.z);

        // Any value other than "object detected", including an empty string, draws green.
        if (frontLeftSensor.Information != "object detected")
        {
            Debug.DrawLine(FrontLeftStartPoint.position, FrontLeftVector, Color.green);
        }
        else if (frontLeftSensor.Information == "object detected")
        {
            Debug.DrawLine(FrontLeftStartPoint.position, FrontLeftVector, Color.red);
        }

        FrontRightVector = new Vector3(FrontRightTargetPoint.position.x, FrontRightTargetPoint.position.y, FrontRightTargetPoint.position.z);

        if (frontRightSensor.Information != "object detected")
        {
            Debug.DrawLine(FrontRightStartPoint.position, FrontRightVector, Color.green);
        }
        else if (frontRightSensor.Information == "object detected")
        {
            Debug.DrawLine(FrontRightStartPoint.position, FrontRightVector, Color.red);
        }
    }
}
