/*
 * Sets up a single-player race. Start disables the component in multiplayer; otherwise CustomStart
 * records the level and builds shuffled index lists of charioteers, chariots and horses that leave
 * out the player's choices. SetPlayer then gets or creates the player racer, fits it with the
 * parts stored in PlayerPrefs and places it at the last spawn transform. In championship mode,
 * SetAI fills the spawn transforms between the first and last with computer racers built from the
 * shuffled lists. For each listed mode, PositionInRace and HUD on the GameController object are
 * started afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceManager : MonoBehaviour
{
    public GameObject[] playerChariots;
    public GameObject[] Horses;
    public GameObject[] Charioteers;
    public GameObject[] AIChariots;
    public string playerCarName;
    public GameObject PlayerPrefab;
    public GameObject AIPrefab;
    public GameObject SpawnPoint;
    Transform[] _SpawnPos;
    public GameObject[] AIArray;
    List<int> charioteerRandomNumbers;
    List<int> chariotRandomNumbers;
    List<int> horseRandomNumbers;
    Menu_Objects_Manager menuObjectsManager;

    /// <summary>
    /// Shuffles the list in place: Random.Range with ints excludes its upper bound, so j runs from
    /// index to count - 1 and each entry is swapped with itself or a later one.
    /// </summary>
    void RandomizeList(ref List<int> targetList)
    {
        int count = targetList.Count;
        for (int index = 0; index < count; index++)
        {
            int j = Random.Range(index, count);
            int swapValue = targetList[j];
            targetList[j] = targetList[index];
            targetList[index] = swapValue;
        }
    }

    void Start()
    {
        if (CWConstants.gameMode == "MULTIPLAYER")
        {
            this.enabled = false;
        }
        else
        {
            CustomStart();
        }
    }

    void CustomStart()
    {
        // Outside time trials, the index of the level being loaded is saved as PREVIOUSLEVEL.
        if (CWConstants.gameMode != "TIMETRIAL")
        {
            if (!PlayerPrefs.HasKey("PREVIOUSLEVEL"))
            {
                PlayerPrefs.SetInt("PREVIOUSLEVEL", PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME"));
            }
            else
            {
                PlayerPrefs.SetInt("PREVIOUSLEVEL", PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME"));
            }
        }
        // Keeps the device screen from dimming during the race.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        charioteerRandomNumbers = new List<int>();
        chariotRandomNumbers = new List<int>();
        horseRandomNumbers = new List<int>();
        menuObjectsManager = GameObject.FindWithTag("MenuItem").GetComponent<Menu_Objects_Manager>();
        // Each list holds every index except the player's pick, so computer racers never reuse the
        // player's charioteer or horse. The chariot list indexes AIChariots but leaves out the
        // index the player chose from playerChariots.
        CreateList(ref charioteerRandomNumbers, Charioteers.Length, PlayerPrefs.GetInt("charioteer"));
        CreateList(ref chariotRandomNumbers, AIChariots.Length, PlayerPrefs.GetInt("chariot"));
        CreateList(ref horseRandomNumbers, Horses.Length, PlayerPrefs.GetInt("horse"));
        // GetComponentsInChildren includes SpawnPoint's own transform at index 0, so SetPlayer
        // uses the last entry and SetAI the entries between; inactive children are left out.
        _SpawnPos = SpawnPoint.GetComponentsInChildren<Transform>(false);
        StartCoroutine(SetPlayer());
        // The mode setting is stored under a key named after the mode itself; only
        // STARTCHAMPIONSHIP adds computer racers.
        if (PlayerPrefs.HasKey(CWConstants.gameMode))
        {
            if (PlayerPrefs.GetString(CWConstants.gameMode) == "STARTCHAMPIONSHIP")
            {
                SetAI();
                GameObject.FindWithTag("GameController").GetComponent<PositionInRace>().CustomStart();
                GameObject.FindWithTag("GameController").GetComponent<HUD>().CustomStart();
            }
            else if (PlayerPrefs.GetString(CWConstants.gameMode) == "TIMETRIAL")
            {
                GameObject.FindWithTag("GameController").GetComponent<PositionInRace>().CustomStart();
                GameObject.FindWithTag("GameController").GetComponent<HUD>().CustomStart();
            }
            else if (PlayerPrefs.GetString(CWConstants.gameMode) == "TURNBASED")
            {
                GameObject.FindWithTag("GameController").GetComponent<PositionInRace>().CustomStart();
                GameObject.FindWithTag("GameController").GetComponent<HUD>().CustomStart();
            }
        }
    }

    /// <summary>
    /// Example: _length 5 and _ignoreItem 2 give 0, 1, 3, 4 in shuffled order; an _ignoreItem
    /// outside the range keeps all _length indices.
    /// </summary>
    void CreateList(ref List<int> _list, int _length, int _ignoreItem)
    {
        for (int index = 0; index < _length; index++)
        {
            if (_ignoreItem != index)
            {
                _list.Add(index);
            }
        }
        RandomizeList(ref _list);
    }

    /// <summary>
    /// Passes its result to the callback instead of returning it. In MULTIPLAYER it checks every
    /// 0.1 s until a Player-tagged object exists; otherwise it clones PlayerPrefab. With no setting
    /// stored for the mode, it passes null.
    /// </summary>
    IEnumerator FindOrCreatePlayer(System.Action<GameObject> result)
    {
        GameObject _playerTemp = null;
        if (PlayerPrefs.HasKey(CWConstants.gameMode))
        {
            if (PlayerPrefs.GetString(CWConstants.gameMode) == "MULTIPLAYER")
            {
                while (true)
                {
                    if (GameObject.FindWithTag("Player"))
                    {
                        _playerTemp = GameObject.FindWithTag("Player");
                        break;
                    }
                    yield return new WaitForSeconds(0.1f);
                }
            }
            else
            {
                _playerTemp = (GameObject)Instantiate(PlayerPrefab);
            }
        }
        result(_playerTemp);
    }

    IEnumerator SetPlayer()
    {
        // The callback overwrites PlayerPrefab with the live racer, so GetPlayer afterwards
        // returns the spawned object; with no racer made, the prefab kept here is cloned.
        GameObject prefab = PlayerPrefab;
        yield return StartCoroutine(FindOrCreatePlayer((GameObject value) => PlayerPrefab = value));
        if (PlayerPrefab == null)
        {
            PlayerPrefab = (GameObject)Instantiate(prefab);
            Debug.Log("Player Prefab is NULL");
        }
        // Each loop applies only the index equal to the stored setting, so a stored index outside
        // the array leaves that part unset.
        for (int index = 0; index < playerChariots.Length; index++)
        {
            if (PlayerPrefs.GetInt("chariot") == index)
            {
                PlayerPrefab.GetComponent<RacerController>().SetChariot(playerChariots[index]);
            }
        }
        for (int index = 0; index < Charioteers.Length; index++)
        {
            if (PlayerPrefs.GetInt("charioteer") == index)
            {
                PlayerPrefab.GetComponent<RacerController>().SetCharioteer(Charioteers[index]);
                PlayerPrefab.GetComponent<RacerDetails>().SetRacerName(menuObjectsManager.GetObjectName(index, Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS));
            }
        }
        for (int index = 0; index < Horses.Length; index++)
        {
            if (PlayerPrefs.GetInt("horse") == index)
            {
                PlayerPrefab.GetComponent<RacerController>().SetHorse(Horses[index]);
            }
        }
        // Runs after the parts are set, because CreateRacer instantiates whatever prefabs it was
        // given.
        PlayerPrefab.GetComponent<RacerController>().CreateRacer(_SpawnPos[_SpawnPos.Length - 1].position, _SpawnPos[_SpawnPos.Length - 1].rotation);
    }

    void SetAI()
    {
        // Example: a SpawnPoint with five children gives six transforms, so four computer racers
        // go at entries 1 to 4 and entry 5 stays for the player.
        AIArray = new GameObject[_SpawnPos.Length - 2];

        for (int index = 1; index < _SpawnPos.Length - 1; index++)
        {
            AIArray[index - 1] = (GameObject)(Instantiate(AIPrefab));
        }

        // Racer k uses shuffled entry k - 1, so each list needs at least _SpawnPos.Length-2
        // entries, one for each computer racer.
        for (int index = 1; index < _SpawnPos.Length - 1; index++)
        {
            int pick = chariotRandomNumbers[index - 1];
            AIArray[index - 1].GetComponentInChildren<RacerController>().SetChariot(AIChariots[pick]);
            pick = charioteerRandomNumbers[index - 1];
            AIArray[index - 1].GetComponentInChildren<RacerController>().SetCharioteer(Charioteers[pick]);
            // Uses the same pick as the charioteer model, so the name matches the model.
            AIArray[index - 1].GetComponentInChildren<RacerDetails>().SetRacerName(menuObjectsManager.GetObjectName(pick, Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS));
            pick = horseRandomNumbers[index - 1];
            AIArray[index - 1].GetComponentInChildren<RacerController>().SetHorse(Horses[pick]);
            AIArray[index - 1].GetComponentInChildren<RacerController>().CreateRacer(_SpawnPos[index].position, _SpawnPos[index].rotation);
        }
    }

    void PrintList(List<int> _list)
    {
        for (int index = 0; index < _list.Count; index++)
        {
            Debug.Log("_list[" + index + "]= " + _list[index]);
        }
    }
    /// <summary>
    /// Null until SetAI runs, which happens only in championship mode.
    /// </summary>
    public GameObject[] GetAI()
    {
        return AIArray;
    }

    public GameObject GetPlayer()
    {
        return PlayerPrefab;
    }

    void MultiplayerStart()
    {
    }
}
