/*
 * Drives an AI race car each frame through four wheel colliders. Once the Options countdown has
 * ended, it steers the front wheels toward the current waypoint in the LapLine object's AITargets
 * list and applies front-wheel torque. It brakes the rear wheels above that waypoint's MaxSpeed,
 * and lets three AIDetect sensors override steering and braking or start reversing.
 * WayPointsManager supplies the waypoint index. Reaching the last waypoint counts a lap, which is
 * checked against Options._instance.noOfLap. DefeatedDistance, the track name and the speed expose
 * progress to callers.
 */
using UnityEngine;

public class AICar_Engine : MonoBehaviour
{
    public WheelCollider BLW;
    public WheelCollider BRW;
    public WheelCollider FLW;
    public WheelCollider FRW;
    public GameObject OptionsOBJ;
    public int SetPower;
    private int Power;
    public int SpeedLevel;
    public int ResistanceLevel;
    public float SteerLimit;
    public float SteerValue;
    public float CurrentRPM;
    public float CurrentMotorTorque;
    public float MaxSpeed;
    public float CurrentSpeed;
    public GameObject TargetsLocalization;
    public float TargetDistance;
    public Transform[] Targets;
    public int TargetNumber = 1;
    public GameObject AIDetectOBJ;
    public float Time;
    public float BugTime;
    public string AIinfo;
    public string RacerName = string.Empty;
    public GameObject PlayerCarOBJ;
    public int currentLap;
    bool isRaceFinished = false;
    public float DefeatedDistance;
    PlayerCar_Engine playerCarEngine;
    public float DistanceToTarget;
    float startTime = 0.0f;

    string trackName = string.Empty;
    string rearLeftTrackName = string.Empty;

    WayPointsManager waypointManager;
    // Use this for initialization
    void Start()
    {
        waypointManager = gameObject.GetComponentInChildren<WayPointsManager>();
        trackName = string.Empty;
        rearLeftTrackName = string.Empty;
        startTime = 0.0f;
        currentLap = 0;
        isRaceFinished = false;
        // Start needs the GameController, Player and LapLine tagged objects to exist.
        // TargetsLocalization must be found before LoadTargets reads its AITargets.
        OptionsOBJ = GameObject.FindWithTag("GameController");
        PlayerCarOBJ = GameObject.FindWithTag("Player");
        playerCarEngine = PlayerCarOBJ.GetComponent<PlayerCar_Engine>();
        TargetsLocalization = GameObject.FindWithTag("LapLine");
        LoadTargets();
    }

    public float GetCurrentSpeed()
    {
        return CurrentSpeed;
    }

    public string GetTrackName()
    {
        return trackName;
    }

    void CheckIsRaceFinished()
    {
        // Once the lap count is reached, position calculation on the GameController stops, and
        // Update returns early from the next frame, so the car is no longer driven.
        if (currentLap >= Options._instance.noOfLap)
        {
            isRaceFinished = true;
            OptionsOBJ.GetComponent<PositionInRace>().StopPositionCalculation();
        }


    }

    void StopCar()
    {
        rigidbody.isKinematic = true;
    }

    public float GetDefeatedDistance()
    {
        return DefeatedDistance;
    }

    public int GetWaypointCount()
    {
        return Targets.Length;
    }

    void LoadTargets()
    {

        Targets = TargetsLocalization.GetComponent<AITargets>().GetTargets();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRaceFinished)
            return;

        // Progress score: each lap adds 1000, each waypoint index 1, and closeness up to 1. For
        // example, lap 1, waypoint 5 and DistanceToTarget 0.7 give 1000 + 6 + 0.7 = 1006.7. It
        // uses DistanceToTarget from the previous frame, since that is updated on the next line.
        DefeatedDistance = (TargetNumber + 1) + DistanceToTarget + currentLap * 1000;

        // Gives 1 at the waypoint, 0.7 at 30 units, and negative values beyond 100 units.
        DistanceToTarget = 1f - (Vector3.Distance(Targets[TargetNumber].position, transform.position)/100.0f);
        Options options = OptionsOBJ.GetComponent<Options>();
        // Options clears Counter only after its countdown passes "Go!", so until then the car is
        // neither steered nor driven.
        if (options.Counter == "")
        {
            if (startTime == 0)
            {
                startTime = UnityEngine.Time.time;
            }
            
            // The waypoint index is read again from WayPointsManager on every frame.
            TargetNumber = waypointManager.GetAICurrentWayPoint();
            rigidbody.isKinematic = false;

            // Integer arithmetic adds 70% of SetPower, rounded down; for example, SetPower 15
            // gives 15 + 105/10 = 25.
            Power = SetPower + ((SetPower * 7) / 10);
            // The steering range narrows with speed: 35 degrees at rest and 19 at 20 units/s.
            // Below 2 (above about 41 units/s) it is raised to 5.
            SteerLimit = 35 + (rigidbody.velocity.magnitude * -0.8f);
            if (SteerLimit < 2)
            {
                SteerLimit = 5;
            }
            WheelHit hit;


            // The track name is set only when both rear wheels are on the same collider. Different
            // colliders give "xx", and an airborne right rear wheel leaves it unchanged.
            if (BLW.GetGroundHit(out hit))
            {
                rearLeftTrackName = hit.collider.name;
            }

            if (BRW.GetGroundHit(out hit))
            {
                if (rearLeftTrackName == hit.collider.name)
                {
                    trackName = rearLeftTrackName;
                }
                else
                {
                    trackName = "xx";
                }
            }


            // Rear brakes are cleared each frame, so the speed check and sensor rules below start
            // from zero.
            FLW.brakeTorque = 7;
            FRW.brakeTorque = 7;
            BLW.brakeTorque = 0;
            BRW.brakeTorque = 0;

            // All speed thresholds below use this doubled scale.
            CurrentSpeed = rigidbody.velocity.magnitude * 2;

            rigidbody.centerOfMass = new Vector3(0, -1.5f, 0);
            // Drag grows with speed, for example 0.1 at 25 units/s.
            rigidbody.drag = rigidbody.velocity.magnitude / 250;

            CurrentRPM = ((FLW.rpm + FRW.rpm) / 2) * 10;
            // The target is taken at the car's own height, so height differences do not affect
            // steering.
            Vector3 TargetPositionRelativeToThisChassis = transform.InverseTransformPoint(new Vector3(Targets[TargetNumber].position.x, transform.position.y, Targets[TargetNumber].position.z));
            // Sine of the angle between the car's forward axis and the target: 0 when the target is
            // straight ahead, 1 when it is directly to the right and -1 to the left.
            TargetDistance = TargetPositionRelativeToThisChassis.x / TargetPositionRelativeToThisChassis.magnitude;

            FLW.steerAngle = SteerLimit * TargetDistance;
            FRW.steerAngle = SteerLimit * TargetDistance;

            SteerValue = FLW.steerAngle;

            // Power * SpeedLevel / 6 is integer division done before the float terms. Power 170,
            // SpeedLevel 3 and CurrentSpeed 40 give 85 - 4 - ResistanceLevel.
            FLW.motorTorque = (Power * SpeedLevel / 6) - (CurrentSpeed / 10) - ResistanceLevel;
            FRW.motorTorque = (Power * SpeedLevel / 6) - (CurrentSpeed / 10) - ResistanceLevel;

            CurrentMotorTorque = (Power * SpeedLevel / 6) - (CurrentSpeed / 10) - ResistanceLevel;


            // This is fetched before the lap rollover below, so this frame's MaxSpeed comes from
            // this waypoint even when TargetNumber is reset.
            AICar_TargetCheck targetCheck = Targets[TargetNumber].GetComponent<AICar_TargetCheck>();

            // Within 20 units, the current waypoint's check is enabled and the previous one
            // disabled. PointNumber becomes TargetNumber - 1, which is -1 for waypoint 0.
            if (TargetPositionRelativeToThisChassis.magnitude < 20)
            {
                if (!Targets[TargetNumber].GetComponent<AICar_TargetCheck>().enabled)
                {
                    Targets[TargetNumber].GetComponent<AICar_TargetCheck>().enabled = true;
                }
                // The waypoint before the first is the last one.
                if (Targets[(TargetNumber + Targets.Length - 1) % Targets.Length].GetComponent<AICar_TargetCheck>().enabled)
                {
                    Targets[(TargetNumber + Targets.Length - 1) % Targets.Length].GetComponent<AICar_TargetCheck>().enabled = false;
                }
                targetCheck.PointNumber = TargetNumber - 1;
            }

            // Reaching the last waypoint on the right way counts as a finished lap.
            if (!waypointManager.isWrongway && TargetNumber >= Targets.Length - 1)
            {
                // The index is read again from WayPointsManager next frame, so this reset only
                // affects the rest of this frame.
                TargetNumber = 0;
                currentLap++;
                startTime = 0.0f;

            }

            CheckIsRaceFinished();
            MaxSpeed = targetCheck.MaxSpeed;

            // An equal speed leaves the brakes at the zero set above.
            if (CurrentSpeed > MaxSpeed)
            {
                BLW.brakeTorque = 60;
                BRW.brakeTorque = 60;
            }
            else if (CurrentSpeed < MaxSpeed)
            {
                BLW.brakeTorque = 0;
                BRW.brakeTorque = 0;
            }

            // The sensor rules are not exclusive: each later match overrides the steering and
            // braking set by earlier ones, and positive angles steer right. All three sensors at
            // once brake hardest, at 160, keeping the earlier straight steer.
            AIDetect aiDetect = AIDetectOBJ.GetComponent<AIDetect>();

            if (aiDetect.FLSInfo == "object detected" && aiDetect.FRSInfo != "object detected")
            {
                FLW.steerAngle = 20;
                FRW.steerAngle = 20;
            }
            if (aiDetect.FRSInfo == "object detected" && aiDetect.FLSInfo != "object detected")
            {
                FLW.steerAngle = -20;
                FRW.steerAngle = -20;
            }
            if (aiDetect.FLSInfo == "object detected" && aiDetect.FRSInfo == "object detected")
            {
                FLW.steerAngle = 0;
                FRW.steerAngle = 0;
            }
            if (aiDetect.FSInfo == "object detected" && aiDetect.FRSInfo != "object detected" && aiDetect.FLSInfo != "object detected")
            {
                BLW.brakeTorque = 90;
                BRW.brakeTorque = 90;
                FLW.steerAngle = 20;
                FRW.steerAngle = 20;
            }
            if (aiDetect.FSInfo == "object detected" && aiDetect.FRSInfo != "object detected" && aiDetect.FLSInfo == "object detected")
            {
                BLW.brakeTorque = 80;
                BRW.brakeTorque = 80;
                FLW.steerAngle = -20;
                FRW.steerAngle = -20;
            }
            if (aiDetect.FSInfo == "object detected" && aiDetect.FRSInfo == "object detected" && aiDetect.FLSInfo != "object detected")
            {
                BLW.brakeTorque = 80;
                BRW.brakeTorque = 80;
                FLW.steerAngle = 20;
                FRW.steerAngle = 20;
            }
            if (aiDetect.FSInfo == "object detected" && aiDetect.FRSInfo == "object detected" && aiDetect.FLSInfo == "object detected")
            {
                BLW.brakeTorque = 160;
                BRW.brakeTorque = 160;
            }
            // help_backward is set when any sensor fires below speed 2. It is cleared only when
            // speed exceeds 2, Time has passed 0.4 and not all three sensors fire.
            if (aiDetect.FSInfo == "object detected" || aiDetect.FRSInfo == "object detected" || aiDetect.FLSInfo == "object detected")
            {
                if (CurrentSpeed < 2)
                {
                    AIinfo = "help_backward";
                }
            }
            if (aiDetect.FSInfo != "object detected" || aiDetect.FRSInfo != "object detected" || aiDetect.FLSInfo != "object detected")
            {
                if (CurrentSpeed > 2 && Time > 0.4f)
                {
                    AIinfo = "";
                }
            }
            if (AIinfo == "help_backward")
            {
                // Time grows by a fixed 0.016 per frame, so the 0.4 limit takes 25 frames of
                // reversing at any frame rate.
                Time += 0.016f;
                FLW.motorTorque = -(Power * SpeedLevel);
                FRW.motorTorque = -(Power * SpeedLevel);
                if (aiDetect.FLSInfo == "object detected" && aiDetect.FRSInfo != "object detected")
                {
                    FLW.steerAngle = 20;
                    FRW.steerAngle = 20;
                }
                if (aiDetect.FRSInfo == "object detected" && aiDetect.FLSInfo != "object detected")
                {
                    FLW.steerAngle = -20;
                    FRW.steerAngle = -20;
                }
            }
            else if (AIinfo == "")
            {
                Time = 0;
            }
            // BugTime is not reset when the car speeds up, so slow frames add up. After 4.5, about
            // 282 frames, the car is placed on its current waypoint.
            if (CurrentSpeed < 2)
            {
                BugTime += 0.016f;
                if (BugTime > 4.5f)
                {
                    transform.position = Targets[TargetNumber].position;
                    transform.rotation = Targets[TargetNumber].rotation;
                    BugTime = 0;
                }
            }
        }
    }
}
