// A plain stand-in for the Photon networking service (PhotonNetwork and its lobby), not the real
// thing: an in-process lobby inside this one process, with no server and no other real player.
// Other players exist only as rooms and counts that the host adds (AddLobbyRoom); a room keeps the
// level its master is in, which a joining client loads when automaticallySyncScene is on. It keeps
// what it was asked (log, rooms, views made) so a run can show it. Callbacks (OnConnectedToPhoton,
// OnJoinedRoom, ...) are sent at once, through SendMessage, to every live GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Where the client is on its way from a new peer into a room.</summary>
public enum PeerState { PeerCreated, ConnectedToMaster, JoinedLobby, Joined }

/// <summary>Who runs an RPC. The buffered ones are also kept for players who join later.</summary>
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

/// <summary>A player in a room: the local one, or another one that is only a count here.</summary>
public class PhotonPlayer
{
    public int ID;
    public bool isLocal;
    public string name = "";
    public PhotonPlayer(bool isLocal, int id, string name) { this.isLocal = isLocal; ID = id; this.name = name; }
    public override string ToString() { return "#" + ID + " '" + name + "'" + (isLocal ? " (local)" : ""); }
}

/// <summary>A room as the lobby lists it.</summary>
public class RoomInfo
{
    internal string roomName;
    internal int players, max;
    internal bool isOpen = true, isVisible = true;
    public string name { get { return roomName; } }
    public int playerCount { get { return players; } }
    /// <summary>0 means no limit.</summary>
    public int maxPlayers { get { return max; } }
    public bool open { get { return isOpen; } }
    public bool visible { get { return isVisible; } }
    internal bool Full { get { return max > 0 && players >= max; } }
    public override string ToString() { return roomName + " " + players + "/" + max + (isOpen ? "" : " closed") + (isVisible ? "" : " hidden"); }
}

/// <summary>The room the local player is in.</summary>
public class Room : RoomInfo
{
    internal bool createdHere;
    /// <summary>The level its master is in (loaded through PhotonNetwork.LoadLevel or given by the host; -1: none yet).</summary>
    internal int level = -1;
}

public static class PhotonNetwork
{
    static PeerState state = PeerState.PeerCreated;
    static Room current;
    static int nextViewID = 1001, nextRoom = 1;
    static readonly List<Room> rooms = new List<Room>();

    /// <summary>Every operation the game asked for, in order, and what came of it.</summary>
    public static readonly List<string> log = new List<string>();
    /// <summary>The copies PhotonNetwork.Instantiate made.</summary>
    public static readonly List<GameObject> instantiated = new List<GameObject>();
    /// <summary>The game version given to ConnectUsingSettings.</summary>
    public static string gameVersion;
    /// <summary>The local player (its ID is set when it enters a room).</summary>
    public static readonly PhotonPlayer player = new PhotonPlayer(true, -1, "");

    public static bool autoCleanUpPlayerObjects = true;
    /// <summary>Kept as set; the in-process lobby holds nothing back.</summary>
    public static bool isMessageQueueRunning = true;
    public static bool automaticallySyncScene;

    public static string playerName { get { return player.name; } set { player.name = value ?? ""; } }
    public static PeerState connectionStateDetailed { get { return state; } }
    public static bool connected { get { return state != PeerState.PeerCreated; } }
    public static Room room { get { return current; } set { current = value; } }
    public static bool isMasterClient { get { return current != null && current.createdHere; } }

    /// <summary>The players in the room: the local one first, then the others as placeholders.</summary>
    public static PhotonPlayer[] playerList
    {
        get
        {
            if (current == null) return new PhotonPlayer[0];
            var list = new List<PhotonPlayer> { player };
            for (int id = 1; list.Count < current.playerCount; id++)
                if (id != player.ID) list.Add(new PhotonPlayer(false, id, "Player" + id));
            return list.ToArray();
        }
    }

    /// <summary>
    /// Host/test hook: a room that another player made appears in the lobby (or its counts change),
    /// with the level its master is in (-1: none yet).
    /// </summary>
    public static void AddLobbyRoom(string name, int playerCount, int maxPlayers, int level = -1)
    {
        var r = rooms.FirstOrDefault(x => x.roomName == name);
        if (r == null) rooms.Add(r = new Room { roomName = name });
        r.players = playerCount; r.max = maxPlayers; r.level = level;
        log.Add("AddLobbyRoom " + r + (level >= 0 ? " level " + level : ""));
    }

    /// <summary>Host/test hook: forgets every room, view and call; a new peer, not connected.</summary>
    public static void Reset()
    {
        state = PeerState.PeerCreated; current = null; rooms.Clear(); log.Clear(); instantiated.Clear();
        nextViewID = 1001; nextRoom = 1; gameVersion = null; player.ID = -1; player.name = "";
        autoCleanUpPlayerObjects = true; isMessageQueueRunning = true; automaticallySyncScene = false;
        PhotonView.calls.Clear(); PhotonView.buffered.Clear();
    }

    /// <summary>Sends a callback to every live GameObject, as the service does.</summary>
    static void Send(string message)
    {
        log.Add("-> " + message);
        var objects = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).Distinct().ToList();
        foreach (var g in objects)
            if (g != null) g.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }

    static bool InLobby(string op)
    {
        if (state == PeerState.JoinedLobby) return true;
        log.Add(op + " refused: state " + state);
        Debug.LogError("PhotonNetwork." + op + " needs the client in the lobby; it is " + state);
        return false;
    }

    public static void ConnectUsingSettings(string gameVersion)
    {
        log.Add("ConnectUsingSettings " + gameVersion);
        if (state != PeerState.PeerCreated) { Debug.LogWarning("ConnectUsingSettings: already connected (" + state + ")"); return; }
        PhotonNetwork.gameVersion = gameVersion;
        state = PeerState.ConnectedToMaster;
        Send("OnConnectedToPhoton");
        state = PeerState.JoinedLobby;
        Send("OnJoinedLobby");
    }

    public static void Disconnect()
    {
        log.Add("Disconnect");
        if (state == PeerState.PeerCreated) return;
        if (current != null) Leave();
        state = PeerState.PeerCreated;
        Send("OnDisconnectedFromPhoton");
    }

    public static RoomInfo[] GetRoomList()
    {
        if (state != PeerState.JoinedLobby) return new RoomInfo[0];
        return rooms.Where(r => r.isVisible).ToArray<RoomInfo>();
    }

    public static void CreateRoom(string roomName) { CreateRoom(roomName, true, true, 0); }
    public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
    {
        log.Add("CreateRoom " + (roomName ?? "(no name)") + " visible=" + isVisible + " open=" + isOpen + " max=" + maxPlayers);
        if (!InLobby("CreateRoom")) return;
        if (string.IsNullOrEmpty(roomName))
            do roomName = "Room" + nextRoom++; while (rooms.Any(r => r.roomName == roomName));
        if (rooms.Any(r => r.roomName == roomName)) { Send("OnPhotonCreateRoomFailed"); return; }
        var room = new Room { roomName = roomName, max = maxPlayers, isOpen = isOpen, isVisible = isVisible, createdHere = true };
        rooms.Add(room);
        Enter(room);
        Send("OnCreatedRoom");
        Send("OnJoinedRoom");
    }

    public static void JoinRoom(string roomName)
    {
        log.Add("JoinRoom " + roomName);
        if (!InLobby("JoinRoom")) return;
        var room = rooms.FirstOrDefault(r => r.roomName == roomName);
        if (room == null || !room.isOpen || room.Full) { Send("OnPhotonJoinRoomFailed"); return; }
        Enter(room);
        Send("OnJoinedRoom");
        SyncLevel();
    }

    public static void JoinRandomRoom()
    {
        log.Add("JoinRandomRoom");
        if (!InLobby("JoinRandomRoom")) return;
        var room = rooms.FirstOrDefault(r => r.isVisible && r.isOpen && !r.Full);
        if (room == null) { Send("OnPhotonRandomJoinFailed"); return; }
        Enter(room);
        Send("OnJoinedRoom");
        SyncLevel();
    }

    /// <summary>With automaticallySyncScene, a client that joins a room loads the level its master is in.</summary>
    static void SyncLevel()
    {
        if (!automaticallySyncScene || current == null || current.level < 0 || current.level == Application.loadedLevel) return;
        log.Add("LoadLevel " + current.level + " (the master's)");
        Application.LoadLevel(current.level);
    }

    public static void LeaveRoom()
    {
        log.Add("LeaveRoom");
        if (current == null) { Debug.LogWarning("PhotonNetwork.LeaveRoom: not in a room"); return; }
        Leave();
        state = PeerState.JoinedLobby;
    }

    static void Enter(Room room)
    {
        room.players++;
        player.ID = room.players;
        current = room;
        state = PeerState.Joined;
        log.Add("joined " + room + (room.createdHere ? " as master client" : ""));
    }

    static void Leave()
    {
        current.players--;
        if (current.players <= 0) rooms.Remove(current);
        current = null;
        player.ID = -1;
        PhotonView.buffered.Clear();
        Send("OnLeftRoom");
    }

    public static int AllocateViewID() { return nextViewID++; }

    public static void LoadLevel(int levelNumber)
    {
        log.Add("LoadLevel " + levelNumber);
        if (automaticallySyncScene && isMasterClient) current.level = levelNumber;
        Application.LoadLevel(levelNumber);
    }

    /// <summary>
    /// Copies the prefab the host registered under Resources with this name. Every PhotonView in
    /// the copy gets a new view ID and this player as owner before the copy's Awake runs.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        log.Add("Instantiate " + prefabName + " group " + group);
        if (current == null) { Debug.LogError("PhotonNetwork.Instantiate " + prefabName + ": not in a room"); return null; }
        var prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) { Debug.LogError("PhotonNetwork.Instantiate: no prefab '" + prefabName + "' under Resources"); return null; }
        // The prefab's views carry the new values into the copy (so Awake sees them), then get theirs back.
        var views = prefab.GetComponentsInChildren<PhotonView>(true);
        var saved = views.Select(v => new object[] { v.viewID, v.isMine, v.owner }).ToList();
        GameObject copy;
        try
        {
            foreach (var v in views) { v.viewID = AllocateViewID(); v.isMine = true; v.owner = player; }
            copy = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        finally
        {
            for (int i = 0; i < views.Length; i++)
            {
                views[i].viewID = (int)saved[i][0]; views[i].isMine = (bool)saved[i][1]; views[i].owner = (PhotonPlayer)saved[i][2];
            }
        }
        instantiated.Add(copy);
        return copy;
    }
}
