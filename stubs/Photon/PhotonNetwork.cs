// Stand-in for Photon PUN, the game server and its client: an in-process loopback server written
// from this project's calls, not Photon's code. Connecting, the lobby, rooms with their custom
// properties and player limit, the room list, RPCs (with their sender), ownership and network instantiation all happen
// in this process; the callbacks (OnConnectedToMaster, OnJoinedLobby, OnJoinedRoom, ...) are
// broadcast to every active behaviour in the next frame. Rooms and players of other clients are put
// on the server by stand-in calls (AddServerRoom, AddPlayer), as the host or a test would. Each send
// tick the components of the views this client owns that have OnPhotonSerializeView write their
// state, which the server keeps; DeliverState hands a kept state to another player's copy. When the
// master client leaves, the role passes to the lowest actor number and OnMasterClientSwitched is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's hashtable: a missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out object v) ? v : null;
            set => base[key] = value;
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponentInParent<PhotonView>();
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public enum CloudRegionCode { eu, us, asia, jp, au, usw, sa, cae, kr, @in, none }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public byte maxPlayers;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby = new string[0];
}

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string name { get; set; }
    public bool isMasterClient => PhotonNetwork.room != null && PhotonNetwork.room.master == this;
    public PhotonPlayer(string name) { this.name = name; }
    public static PhotonPlayer Find(int id) => PhotonNetwork.room?.players.FirstOrDefault(p => p.ID == id);
    public override string ToString() => "#" + ID + " '" + name + "'";
}

public class RoomInfo
{
    public string name { get; internal set; }
    public Hashtable customProperties { get; internal set; } = new Hashtable();
    public int playerCount { get; internal set; }
    public int maxPlayers { get; internal set; }
    public bool open { get; internal set; } = true;
}

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal string[] lobbyKeys = new string[0];
    internal int nextActor = 1;

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet) customProperties[pair.Key] = pair.Value;
    }
}

public struct PhotonMessageInfo { public PhotonPlayer sender; }

/// <summary>A real queue: what one copy writes, another reads in the same order.</summary>
public class PhotonStream
{
    readonly Queue<object> data = new Queue<object>();
    public bool isWriting { get; set; }
    public int Count => data.Count;
    public PhotonStream(bool write) { isWriting = write; }
    internal PhotonStream(object[] state) : this(false) { foreach (object o in state) data.Enqueue(o); }
    internal object[] ToArray() => data.ToArray();
    public void SendNext(object obj) => data.Enqueue(obj);
    public object ReceiveNext() => data.Dequeue();
}

public class NetworkingPeer
{
    public bool OpJoinLobby(TypedLobby lobby)
    {
        if (!PhotonNetwork.connected)
        {
            Debug.LogError("JoinLobby: not connected to the master server.");
            return false;
        }
        PhotonNetwork.Later(() => { PhotonNetwork.insideLobby = true; }, "OnJoinedLobby");
        return true;
    }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    internal PhotonPlayer owner_;
    internal object[] data;
    /// <summary>The last state this view's owner sent, as the server keeps it.</summary>
    internal object[] sentState;

    public PhotonPlayer owner => owner_;
    public object[] instantiationData => data;
    /// <summary>Owned by this client, or without owner while this client is the master (or alone).</summary>
    public bool isMine => owner_ == null ? PhotonNetwork.room == null || PhotonNetwork.isMasterClient : owner_ == PhotonNetwork.player;

    public void RequestOwnership() => owner_ = PhotonNetwork.player;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.CanSend(methodName)) return;
        bool local = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
            || target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        if (target != PhotonTargets.MasterClient || !PhotonNetwork.isMasterClient)
            PhotonNetwork.SentRpcs.Add(new PhotonNetwork.SentRpc { view = this, method = methodName, target = target, args = parameters });
        if (local) Execute(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (!PhotonNetwork.CanSend(methodName)) return;
        if (targetPlayer != null && targetPlayer == PhotonNetwork.player) Execute(methodName, parameters);
        else PhotonNetwork.SentRpcs.Add(new PhotonNetwork.SentRpc { view = this, method = methodName, player = targetPlayer, args = parameters });
    }

    /// <summary>Writes or reads one stream through each component of this view's object that serializes.</summary>
    internal void Serialize(PhotonStream stream)
    {
        foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod("OnPhotonSerializeView", new[] { typeof(PhotonStream), typeof(PhotonMessageInfo) });
            try { m?.Invoke(mb, new object[] { stream, new PhotonMessageInfo() }); }
            catch (TargetInvocationException e) { Engine.Exceptions.Add(e.InnerException); Debug.LogException(e.InnerException); }
        }
    }

    /// <summary>Runs the [PunRPC] method of that name on this view's object, as a received RPC from the
    /// sender (this client when none is named); a method whose last parameter is a PhotonMessageInfo gets it.</summary>
    public void Execute(string methodName, object[] parameters, PhotonPlayer sender = null)
    {
        object[] withInfo = parameters.Append(new PhotonMessageInfo { sender = sender ?? PhotonNetwork.player }).ToArray();
        foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.IsDefined(typeof(PunRPC)) && (x.GetParameters().Length == parameters.Length
                        || x.GetParameters().Length == withInfo.Length && x.GetParameters().Last().ParameterType == typeof(PhotonMessageInfo)));
                if (m == null) continue;
                try { m.Invoke(mb, m.GetParameters().Length == parameters.Length ? parameters : withInfo); }
                catch (TargetInvocationException e) { Engine.Exceptions.Add(e.InnerException); Debug.LogException(e.InnerException); }
                return;
            }
        Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute.");
    }
}

public static class PhotonNetwork
{
    public class SentRpc
    {
        public PhotonView view;
        public string method;
        public PhotonTargets target;
        public PhotonPlayer player;
        public object[] args;
    }

    /// <summary>RPCs sent to other clients (stand-in record).</summary>
    public static readonly List<SentRpc> SentRpcs = new List<SentRpc>();
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static bool offlineMode, autoJoinLobby = true;
    public static bool connected { get; private set; }
    public static bool insideLobby { get; internal set; }
    public static CloudRegionCode region { get; private set; } = CloudRegionCode.none;
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer("") { ID = -1 };
    public static string playerName { get => player.name; set => player.name = value; }
    public static bool isMasterClient => offlineMode || (room != null && room.master == player);
    public static PhotonPlayer[] playerList => room != null ? room.players.ToArray() : new[] { player };
    public static int countOfPlayers => (connected ? 1 : 0) + rooms.Where(r => r != room).Sum(r => r.playerCount) + (room != null ? room.playerCount - 1 : 0);

    const float sendInterval = 0.1f; // PUN's default of 10 serialization ticks a second

    static readonly List<Room> rooms = new List<Room>();
    static int nextViewId = 1000;
    static float lastSerialize;

    static PhotonNetwork() => Engine.Updated += () =>
    {
        if (room == null || offlineMode || (Time.time >= lastSerialize && Time.time < lastSerialize + sendInterval - 1e-4f)) return;
        lastSerialize = Time.time;
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.isMine))
        {
            var stream = new PhotonStream(true);
            view.Serialize(stream);
            view.sentState = stream.ToArray();
        }
    };

    internal static void Later(Action change, string callback, params object[] args) =>
        Engine.NextFrame(() => { change(); Engine.Broadcast(callback, args); });

    internal static bool CanSend(string what)
    {
        if (room != null) return true;
        Debug.LogError("PhotonNetwork: '" + what + "' needs a room; the client is not in one.");
        return false;
    }

    public static bool ConnectToRegion(CloudRegionCode code, string gameVersion)
    {
        Later(() => { connected = true; region = code; }, "OnConnectedToMaster");
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (!connected || room != null) { Debug.LogError("CreateRoom: not connected, or already in a room."); return false; }
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
        if (rooms.Any(r => r.name == roomName))
        {
            Later(() => { }, "OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exists." } });
            return true;
        }
        Room r = NewRoom(roomName, options);
        rooms.Add(r);
        Later(() => Enter(r), "OnCreatedRoom");
        Engine.NextFrame(() => Engine.Broadcast("OnJoinedRoom"));
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!connected || room != null) { Debug.LogError("JoinRoom: not connected, or already in a room."); return false; }
        Room r = rooms.FirstOrDefault(x => x.name == roomName);
        if (r == null || !r.open || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers))
        {
            Later(() => { }, "OnPhotonJoinRoomFailed", new object[] { new object[] { (short)(r == null ? 32758 : 32765), r == null ? "Game does not exist" : "Game full" } });
            return true;
        }
        Later(() => Enter(r), "OnJoinedRoom");
        return true;
    }

    static Room NewRoom(string name, RoomOptions options)
    {
        var r = new Room { name = name, maxPlayers = options?.maxPlayers ?? 0, lobbyKeys = options?.customRoomPropertiesForLobby ?? new string[0] };
        if (options?.customRoomProperties != null) r.SetCustomProperties(options.customRoomProperties);
        return r;
    }

    static void Enter(Room r)
    {
        insideLobby = false;
        player.ID = r.nextActor++;
        r.players.Add(player);
        r.master ??= player;
        r.playerCount = r.players.Count;
        room = r;
    }

    public static RoomInfo[] GetRoomList() => !connected ? new RoomInfo[0] : rooms.Where(r => r != room).Select(r =>
    {
        var info = new RoomInfo { name = r.name, playerCount = r.playerCount, maxPlayers = r.maxPlayers, open = r.open };
        foreach (string key in r.lobbyKeys)
            if (r.customProperties.ContainsKey(key)) info.customProperties[key] = r.customProperties[key];
        return info;
    }).ToArray();

    public static void Disconnect()
    {
        bool wasInRoom = room != null;
        Leave();
        connected = false;
        insideLobby = false;
        if (wasInRoom) Engine.NextFrame(() => Engine.Broadcast("OnLeftRoom"));
        Engine.NextFrame(() => Engine.Broadcast("OnDisconnectedFromPhoton"));
    }

    static void Leave()
    {
        if (room == null) return;
        room.players.Remove(player);
        room.playerCount = room.players.Count;
        if (room.players.Count == 0) rooms.Remove(room);
        else if (room.master == player) room.master = room.players[0];
        room = null;
        player.ID = -1;
    }

    public static void LoadLevel(string levelName) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data = null) =>
        Spawn(prefabName, position, rotation, data, player);

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        if (room != null && !isMasterClient) { Debug.LogError("InstantiateSceneObject: only the master client may."); return null; }
        return Spawn(prefabName, position, rotation, data, null);
    }

    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, PhotonPlayer owner)
    {
        if (!CanSend("Instantiate " + prefabName)) return null;
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("PhotonNetwork.Instantiate: no prefab '" + prefabName + "' in Resources."); return null; }
        // The views get their owner and data before the clones' Awake.
        return (GameObject)Engine.Clone(prefab, position, rotation, null, go =>
        {
            foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>(true))
            {
                v.viewID = nextViewId++;
                v.owner_ = owner;
                v.data = data;
            }
        });
    }

    public static void Destroy(GameObject target)
    {
        if (target == null) return;
        PhotonView view = target.GetComponent<PhotonView>();
        if (room != null && view != null && !view.isMine && !isMasterClient)
        {
            Debug.LogError("Failed to network-remove " + target.name + ": this client is neither its owner nor the master client.");
            return;
        }
        UnityEngine.Object.Destroy(target);
    }

    // ---------------- stand-in calls for the host and tests ----------------

    /// <summary>Puts a room held by other clients on the server, with that many players already in it.</summary>
    public static RoomInfo AddServerRoom(string roomName, RoomOptions options, int players)
    {
        Room r = NewRoom(roomName, options);
        for (int i = 0; i < players; i++)
        {
            var p = new PhotonPlayer("Remote" + r.nextActor) { ID = r.nextActor++ };
            r.players.Add(p);
        }
        r.master = r.players.FirstOrDefault();
        r.playerCount = r.players.Count;
        rooms.Add(r);
        return r;
    }

    /// <summary>Another client joins the current room: OnPhotonPlayerConnected is broadcast.</summary>
    public static PhotonPlayer AddPlayer(string name)
    {
        var p = new PhotonPlayer(name) { ID = room.nextActor++ };
        room.players.Add(p);
        room.playerCount = room.players.Count;
        Engine.Broadcast("OnPhotonPlayerConnected", p);
        return p;
    }

    /// <summary>Another client leaves the current room: their network objects go and OnPhotonPlayerDisconnected is broadcast.
    /// When the master client leaves, the player with the lowest actor number is the new master and
    /// OnMasterClientSwitched is broadcast.</summary>
    public static void RemovePlayer(PhotonPlayer p)
    {
        room.players.Remove(p);
        room.playerCount = room.players.Count;
        if (room.master == p)
        {
            room.master = room.players[0];
            Engine.Broadcast("OnMasterClientSwitched", room.master);
        }
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.owner_ == p))
            UnityEngine.Object.Destroy(view.gameObject);
        Engine.Broadcast("OnPhotonPlayerDisconnected", p);
    }

    /// <summary>Makes a copy of a view owned by another client (its object spawned on this client).</summary>
    public static GameObject InstantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data) =>
        Spawn(prefabName, position, rotation, data, owner);

    /// <summary>Hands the last state the server keeps for one view to a copy on this client, as another
    /// player's state arriving for their object: the copy's components read it.</summary>
    public static void DeliverState(PhotonView from, PhotonView copy)
    {
        if (from.sentState != null) copy.Serialize(new PhotonStream(from.sentState));
    }

    /// <summary>Empties the server and forgets the connection (for tests).</summary>
    public static void ResetServer()
    {
        rooms.Clear();
        SentRpcs.Clear();
        room = null;
        connected = insideLobby = offlineMode = false;
        autoJoinLobby = true;
        region = CloudRegionCode.none;
        player = new PhotonPlayer("") { ID = -1 };
    }
}
