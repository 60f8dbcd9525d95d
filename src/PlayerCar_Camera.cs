/*
 * Follows a target from behind at a set distance and chooses the sky, fog and far clip distance
 * for the current level. Start first turns the camera off in the main menu for level indices up to
 * 3, or when the networked car belongs to another player. It then applies the level view from
 * saved preferences: ApplyLevelView picks the pitch and skybox from the saved scene index, and
 * SetCameraViewDistance picks the view range. Each frame, Update smooths only the yaw and places
 * the camera on an orbit around the target.
 */
using UnityEngine;

public class PlayerCar_Camera : MonoBehaviour
{
    public Transform target;
    public float xAngle;
    /// <summary>
    /// Velocity state that SmoothDampAngle carries between frames; it must persist across Update
    /// calls for the smoothing to work.
    /// </summary>
    public float yVelocity;
    public float zAngle;
    public Material[] skyBoxMaterials;
    public float smooth = 0.3f;
    public float distance = 7;

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        if (GetComponent<Skybox>())
        {
            Destroy(GetComponent<Skybox>());
        }

        // In the main menu with a low level index, this object stops here and ApplyLevelView is
        // skipped.
        if (CWConstants.currentLevel == CWConstants.SCENE_ENUM.MAIN_MENU && LevelInfo.instance.selectedLevelidx <= 3)
        {
            gameObject.SetActive(false);
            Debug.Log(" MainMenu Termiation in PlayerCar Camera ");
            return;
        }
        else
        {
            if (CWConstants.gameMode == "MULTIPLAYER")
            {
                if (gameObject.transform.root.GetComponent<PhotonView>())
                {
                    // A camera on another player's car is deactivated, but execution still falls
                    // through to ApplyLevelView below.
                    if (gameObject.transform.root.GetComponent<PhotonView>().isMine == false)
                    {
                        Debug.Log(" photonview is not mine in PlayerCar Camera ");
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    Debug.Log("PhotonView is Missing");
                }
            }

        }

        ApplyLevelView();
    }

    void EnableFog()
    {
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogStartDistance = 125;
        RenderSettings.fogEndDistance = 340.0f;
        RenderSettings.fogDensity = 0.01f;
    }


    void DisableFog()
    {
        RenderSettings.fog = false;
    }

    void EnableBloom()
    {
    }

    /// <summary>
    /// skyBoxMaterials needs at least three entries: 0 for ordinary day, 1 for night, 2 for
    /// GREECE_DAY.
    /// </summary>
    void SetSkyBox(bool isDay)
    {
        if (isDay)
        {
            if (CWConstants.currentLevel == CWConstants.SCENE_ENUM.GREECE_DAY)
            {
                gameObject.GetComponent<Skybox>().material = skyBoxMaterials[2];
            }
            else
            {
                gameObject.GetComponent<Skybox>().material = skyBoxMaterials[0];
            }
        }
        else
        {
            gameObject.GetComponent<Skybox>().material = skyBoxMaterials[1];
        }
    }

    void ApplyLevelView()
    {
        // An even saved scene index is treated as night and an odd one as day; HELVETIA levels get
        // a slightly lower pitch (6 instead of 8).
        int sceneIndex = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
        if (sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY || sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_NIGHT)
        {
            xAngle = 6;
        }
        else
        {
            xAngle = 8;
        }
        if (sceneIndex % 2 == 0)
        {
            SetSkyBox(false);
            DisableFog();
            // The range is chosen from the selected level index, not from the saved scene index
            // read above.
            SetCameraViewDistance(false, LevelInfo.instance.selectedLevelidx);
        }
        else
        {
            SetSkyBox(true);
            SetCameraViewDistance(true, LevelInfo.instance.selectedLevelidx);
        }
    }

    void SetCameraViewDistance(bool isDay, int _sceneIndex)
    {
        // Without the saved preference, the far clip plane keeps its scene value.
        if (PlayerPrefs.HasKey("IS_MAX_VIEW_DISTANCE"))
        {
            // A value of 1 means maximum range: EGYPT_DAY 9000, HELVETIA_DAY 4000, GREECE_DAY and
            // GAUL_DAY 1500, any other level 2500.
            if (PlayerPrefs.GetInt("IS_MAX_VIEW_DISTANCE") == 1)
            {
                if (_sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY)
                {
                    DisableFog();
                }

                if (_sceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_DAY)
                {
                    SetCameraFarClipPlane(9000);
                }
                else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY)
                {
                    SetCameraFarClipPlane(4000);
                }
                else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.GREECE_DAY)
                {
                    SetCameraFarClipPlane(1500);
                }
                else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_DAY)
                {
                    SetCameraFarClipPlane(1500);
                }
                else
                {
                    SetCameraFarClipPlane(2500);
                }
            }
            else
            {
                // Normal range: day levels not listed here keep the current far clip, and every
                // night level gets 3400.
                if (isDay)
                {
                    if (_sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY)
                    {
                        SetCameraFarClipPlane(2500);
                    }
                    else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.EGYPT_DAY)
                    {
                        SetCameraFarClipPlane(4000);
                    }
                    else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.GREECE_DAY)
                    {
                        SetCameraFarClipPlane(600);
                    }
                    else if (_sceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_DAY)
                    {
                        SetCameraFarClipPlane(800);
                    }
                }
                else
                {
                    SetCameraFarClipPlane(3400);
                }
            }
        }
    }

    void SetCameraFarClipPlane(int _val)
    {
        gameObject.GetComponent<Camera>().farClipPlane = _val;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the yaw follows the target, lagging by about smooth seconds; pitch and roll come
        // from fixed fields, so the camera does not tilt with the car.
        float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
        Vector3 position = target.position;
        // With xAngle 8, angle 0 and distance 7, the offset (0,0,-7) rotated 8 degrees about x is
        // about (0, 0.97, -6.93), so the camera sits roughly one unit above and seven behind the
        // target.
        position += Quaternion.Euler(xAngle, angle, zAngle) * new Vector3(0f, 0f, -distance);
        transform.position = position;
        transform.LookAt(target);
    }
}
