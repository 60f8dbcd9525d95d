/*
 * Drives a car by applying torque to the two front wheels and steering them from device tilt or a
 * gamepad stick, and keeps lap and progress counters. Start resets state, looks up scene objects
 * through SetTargets and freezes the body as kinematic. FixedUpdate waits until the game
 * controller's Counter is empty, then releases the body and updates the lap time, track surface,
 * engine and steering. It reads the next waypoint from WayPointsManager and counts a lap once
 * enough checkpoints have been recorded. When the lap count reaches the option's lap total, the
 * race-finished event fires and the car is frozen again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerCar_Engine : MonoBehaviour 
{
    public int index;

    public int Power = 120;
    public int SpeedLevel = 8;
    public int ResistanceLevel = 4;

    public WheelCollider BLW;
    public WheelCollider BRW;
    public WheelCollider FLW;
    public WheelCollider FRW;
    public float BackwardSpeedLimit;
    public float SteerLimit;
    public float SteerValue;
    public float CurrentRPM;
    public float CurrentMotorTorque;
    public float CurrentSpeed;
    public Transform FixedPos;
    private int currentLap;

    public Transform StartLine;
    private bool LapCompleted = false;

    private Options optionsComponent;
    private PositionInRace posInRaceComp;
    
    //--------------------------ai features

    public GameObject TargetsLocalization;
    public float TargetDistance;
    public int TargetNumber;
    public Transform[] Targets;
    /// <summary>
    /// Progress score recomputed every physics step; see FixedUpdate for how it is built.
    /// </summary>
    public float DefeatedDistance;
    public float DistanceToTarget;
    public float CheckDistanceToTarget;
    private float checkTime = 0f;
    /// <summary>
    /// Distance in world units over which DistanceToTarget falls from 1 to 0.
    /// </summary>
    private int waypointsDistance;

    public GameObject afterRaceGUIPrefab;

    public delegate void RaceFinishedDelegate();
    public static event RaceFinishedDelegate RaceFinishedEvent;
    public bool isRaceFinished = false;
    private bool isReset;
    private bool isBrake;
    private float startTime;
    
    private string trackName;
    private string rearLeftTrackName;

    private float resetTime;
    private WayPointsManager waypointManager;
    
    private NVIDIAShieldController joystickController;
    private bool isTurbo;

    /// <summary>
    /// Waypoint indices already passed this lap that are multiples of waypointDistancePerTrigger; a
    /// lap counts only after noOfTriggerPerLap of them are recorded.
    /// </summary>
    public List<int> lapTriggerList = new List<int>();
    public int noOfTriggerPerLap = 4;
    public int waypointDistancePerTrigger;
    private int currentSceneIndex;

    void Awake()
    {
        index = LevelInfo.instance.selectedLevelidx;
    }

	// Use this for initialization
	void Start () 
    {
      

      
        if( CWConstants.gameMode == "MULTIPLAYER" )
        {
            if(gameObject.transform.root.GetComponent < PhotonView >())
            {
                if (gameObject.transform.root.GetComponent<PhotonView>().isMine == false )
                {
                    // A car owned by another player is tagged "AI", so FixedUpdate never makes its
                    // body non-kinematic.
                    gameObject.tag = "AI";
                }
            }
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        if (GameObject.FindWithTag("JoystickController"))
        {
            joystickController = GameObject.FindWithTag("JoystickController").GetComponent<NVIDIAShieldController>();
            
        }
        waypointManager = gameObject.GetComponentInChildren<WayPointsManager>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        trackName = string.Empty;
        rearLeftTrackName = string.Empty;
        startTime = 0;
        isReset = isBrake = false;
        currentLap = 0;
        isRaceFinished = false;
        Input.gyro.enabled = true;
        
        int sceneIndex = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
        if (sceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_DAY || sceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT) 
        {
            // EGYPT levels space waypoints at 200 units, all others at 100; this scales
            // DistanceToTarget.
            waypointsDistance = 200;
        }
        else 
        {
            waypointsDistance = 100;
        }
        SetTargets();//Important one
        Power = SetCarPower();

        // The car stays kinematic until the countdown ends; FixedUpdate releases it.
        StopCar();
	}
	

    public float GetCurrentSpeed()
    {
        return CurrentSpeed;
    }

    public string GetTrackName()
    {
        return trackName;
    }

    public int GetPlayerCurrentLap()
    {
        return currentLap;
    }

    public float GetDefeatedDistance()
    {
        return DefeatedDistance;
    }

    public float GetDistanceToTarget()
    {
        return DistanceToTarget;
    }

    /// <summary>
    /// Any failed lookup throws inside the try and is swallowed, so the fields assigned after the
    /// failing line stay unset.
    /// </summary>
    private void SetTargets()
    {
        
        try
        {
            optionsComponent = GameObject.FindWithTag("GameController").GetComponent<Options>();
            posInRaceComp = GameObject.FindWithTag("GameController").GetComponent<PositionInRace>();
            StartLine = GameObject.FindWithTag( "StartLine" ).transform;
            TargetsLocalization = GameObject.FindWithTag( "LapLine" );
            Targets = TargetsLocalization.GetComponent<AITargets>().GetTargets();

            // The gamepad controller is optional, as in Start.
            if (GameObject.FindWithTag("JoystickController"))
                joystickController = GameObject.FindWithTag("JoystickController").GetComponent<NVIDIAShieldController>();
            
            waypointManager = gameObject.GetComponentInChildren<WayPointsManager>();
            /// waypoints distance per trigger = waypoint count / number of triggers per lap
            waypointDistancePerTrigger = GetWaypointCount() / noOfTriggerPerLap; 
        }
        catch
        {
        }
    }



    #region HelperFunctions
    public int GetWaypointCount()
    {
        return Targets.Length;
    }
    #endregion




    public bool GetIsRaceFinished()
    {
        return isRaceFinished;
    }

    private void CheckIsRaceFinished()
    {

        // Runs every step, so this fires again on each later step until FixedUpdate's early return
        // sees isRaceFinished.
        if (currentLap >= Options._instance.noOfLap)
        {
            isRaceFinished = true;
            if (!GameObject.FindWithTag("AfterRaceGUI"))
            {
                Instantiate(afterRaceGUIPrefab);
            }

            RaceFinishedEvent();
            posInRaceComp.StopPositionCalculation();
            StopCar();
        }
    }



    void StopCar()
    {
        rigidbody.isKinematic = true;
    }

    public bool GetResetButtonState()
    {
        return true;// reset button always visible;
    }

    private void CheckPlayerIsStuck()
    {
        // High front-wheel RPM at low speed (below 10 in CurrentSpeed units) is read as wheels
        // spinning in place.
        if (CurrentRPM > 3000 && CurrentSpeed < 10)
        {
            isReset = true;
        }
        else
        {
            isReset = false;
        }
    }

    public void SetBrake(bool _val)
    {
        isBrake = _val;
    }

    public void ResetPlayerCar()
    {
        // Resets are ignored while the game is paused.
        if (Time.timeScale == 0)
        {
            return;
        }

        // A reset is allowed at most once every 3 seconds; it moves the car onto the pose of its
        // current target waypoint with zero velocity.
        if (Time.time - resetTime > 3)
        {
            resetTime = Time.time;
            rigidbody.velocity = Vector3.zero;

            Transform waypoint = Targets[TargetNumber];
            transform.position = waypoint.position;
            transform.rotation = waypoint.rotation;
        }
    }

    /// <summary>
    /// Base power depends on the saved scene index, plus a turbo bonus of 80, or 150 on EGYPT
    /// levels.
    /// </summary>
    private int SetCarPower()
    {
        currentSceneIndex = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
        if (currentSceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY || currentSceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_NIGHT)
        {
            return 55 + ( isTurbo ? 80 : 0 );
        }
        else if ( currentSceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_DAY || currentSceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_NIGHT )
        {
            return 72 + ( isTurbo ? 80 : 0 );
        }
        else if ( currentSceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_DAY || currentSceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT )
        {
            return 78 + ( isTurbo ? 150 : 0 );
        }
        else
        {
            return 65 + ( isTurbo ? 80 : 0 );
        }
    }


    private void updateLapTriggerList(int currentWayPointNo)
    {
        try
        {
            // If the waypoint count is below noOfTriggerPerLap, the divisor is 0; the modulo then
            // throws and the catch skips the update.
            if (!waypointManager.isWrongway && currentWayPointNo % waypointDistancePerTrigger == 0 && !lapTriggerList.Contains(currentWayPointNo))
            {
                lapTriggerList.Add(currentWayPointNo);
            }
        }
        catch
        {
        }
    }

    private void clearLapTriggerList()
    {
        lapTriggerList.Clear();
    }




    void FixedUpdate () 
    {
        if (isRaceFinished)
        {
            return;
        }

        updateLapTriggerList(TargetNumber);

        // Lap 1, target 5 and DistanceToTarget 0.4 give 5 + 1 + 0.4 + 1000 = 1006.4; each lap adds
        // 1000, which outweighs a waypoint step.
        DefeatedDistance = TargetNumber + 1 + DistanceToTarget + currentLap * 1000;

        // The Counter text is empty once the start countdown is over.
        if (optionsComponent && optionsComponent.Counter == string.Empty)
        {
            if (startTime == 0.0f)
            {
                startTime = Time.time;
            }
            gameObject.GetComponentInChildren<RacerDetails>().UpdateLapTime(Time.time - startTime, currentLap);
            // Another player's car (tagged AI in Start) stays kinematic, moved by its owner's stream.
            if (gameObject.tag != "AI")
                rigidbody.isKinematic = false;

            // At 30 units from the target with spacing 100, this gives 0.7; it goes negative
            // beyond the spacing.
            DistanceToTarget = 1 - (Vector3.Distance(Targets[TargetNumber].position, transform.position) / waypointsDistance);
            CheckPlayerIsStuck();

            WheelHit hit;
            // trackName is set only when both rear wheels touch colliders with the same name;
            // otherwise it becomes "xx".
            if (BLW.GetGroundHit(out hit))
            {
                rearLeftTrackName = hit.collider.name;
            }
            else
            {
                rearLeftTrackName = "xx";
                trackName = "xx";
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
            EngineController();
            CheckIsRaceFinished();
            SteeringController();

            // The waypoint is read after the engine and finish checks, so the checkpoint list and
            // score above use the previous step's target.
            TargetNumber = waypointManager.GetCurrentWayPoint();
            
            // A lap counts only when moving forward, with all checkpoints recorded and the last
            // waypoint reached; the lap timer then restarts.
            if(!waypointManager.isWrongway && lapTriggerList.Count >=noOfTriggerPerLap && TargetNumber >= Targets.Length - 1)
            {
                clearLapTriggerList();
                TargetNumber = 0;
                currentLap++;

                startTime = 0.0f;
            }
        }
	}

    void EngineController()
    {
        FLW.brakeTorque = 7;
        FRW.brakeTorque = 7;
        BLW.brakeTorque = 7;
        BRW.brakeTorque = 7;
        // CurrentSpeed is twice the speed in metres per second, and CurrentRPM is ten times the
        // average front-wheel RPM.
        CurrentSpeed = rigidbody.velocity.magnitude * 2;
        rigidbody.centerOfMass = new Vector3(0, -1.5f, 0);
        // Drag grows with speed: at 50 m/s it is 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude / 250;
        CurrentRPM = (FLW.rpm + FRW.rpm) / 2 * 10;
 
        
        float torque = 0;
        if (isBrake)
        {
            // Integer math: at the first tracks' power, 55 * 8 / 10 = 44, so torque is about -44
            // minus speed/10 minus 4 when braking, and +44 minus the same terms otherwise.
            torque = Power * SpeedLevel / 10 * -1 - (CurrentSpeed / 10) - ResistanceLevel;
        }
        else
        {
			torque = Power * SpeedLevel / 10 * 1 - (CurrentSpeed / 10) - ResistanceLevel;	
        }


        FLW.motorTorque = torque;
        FRW.motorTorque = torque;



        SteerValue = FLW.steerAngle;
    }

    void SteeringController()
    {

        // The steering limit shrinks by 1.2 degrees per m/s from 55: at 40 m/s it is 7, and at 45
        // m/s it would be 1, which is raised to 3.
        SteerLimit = 55 + (rigidbody.velocity.magnitude) * -1.2f;
        if(SteerLimit <2)
        {
            SteerLimit = 3;
        }

        // Tilt steering is set first; a joystick status of 1 or 2 then overrides it with the left
        // stick.
        FLW.steerAngle = SteerLimit * Input.acceleration.x;
        FRW.steerAngle = SteerLimit * Input.acceleration.x;

        if (joystickController)
        {
            int joystickStatus = joystickController.GetJoystickStatus();
            if (joystickStatus == 1 || joystickStatus == 2)
            {
                FLW.steerAngle = SteerLimit * joystickController.GetLeftStickX() ;
                FRW.steerAngle = SteerLimit * joystickController.GetLeftStickX() ;
            }    
        }

    }

    public void ApplyTurbo()
    {
        isTurbo = true;
        // Power is not recomputed here, so with base 55 the torque term becomes 55 * 13 / 10 = 71
        // instead of 44.
        SpeedLevel = 13;

    }

    public void DisableTurbo()
    {
        isTurbo = false;
        SpeedLevel = 8;
        Power = SetCarPower();
    }
}
