/*
 * Keeps a persistent preview camera and clones of the prefab array for one object type, and
 * answers name, count and unlock queries from the prefab arrays. Start stores the static instance
 * and initialises every prefab's properties. SetObjectType clones an array under this object once,
 * then SetActive shows and spins one clone at the origin. ClearObject destroys the clones, at
 * once, after a delay, or while a level loads, so the next SetObjectType builds them again.
 */
using UnityEngine;

public class Menu_Objects_Manager : MonoBehaviour {

    public enum OBJECTTYPE{
        CHARIOTEERS,
        CHARIOTS,
        HORSES,
        MULTIPLAYER_CHARIOTS,
        NONE
    }
    /// <summary>
    /// Static and shared by every caller; Update reads it to size the preview camera.
    /// </summary>
    public static OBJECTTYPE currentObjectType = OBJECTTYPE.NONE;
    int previousIndex = -1;
    public GameObject[] Charioteers;
    public GameObject[] Chariots;
    public GameObject[] Horses;
    public GameObject[] Multiplayer_chariots;
    /// <summary>
    /// Indexed like the source array; entries test false once ClearObject destroys their objects.
    /// </summary>
    GameObject[] clones;

    public static Menu_Objects_Manager _instance;
    
    void Start()
    {
        _instance = this;
        // This object and its cloned children survive scene loads, so ClearObject has to remove
        // the clones itself.
        DontDestroyOnLoad(gameObject);
        ItemManagerStart();
    }

    public void EnableCamera()
    {
        // The main camera is turned off before this object's camera is turned on, so only the
        // preview renders.
        if (Camera.main && Camera.main.enabled)
        {
            Camera.main.enabled = false;
        }
        gameObject.GetComponent<Camera>().enabled = true;
    }

    void DisableCamera()
    {
        if (Camera.main && !Camera.main.enabled)
        {
            Camera.main.enabled = true;
        }
        gameObject.GetComponent<Camera>().enabled = false;
    }

    /// <summary>
    /// Each prefab's properties are initialised before any unlock or name query; a prefab without
    /// that component throws here.
    /// </summary>
    void ItemManagerStart()
    {
        for (int i = 0; i < Chariots.Length; i++)
        {
            Chariots[i].GetComponent<ChariotProperties>().baseStart();
        }

        for (int i = 0; i < Horses.Length; i++)
        {
            Horses[i].GetComponent<HorseProperties>().baseStart();
        }

        for (int i = 0; i < Charioteers.Length; i++)
        {
            Charioteers[i].GetComponent<CharioteerProperties>().baseStart();
        }
    }

    void Update()
    {
        // This runs on every frame of a load, clearing the clones so they are rebuilt on the next
        // selection.
        if (Application.isLoadingLevel)
        {
            ClearObject();
        }

        // Multiplayer chariots get a wider view: 2.62 against 2.01 for every other type.
        if (currentObjectType == OBJECTTYPE.MULTIPLAYER_CHARIOTS)
        {
            gameObject.GetComponent<Camera>().orthographicSize = 2.62f;
        }
        else
        {
            gameObject.GetComponent<Camera>().orthographicSize = 2.01f;
        }
    }

    /// <summary>
    /// Sets the type of the object.
    /// </summary>
    /// <param name="_type">Type.</param>
    public void SetObjectType(OBJECTTYPE _type, int index)
    {
        // With no children the type is stored and cloned; previousIndex is set first, so the check
        // below does not show the same index again. While clones exist a new type is not applied,
        // only a new index.
        if (gameObject.transform.childCount == 0)
        {
            currentObjectType = _type;
            previousIndex = index;
            InstantiateObject(currentObjectType);
            SetActive(index);
        }
        if (previousIndex != index)
        {
            previousIndex = index;
            SetActive(index);
        }
    }

    void SetActive( int _index)
    {
        EnableCamera();
        // Every clone is hidden and loses its spinner; the truth check skips clones that
        // ClearObject destroyed.
        for (int i = 0; i < clones.Length; i++)
        {
            if (clones[i])
            {
                clones[i].SetActive(false);
                Destroy(clones[i].GetComponent("RotateObject"));
            }
        }

        // An index outside clones throws, and the empty catch leaves every clone hidden.
        try
        {
            // The added RotateObject spins the clone from the rotation it has when enabled.
            if (!clones[_index].activeInHierarchy)
            {
                clones[_index].transform.position = Vector3.zero;
                clones[_index].SetActive(true);
                clones[_index].AddComponent(typeof(RotateObject));
            }
        }
        catch
        {

        }
    }

    GameObject[] GetObjectForCurrentType(OBJECTTYPE _type)
    {
        switch (_type)
        {
            case OBJECTTYPE.CHARIOTEERS:
                return Charioteers;
            case OBJECTTYPE.CHARIOTS:
                return Chariots;
            case OBJECTTYPE.HORSES:
                return Horses;
            case OBJECTTYPE.MULTIPLAYER_CHARIOTS:
                return Multiplayer_chariots;
            default:
                return Chariots;   
        }        
    }

    void InstantiateObject(OBJECTTYPE _type)
    {
        GameObject[] tempArr = GetObjectForCurrentType(_type);
        // Clones start hidden and parented here, which is how ClearObject finds them.
        clones = new GameObject[tempArr.Length];
        for (int i = 0; i < tempArr.Length; i++)
        {
            GameObject tempGameObject = Instantiate(tempArr[i]) as GameObject;
            tempGameObject.transform.parent = gameObject.transform;
            tempGameObject.SetActive(false);
            clones[i] = tempGameObject;
        }
    }
    void ClearObject()
    {
        if (gameObject.transform.childCount > 0)
        {

            // Destroy takes effect at the end of the frame, so childCount stays nonzero until
            // then.
            foreach (Transform t in gameObject.transform)
            {
                Destroy(t.gameObject);
            }
        }
        if (clones != null && clones.Length > 0)
        {
        }
    }
    public int GetSelectedTypeLength( OBJECTTYPE _type)
    {
        switch (_type)
        {
            case OBJECTTYPE.CHARIOTEERS:
                return Charioteers.Length;
            case OBJECTTYPE.CHARIOTS:
                return Chariots.Length;
            case OBJECTTYPE.HORSES:
                return Horses.Length;
            case OBJECTTYPE.MULTIPLAYER_CHARIOTS:
                return Multiplayer_chariots.Length;
            default:
                // NONE reports the charioteer count, while GetObjectForCurrentType falls back to
                // the chariots.
                return Charioteers.Length;
        }     
    }

    public void DisableComponent()
    {
        ClearObject();
    }

    public void DisableComponent(float _time)
    {
        // Invoke finds ClearObject by name, so renaming that method breaks this call without a
        // compile error.
        Invoke("ClearObject", _time);
    }

    public bool GetUnLock(OBJECTTYPE _type, int _index)
    {
        // Every type other than chariots and horses reports locked.
        bool isUnlocked = false;
        if (_type == OBJECTTYPE.CHARIOTS)
        {
            isUnlocked = Chariots[_index].gameObject.GetComponent<ChariotProperties>().GetUnLockStatusOfChariot();
        }
        else if (_type == OBJECTTYPE.HORSES)
	    {
            isUnlocked = Horses[_index].gameObject.GetComponent<HorseProperties>().GetUnLockStatusOfHorses();
	    }
        return isUnlocked;
    }

    int GetIndexOfLockedChariot()
    {
        for (int i = 0; i < Chariots.Length; i++)
        {
            if (!Chariots[i].GetComponent<ChariotProperties>().GetUnLockStatusOfChariot()){
                return i;
            }
        }
        // A result of 0 means either the first chariot is locked or none is, so UnLockChariot then
        // acts on the first chariot.
        return 0;
    }

    int GetIndexOfLockedHorse()
    {
        for (int i = 0; i < Horses.Length; i++)
        {
            if (!Horses[i].GetComponent<HorseProperties>().GetUnLockStatusOfHorses())
            {
                return i;
            }
        }
        return 0;
    }

    void UnLockChariot()
    {        
        int lockedIndex = GetIndexOfLockedChariot();
        if (Chariots[lockedIndex] != null)
        {
            Chariots[lockedIndex].GetComponent<ChariotProperties>().UnLockChariot();
        }
    }

    void UnLockHorse()
    {
        int lockedIndex = GetIndexOfLockedHorse();
        if (Horses[lockedIndex] != null)
        {
            Horses[lockedIndex].GetComponent<HorseProperties>().UnLockHorse();
        }
    }

    public bool CheckChariotIsUnLocked(string _levelName)
    {
        // With no chariot for the level the result stays true. A match returns its status from
        // before the unlock below, so a locked chariot reports false once; with several matches
        // the last one decides.
        bool isUnlocked = true;
        for (int i = 0; i < Chariots.Length; i++)
        {
            if (_levelName == Chariots[i].GetComponent<ChariotProperties>().GetLevelName())
            {
                isUnlocked = Chariots[i].GetComponent<ChariotProperties>().GetUnLockStatusOfChariot();
                if (!isUnlocked)
                {
                    Chariots[i].GetComponent<ChariotProperties>().UnLockChariot();
                }
            }        
        }
        return isUnlocked;
    }

    public bool CheckHorseIsUnLocked(string _levelName)
    {
        // Unlike the chariot check, a level with no matching horse gives false.
        bool isUnlocked = false;
        for (int i = 0; i < Horses.Length; i++)
        {
            if (_levelName == Horses[i].GetComponent<HorseProperties>().GetLevelName())
            {
                isUnlocked = Horses[i].GetComponent<HorseProperties>().GetUnLockStatusOfHorses();
                if (!isUnlocked)
                {
                    Horses[i].GetComponent<HorseProperties>().UnLockHorse();
                }
                
            }
        }
        return isUnlocked;
    }

    public string GetObjectName(int _index, OBJECTTYPE _type)
    {
        switch (_type)
        {
            case OBJECTTYPE.CHARIOTEERS:
                return Charioteers[_index].GetComponent<CharioteerProperties>().GetName();
            case OBJECTTYPE.CHARIOTS:
                return Chariots[_index].GetComponent<ChariotProperties>().GetName();
            case OBJECTTYPE.HORSES:
                return Horses[_index].GetComponent<HorseProperties>().GetName();
            default:
                // Multiplayer chariots and NONE have no name lookup and get this fixed string.
                return "Test";
        }
    }
}
