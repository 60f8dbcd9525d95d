/*
 * Builds one racer from part prefabs. RaceManager passes in chariot, charioteer and horse prefabs
 * through the setters, and CreateRacer clones them at the anchor transforms, parents them under
 * the racer, then moves the racer to its spawn pose. In multiplayer mode only the chariot is
 * created, through a buffered Photon RPC that every client runs with one shared view ID.
 */
using UnityEngine;

public class RacerController : Photon.MonoBehaviour
{
    #region ReferanceType

    public Transform chariotPos;
    public Transform horse1Pos;
    public Transform horse2Pos;
    public Transform charioteerPos;

    #endregion

    #region VaribleType

    /// <summary>
    /// These hold prefabs until CreateRacer runs, and the spawned instances after that.
    /// </summary>
    GameObject chariotClone;
    GameObject horseClone;
    GameObject horse2Clone;
    GameObject charioteerClone;

    #endregion

    #region Unity_Refarance_Functions

    void Start()
    {
        if (CWConstants.gameMode == "MULTIPLAYER")
        {
            this.enabled = false;
        }
    }

    public void SetChariot(GameObject _chariot)
    {
        chariotClone = _chariot;
    }
    public void SetCharioteer(GameObject _charioteer)
    {
        charioteerClone = _charioteer;
    }

    public void SetHorse(GameObject _horse)
    {
        horseClone = _horse;
        horse2Clone = _horse;
    }

    /// <summary>
    /// This RPC runs on every client that receives it, and each one instantiates the chariot.
    /// It gives the chariot the preallocated view ID and parents it under this racer.
    /// </summary>
    [RPC]
    void SpawnOnNetwork(Vector3 pos, Quaternion rot, int viewID)
    {

        Debug.Log("spawnOnNetwork ");
        GameObject chariot = Instantiate(chariotClone, pos, rot) as GameObject;

        chariot.GetPhotonView().viewID = viewID;
        chariot.transform.parent = gameObject.transform;
        Debug.Log(" Finished spawnOnNetwork ");
    }

    public void CreateRacer(Vector3 _pos, Quaternion _rotation)
    {
        if (CWConstants.gameMode != "MULTIPLAYER")
        {
            try
            {
                gameObject.rigidbody.active = false;
                // Parts are placed at anchors relative to the racer's current pose and parented
                // before the racer moves, so they keep their offsets when it jumps to _pos.
                chariotClone = (GameObject)Instantiate(chariotClone, chariotPos.position, chariotPos.rotation);
                chariotClone.transform.parent = transform;
                gameObject.rigidbody.active = true;
                horseClone = (GameObject)Instantiate(horseClone, horse1Pos.position, horse1Pos.rotation);
                horseClone.transform.parent = transform;
                horse2Clone = (GameObject)Instantiate(horse2Clone, horse2Pos.position, horse2Pos.rotation);
                horse2Clone.transform.parent = transform;
                charioteerClone = (GameObject)Instantiate(charioteerClone, charioteerPos.position, charioteerPos.rotation);
                charioteerClone.transform.parent = transform;
                transform.position = _pos;
                transform.rotation = _rotation;
            }

            catch (System.Exception _exception)
            {
                // Any exception skips the remaining parts and the move to the spawn pose, and is
                // only logged.
                Debug.Log("Error Cached" + _exception);
            }
        }
        else
        {
            Debug.Log("CreateRacer");
            // The ID is allocated locally and sent in the RPC, so every client's chariot gets the
            // same view ID.
            int id = PhotonNetwork.AllocateViewID();
            Debug.Log("id = " + id);
            SpawnPlayerAsset(id, chariotPos);
            transform.position = _pos;
            transform.rotation = _rotation;
        }
    }

    void SpawnPlayerAsset(int _id, Transform _trans)
    {
        // AllBuffered runs the RPC on this client as well and keeps it for players who join later.
        photonView.RPC("SpawnOnNetwork", PhotonTargets.AllBuffered, _trans.position, _trans.rotation, _id);
    }

    #endregion

    void Update()
    {
    }
}
