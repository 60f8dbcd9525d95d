/*
 * Keeps one gamepad reader alive across scene loads: Start records the first joystick Unity
 * reports, and each frame after that Update reads fixed button numbers and named axes into one
 * NVIDIASHIELDPAD snapshot. Buttons are copied as held states and sticks as raw values, while the
 * d-pad and brake axes are split by sign into paired flags. HandlePressedKeys then turns the
 * snapshot into pause, player reset and brake calls on tagged scene objects, and logs every active
 * input. Start creates mPadData, so nothing can be read before Start has run.
 */
using UnityEngine;
using System;


/// <summary>
/// Plain input snapshot that each read overwrites in full; paired flags such as left/right or
/// lBrakeUp/lBrakeDown come from the sign of one axis, so both flags of a pair are never true
/// together.
/// </summary>
public class NVIDIASHIELDPAD
{
    public bool butX, butY, butA, butB;

    public float leftStickX, leftStickY;
    public float rightStickX, rightStickY;
    public bool left, right;
    public bool up, down;
    public bool leftTrigger, rightTrigger;
    public float leftBottom, rightBottom;
    public bool leftTop, rightTop;
    public bool rBrakeUp, rBrakeDown;
    public bool lBrakeUp, lBrakeDown;
}

public class NVIDIAShieldController : MonoBehaviour
{

    string[] padNames;
    int padCount = 0;
    /// <summary>
    /// Stays empty when no joystick has been seen, and that keeps Update from reading.
    /// </summary>
    string mPadName = "";

    /// <summary>
    /// A reported name counts as known if it contains any of these entries.
    /// </summary>
    string[] mPADS = { "NVIDIA Corporation NVIDIA Controller v01", "Controller (Wireless Gamepad F710)" };

    NVIDIASHIELDPAD mPadData;

    ScreenState currentScreen = ScreenState.NONE;

    void Awake()
    {
        // Keeps this component and the pad name it recorded when a new scene loads, so Start does
        // not run again for each scene.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        currentScreen = ScreenState.NONE;
        GetJoystickStatus();
        mPadData = new NVIDIASHIELDPAD();
    }

    /// <summary>
    /// This is a substring test, so a reported name with extra text around a listed entry still
    /// matches.
    /// </summary>
    bool KnownPad()
    {
        bool isKnown = false;
        for (int i = 0; i < mPADS.Length; i++)
        {
            if (mPadName.Contains(mPADS[i]))
                isKnown = true;
        }
        return isKnown;
    }

    /// <summary>
    /// Returns 0 with no joystick, 2 when the first joystick's name matches no entry of mPADS, and
    /// 1 when it does match; only the first of several pads is used. With no joystick, mPadName
    /// keeps whatever an earlier call stored.
    /// </summary>
    public int GetJoystickStatus()
    {
        padNames = Input.GetJoystickNames();
        padCount = padNames.Length;
        if (padCount != 0)
        {
            Logmanager.AddToLog("PadController:Connected controller count: " + padCount);
            Logmanager.AddToLog("PadController:Using First Connected: " + padNames[0]);

            mPadName = padNames[0];
        }
        else
        {
            Logmanager.AddToLog("No controllers connected");
            return 0;
        }

        if (!KnownPad())
            return 2;

        return 1;
    }

    /// <summary>
    /// Each axis name must be defined in Unity's Input settings. The button strings are Unity's
    /// built-in names, which read that button number on any connected joystick.
    /// </summary>
    void readSHIELDPAD()
    {
        mPadData.butX = Input.GetButton("joystick button 2") ? true : false; // X
        mPadData.butY = Input.GetButton("joystick button 3") ? true : false; // Y
        mPadData.butA = Input.GetButton("joystick button 0") ? true : false; // A
        mPadData.butB = Input.GetButton("joystick button 1") ? true : false; // B
        mPadData.leftTrigger = Input.GetButton("joystick button 13") ? true : false; // Left Trigger Button
        mPadData.rightTrigger = Input.GetButton("joystick button 14") ? true : false; // Right Trigger Button
        mPadData.leftTop = Input.GetButton("joystick button 6") ? true : false;
        mPadData.rightTop = Input.GetButton("joystick button 7") ? true : false;

        mPadData.leftStickX = Input.GetAxis("Joy1 Axis 1"); // leftStickX
        mPadData.leftStickY = Input.GetAxis("Joy1 Axis 2"); // leftStickY
        mPadData.rightStickX = Input.GetAxis("Joy1 Axis 3"); // rightStickX
        mPadData.rightStickY = Input.GetAxis("Joy1 Axis 4"); // rightStickY

        // The d-pad arrives as one axis for each direction pair: for example, dpadX = -1 sets left
        // and clears right, and 0 clears both.
        float dpadX = Input.GetAxis("Joy1 Axis 5"); // left right : Axis 
        mPadData.left = dpadX < 0 ? true : false;
        mPadData.right = dpadX > 0 ? true : false;

        float dpadY = Input.GetAxis("Joy1 Axis 6"); // up down :: axis 
        mPadData.up = dpadY < 0 ? true : false;
        mPadData.down = dpadY > 0 ? true : false;

        mPadData.leftBottom = Input.GetAxis("Joy1 Axis 7"); // left bottom ::
        mPadData.rightBottom = Input.GetAxis("Joy1 Axis 8"); // right bottom

        //// BRAKES
        float rightBrakeAxis = Input.GetAxis("Joy1 Axis 9");
        // Each brake axis becomes two flags by sign: 0.5 sets rBrakeUp only, -0.5 sets rBrakeDown
        // only, and 0 sets neither.
        mPadData.rBrakeDown = rightBrakeAxis < 0 ? true : false;
        mPadData.rBrakeUp = rightBrakeAxis > 0 ? true : false;

        float leftBrakeAxis = Input.GetAxis("Joy1 Axis 10");
        mPadData.lBrakeDown = leftBrakeAxis < 0 ? true : false;
        mPadData.lBrakeUp = leftBrakeAxis > 0 ? true : false;
        // Actions run straight after the snapshot is filled, so they always see this frame's
        // values.
        HandlePressedKeys();
    }

    void Update()
    {
        // No reading happens until a pad name has been recorded.
        if (mPadName.Length > 1)
        {
            if (mPadName.Contains(mPADS[0]))
            {
                readSHIELDPAD();
            }
            else
            { readSHIELDPAD(); }
        }
    }

    /// <summary>
    /// This acts on held state, so PauseGame and ResetPlayer are called on every frame that B or Y
    /// stays down, not once per press.
    /// </summary>
    void HandlePressedKeys() // For NVIDIA Shield controller  
    {

        if (mPadData.butB)
        {
            PauseGame();
        }

        if (mPadData.butY)
        {
            ResetPlayer();
        }

        // An up value on either brake wins over a down value; when both brake axes are at zero,
        // SetBrake is not called in that frame.
        if (mPadData.lBrakeUp || mPadData.rBrakeUp)
        {
            SetBrake(true);
            Logmanager.AddToLog("lBrakeUp =" + mPadData.lBrakeUp + "    rBrakeUp =" + mPadData.rBrakeUp);
        }
        else if (mPadData.lBrakeDown || mPadData.rBrakeDown)
        {
            SetBrake(false);
        }



        // For NVIDIA_CORPORATION_NVIDIA_CONTROLLER_V01
        if (mPadData.butX)
        {
            Logmanager.AddToLog("joystick button 3 Pressed");
        }

        if (mPadData.butY)
        {
            Logmanager.AddToLog("joystick button 4 Pressed");
        }

        if (mPadData.butA)
        {
            Logmanager.AddToLog("joystick button 0 Pressed");
        }

        if (mPadData.butB)
        {
            Logmanager.AddToLog("joystick button 1 Pressed");
        }

        if (mPadData.leftTrigger)
        {
            Logmanager.AddToLog("joystick button 13 Pressed");
        }

        if (mPadData.rightTrigger)
        {
            Logmanager.AddToLog("joystick button 14 Pressed");
        }

        // Stick values are logged whenever they are nonzero, so a stick resting slightly off
        // centre logs on every frame.
        if (mPadData.leftStickX < 0)
        {
            Logmanager.AddToLog("X axis Pressed =" + mPadData.leftStickX);
        }
        else if (mPadData.leftStickX > 0)
        {
            Logmanager.AddToLog("X axis Pressed =" + mPadData.leftStickX);
        }

        if (mPadData.leftStickY < 0)
        {
            Logmanager.AddToLog("Y axis Pressed= " + mPadData.leftStickY);
        }
        else if (mPadData.leftStickY > 0)
        {
            Logmanager.AddToLog("Y axis Pressed= " + mPadData.leftStickY);
        }

        if (mPadData.rightStickX < 0)
        {
            Logmanager.AddToLog("3rd axis Pressed =" + mPadData.rightStickX);
        }
        else if (mPadData.rightStickX > 0)
        {
            Logmanager.AddToLog("3rd axis Pressed =" + mPadData.rightStickX);
        }

        if (mPadData.rightStickY < 0)
        {
            Logmanager.AddToLog("4th axis Pressed=" + mPadData.rightStickY);
        }
        else if (mPadData.rightStickY > 0)
        {
            Logmanager.AddToLog("4th axis Pressed=" + mPadData.rightStickY);
        }

        if (mPadData.leftBottom < 0)
        {
            Logmanager.AddToLog("7th axis Pressed=" + mPadData.leftBottom);
        }

        if (mPadData.rightBottom < 0)
        {
            Logmanager.AddToLog("8th axis Pressed =" + mPadData.rightBottom);
        }



        if (mPadData.left)
        {
            Logmanager.AddToLog("5th axis < 0 Pressed");
        }

        if (mPadData.right)
        {
            Logmanager.AddToLog("5th axis > 0 Pressed");
        }
        if (mPadData.up)
        {
            Logmanager.AddToLog("6th axis < 0 Pressed");
        }

        if (mPadData.down)
        {
            Logmanager.AddToLog("6th axis > 0 Pressed");
        }


        if (mPadData.rBrakeUp)
        {
            Logmanager.AddToLog("9th axis < 0 Pressed");
        }

        if (mPadData.rBrakeDown)
        {
            Logmanager.AddToLog("9th axis > 0 Pressed");
        }
        if (mPadData.lBrakeUp)
        {
            Logmanager.AddToLog("10th axis < 0 Pressed");
        }

        if (mPadData.lBrakeDown)
        {
            Logmanager.AddToLog("10th axis > 0 Pressed");
        }

    }

    void ResumeGame()
    {
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Records the pause screen for BackButton and tells the HUD on the GameController-tagged
    /// object to show its menu.
    /// </summary>
    void PauseGame()
    {
        currentScreen = ScreenState.PAUSESCREEN;
        GameObject.FindWithTag("GameController").GetComponent<HUD>().SetIsMenu(true);
    }

    /// <summary>
    /// Any screen state other than PAUSESCREEN is ignored.
    /// </summary>
    void BackButton()
    {
        switch (currentScreen)
        {
            case ScreenState.PAUSESCREEN:
                ResumeGame();
                break;
        }
    }

    /// <summary>
    /// Both player actions look up the Player-tagged object on each call.
    /// </summary>
    void ResetPlayer()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>().ResetPlayerCar();
    }

    void SetBrake(bool val)
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>().SetBrake(val);
    }

    /// <summary>
    /// Returns the value from the latest read, which is 0 before the first read.
    /// </summary>
    public float GetLeftStickX()
    {
        return mPadData.leftStickX;
    }
}
