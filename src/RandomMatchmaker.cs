/*
 * In multiplayer mode, creates the local player's racer over the network when the scene starts.
 * The prefab comes from the stored chariot index and the spawn point from the number of players in
 * the room. The racer is then turned by a yaw offset set for each scene.
 */
using UnityEngine;

public class RandomMatchmaker : MonoBehaviour
{
    private PhotonView myPhotonView;
    public SpawnPoints c_SpawnPoint;
    int spawnPointIndex;  //Spawnoint Index
    GameObject[] spawnPoints;

    void Start()
    {
        if (CWConstants.gameMode != "MULTIPLAYER")
        {
            this.enabled = false;
            return;
        }

        spawnPointIndex = 0;
        spawnPoints = c_SpawnPoint.spawnPoints;
        // Turns Photon message dispatch back on, so network events held while it was off get
        // processed.
        PhotonNetwork.isMessageQueueRunning = true;
        InstantiatePlayer();
    }

    void OnPhotonRandomJoinFailed()
    {
        PrintLog("OnPhotonRandomJoinFailed");
        // A null name lets the Photon server generate a room name.
        PhotonNetwork.CreateRoom(null);
    }

    void InstantiatePlayer()
    {
        // Example: with three players in the room, including this one, the player spawns at index
        // 2.
        spawnPointIndex = PhotonNetwork.playerList.Length - 1;

        int myChariot = 0;
        Debug.Log(" PlayerPref = " + PlayerPrefs.GetInt("multiplayerChariot"));
        if (PlayerPrefs.HasKey("multiplayerChariot"))
        {
            myChariot = PlayerPrefs.GetInt("multiplayerChariot");
        }
        else
        {
            myChariot = -1;
        }
        // A missing setting gives -1 and so the name Multiplayer_Player-1;
        // PhotonNetwork.Instantiate loads this name from a Resources folder.
        string prefabName = "Multiplayer_Player" + myChariot;
        GameObject instantiatedPlayer = PhotonNetwork.Instantiate(prefabName, spawnPoints[spawnPointIndex].transform.position, Quaternion.identity, 0);
        int sceneIndex = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
        // Any other scene keeps the identity rotation set at instantiation.
        if (sceneIndex == (int)CWConstants.SCENE_ENUM.GAUL_DAY)
        {
            instantiatedPlayer.transform.localRotation = Quaternion.Euler(spawnPoints[spawnPointIndex].transform.localEulerAngles.x, spawnPoints[spawnPointIndex].transform.localEulerAngles.y - 90, spawnPoints[spawnPointIndex].transform.localEulerAngles.z);
        }
        if (sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_DAY)
        {
            instantiatedPlayer.transform.localRotation = Quaternion.Euler(spawnPoints[spawnPointIndex].transform.localEulerAngles.x, spawnPoints[spawnPointIndex].transform.localEulerAngles.y - 40, spawnPoints[spawnPointIndex].transform.localEulerAngles.z);
        }
        if (sceneIndex == (int)CWConstants.SCENE_ENUM.HELVETIA_NIGHT)
        {
            instantiatedPlayer.transform.localRotation = Quaternion.Euler(spawnPoints[spawnPointIndex].transform.localEulerAngles.x, spawnPoints[spawnPointIndex].transform.localEulerAngles.y, spawnPoints[spawnPointIndex].transform.localEulerAngles.z);
        }
    }

    void PrintLog(string _log)
    {
        Debug.Log(_log);
    }
}
