// Stand-in for Photon PUN (in-process cloud): connect, lobby, room list, create/join/join-random/leave, PUN's callbacks and PhotonView RPCs, with test hooks in PhotonCloud.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return key != null && TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}

public enum PhotonTargets { All, Others, MasterClient, OthersBuffered, AllViaServer, AllBufferedViaServer }

public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting }

public enum ClientState { PeerCreated, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected }

public enum CloudRegionCode { eu, us, asia, jp, au, usw, sa, cae, kr, @in, ru, rue, none }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

/// <summary>The cloud has one lobby, the default one.</summary>
public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public bool IsOpen = true;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
    public byte maxPlayers { get { return MaxPlayers; } set { MaxPlayers = value; } }
    public Hashtable customRoomProperties { get { return CustomRoomProperties; } set { CustomRoomProperties = value; } }
    public string[] customRoomPropertiesForLobby { get { return CustomRoomPropertiesForLobby; } set { CustomRoomPropertiesForLobby = value; } }
}

public class PhotonPlayer
{
    public readonly bool isLocal;
    public int ID { get; internal set; }
    public string NickName;
    public bool isMasterClient { get { Room r = PhotonNetwork.room; return r != null && r.Players.Contains(this) && r.masterClientId == ID; } }

    internal PhotonPlayer(bool local, int id, string nick) { isLocal = local; ID = id; NickName = nick; }

    public override string ToString() { return string.Format("#{0:00} '{1}'{2}", ID, NickName, isMasterClient ? "(master)" : ""); }
}

/// <summary>A room as the lobby lists it: a snapshot with the lobby-listed properties.</summary>
public class RoomInfo
{
    internal string nameField;
    internal byte maxPlayersField;
    internal bool openField = true, visibleField = true;
    internal Hashtable customPropertiesField = new Hashtable();
    internal int playerCountField;

    public string name { get { return nameField; } }
    public virtual int playerCount { get { return playerCountField; } }
    public byte maxPlayers { get { return maxPlayersField; } }
    public Hashtable customProperties { get { return customPropertiesField; } }

    public override string ToString() { return string.Format("Room: '{0}' {1}/{2} players", nameField, playerCount, maxPlayersField); }
}

/// <summary>A room of the in-process cloud; PhotonNetwork.room is the one the local player is in.</summary>
public class Room : RoomInfo
{
    public readonly List<PhotonPlayer> Players = new List<PhotonPlayer>();
    public int masterClientId { get; internal set; }
    public string[] propertiesListedInLobby = new string[0];
    internal int nextActorId = 1;

    internal Room(string roomName, RoomOptions o)
    {
        nameField = roomName;
        maxPlayersField = o.MaxPlayers;
        openField = o.IsOpen;
        visibleField = o.IsVisible;
        if (o.CustomRoomProperties != null)
            foreach (KeyValuePair<object, object> kv in o.CustomRoomProperties) customPropertiesField[kv.Key] = kv.Value;
        if (o.CustomRoomPropertiesForLobby != null) propertiesListedInLobby = o.CustomRoomPropertiesForLobby;
    }

    public override int playerCount { get { return Players.Count; } }
    public bool open { get { return openField; } set { openField = value; PhotonCloud.RoomListChanged(); } }
    public bool visible { get { return visibleField; } set { visibleField = value; PhotonCloud.RoomListChanged(); } }

    internal bool IsFull { get { return maxPlayersField > 0 && Players.Count >= maxPlayersField; } }

    internal RoomInfo Snapshot()
    {
        Hashtable lobbyProps = new Hashtable();
        foreach (string k in propertiesListedInLobby)
            if (customPropertiesField.ContainsKey(k)) lobbyProps[k] = customPropertiesField[k];
        return new RoomInfo { nameField = nameField, maxPlayersField = maxPlayersField, openField = openField, visibleField = visibleField,
            playerCountField = Players.Count, customPropertiesField = lobbyProps };
    }
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;
    public readonly double timestamp;
    public PhotonMessageInfo(PhotonPlayer player, double time, PhotonView view) { sender = player; timestamp = time; photonView = view; }
}

/// <summary>One RPC this client sent over the network (to other players); see PhotonCloud.SentRpcs.</summary>
public class PhotonRpcRecord
{
    public PhotonView View;
    public string Method;
    public PhotonTargets Target;
    /// <summary>The addressed player when the RPC went to one player (Target is then meaningless).</summary>
    public PhotonPlayer ToPlayer;
    public object[] Args;
    public override string ToString() { return Method + " -> " + (ToPlayer != null ? ToPlayer.ToString() : Target.ToString()); }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    static int lastSceneViewId;

    public int viewID;
    /// <summary>Test hook: the RPCs this view sent to other players, in order.</summary>
    public readonly List<PhotonRpcRecord> SentToOthers = new List<PhotonRpcRecord>();

    void Awake()
    {
        if (viewID == 0) viewID = ++lastSceneViewId;
    }

    /// <summary>
    /// Buffered targets are not kept for later joiners, unlike PUN, whose server replays buffered
    /// RPCs to players who join afterwards; calls for other players only land in SentToOthers and
    /// PhotonCloud.SentRpcs.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonCloud.CanSendRpc(methodName)) return;
        object[] args = parameters ?? new object[0];
        bool local, remote;
        switch (target)
        {
            case PhotonTargets.Others:
            case PhotonTargets.OthersBuffered: local = false; remote = true; break;
            case PhotonTargets.MasterClient: local = PhotonNetwork.isMasterClient; remote = !local; break;
            default: local = true; remote = true; break;
        }
        if (remote) Record(new PhotonRpcRecord { View = this, Method = methodName, Target = target, Args = args });
        if (!local) return;
        if (target == PhotonTargets.AllViaServer || target == PhotonTargets.AllBufferedViaServer)
        {
            PhotonPlayer me = PhotonNetwork.player;
            PhotonCloud.Later(() => { if (this != null && PhotonNetwork.inRoom) PhotonCloud.ExecuteRpc(this, me, methodName, args); });
        }
        else PhotonCloud.ExecuteRpc(this, PhotonNetwork.player, methodName, args);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (!PhotonCloud.CanSendRpc(methodName)) return;
        object[] args = parameters ?? new object[0];
        if (targetPlayer == PhotonNetwork.player) PhotonCloud.ExecuteRpc(this, PhotonNetwork.player, methodName, args);
        else Record(new PhotonRpcRecord { View = this, Method = methodName, ToPlayer = targetPlayer, Args = args });
    }

    void Record(PhotonRpcRecord r)
    {
        SentToOthers.Add(r);
        PhotonCloud.SentRpcs.Add(r);
    }

    public override string ToString() { return string.Format("View ({0}) on {1}", viewID, gameObject != null ? gameObject.name : "?"); }
}

public static class PhotonNetwork
{
    internal static ClientState state;
    internal static Room current;
    internal static ClientState masterState;
    static PhotonPlayer localPlayer = new PhotonPlayer(true, -1, "");

    /// <summary>Kept for the game to set; nothing here runs in the background.</summary>
    public static float BackgroundTimeout = 60f;

    public static PhotonPlayer player { get { return localPlayer; } }
    public static string playerName { get { return localPlayer.NickName; } set { localPlayer.NickName = value; } }

    public static ConnectionState connectionState
    {
        get
        {
            switch (state)
            {
                case ClientState.PeerCreated:
                case ClientState.Disconnected: return ConnectionState.Disconnected;
                case ClientState.ConnectingToMasterserver: return ConnectionState.Connecting;
                case ClientState.Disconnecting: return ConnectionState.Disconnecting;
                default: return ConnectionState.Connected;
            }
        }
    }
    public static bool connecting { get { return state == ClientState.ConnectingToMasterserver; } }
    public static bool connected { get { return connectionState == ConnectionState.Connected; } }
    public static bool insideLobby { get { return state == ClientState.JoinedLobby; } }
    public static bool inRoom { get { return state == ClientState.Joined; } }
    /// <summary>The room the local player is in (also while leaving it), else null.</summary>
    public static Room room { get { return current; } }
    public static bool isMasterClient { get { return current != null && current.masterClientId == localPlayer.ID; } }
    public static bool isNonMasterClientInRoom { get { return inRoom && !isMasterClient; } }
    public static PhotonPlayer[] playerList { get { return current == null ? new[] { localPlayer } : current.Players.ToArray(); } }
    public static PhotonPlayer[] otherPlayers { get { return current == null ? new PhotonPlayer[0] : current.Players.FindAll(p => p != localPlayer).ToArray(); } }
    /// <summary>Round trip in ms: the cloud answers on the next frame.</summary>
    public static int GetPing() { return Mathf.RoundToInt(Time.deltaTime * 1000f); }

    /// <summary>
    /// The game version and region are ignored here, so every client shares the one in-process
    /// cloud, unlike PUN, which only matches clients with the same game version in the same region.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion) { return Connect(); }
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion) { return Connect(); }

    static bool Connect()
    {
        if (state != ClientState.PeerCreated && state != ClientState.Disconnected)
        {
            Debug.LogWarning("Connect failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = ClientState.ConnectingToMasterserver;
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.ConnectingToMasterserver) return;
            state = ClientState.ConnectedToMaster;
            PhotonCloud.Send("OnConnectedToPhoton");
            // The lobby is always joined on arrival; unlike PUN, there is no autoJoinLobby setting
            // to turn this off.
            EnterLobby();
        });
        return true;
    }

    /// <summary>Arrival on the master server: the client joins the lobby by itself (PUN's autoJoinLobby).</summary>
    static void EnterLobby()
    {
        state = ClientState.JoinedLobby;
        PhotonCloud.Send("OnJoinedLobby");
        PhotonCloud.Send("OnReceivedRoomListUpdate");
    }

    /// <summary>The open, visible rooms of the cloud with their lobby-listed properties (empty outside the lobby).</summary>
    public static RoomInfo[] GetRoomList()
    {
        // The list is built fresh from the cloud on each call, so it can show changes before
        // OnReceivedRoomListUpdate arrives; PUN returns the list cached from the last lobby
        // update.
        List<RoomInfo> list = new List<RoomInfo>();
        if (insideLobby)
            foreach (Room r in PhotonCloud.rooms)
                if (r.open && r.visible) list.Add(r.Snapshot());
        return list.ToArray();
    }

    static bool StartJoin(string op)
    {
        if (state != ClientState.ConnectedToMaster && state != ClientState.JoinedLobby)
        {
            Debug.LogError(op + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster. State: " + state);
            return false;
        }
        masterState = state;
        state = ClientState.Joining;
        return true;
    }

    /// <summary>
    /// The TypedLobby argument is ignored and every room goes into the one lobby, unlike PUN, which
    /// files the room in the lobby it is given.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!StartJoin("CreateRoom")) return false;
        RoomOptions o = roomOptions ?? new RoomOptions();
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.Joining) return;
            string n = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
            if (PhotonCloud.FindRoom(n) != null) { JoinFailed("OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exist."); return; }
            Room r = new Room(n, o);
            PhotonCloud.rooms.Add(r);
            Enter(r);
            PhotonCloud.Send("OnCreatedRoom");
            PhotonCloud.Send("OnJoinedRoom");
            PhotonCloud.RoomListChanged();
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!StartJoin("JoinRoom")) return false;
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.Joining) return;
            Room r = PhotonCloud.FindRoom(roomName);
            if (r == null) JoinFailed("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
            else if (!r.open) JoinFailed("OnPhotonJoinRoomFailed", 32764, "Game closed");
            else if (r.IsFull) JoinFailed("OnPhotonJoinRoomFailed", 32765, "Game full");
            else JoinExisting(r);
        });
        return true;
    }

    /// <summary>Joins the oldest open, visible, not full room whose lobby-listed properties equal every expected one.</summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!StartJoin("JoinRandomRoom")) return false;
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.Joining) return;
            Room found = PhotonCloud.rooms.Find(r => r.open && r.visible && !r.IsFull
                && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers) && Matches(r, expectedCustomRoomProperties));
            if (found == null) JoinFailed("OnPhotonRandomJoinFailed", 32760, "No match found");
            else JoinExisting(found);
        });
        return true;
    }

    static bool Matches(Room r, Hashtable expected)
    {
        if (expected == null) return true;
        foreach (KeyValuePair<object, object> kv in expected)
        {
            if (!(kv.Key is string) || Array.IndexOf(r.propertiesListedInLobby, (string)kv.Key) < 0) return false;
            if (!Equals(r.customProperties[kv.Key], kv.Value)) return false;
        }
        return true;
    }

    static void JoinFailed(string callback, short code, string message)
    {
        state = masterState;
        PhotonCloud.Send(callback, code, message);
        // Back in the lobby, the list updates the cloud sent meanwhile arrive.
        PhotonCloud.RoomListChanged();
    }

    static void JoinExisting(Room r)
    {
        Enter(r);
        PhotonCloud.Send("OnJoinedRoom");
        PhotonCloud.RoomListChanged();
    }

    static void Enter(Room r)
    {
        if (masterState == ClientState.JoinedLobby) PhotonCloud.Send("OnLeftLobby");
        localPlayer.ID = r.nextActorId++;
        r.Players.Add(localPlayer);
        if (r.Players.Count == 1) r.masterClientId = localPlayer.ID;
        current = r;
        state = ClientState.Joined;
    }

    /// <summary>Takes the local player out of its room; the room closes when nobody is left in it.</summary>
    static void Exit()
    {
        Room r = current;
        current = null;
        r.Players.Remove(localPlayer);
        localPlayer.ID = -1;
        if (r.Players.Count == 0) PhotonCloud.rooms.Remove(r);
        else if (!r.Players.Exists(p => p.ID == r.masterClientId)) r.masterClientId = PhotonCloud.LowestId(r);
        PhotonCloud.RoomListChanged();
    }

    public static bool LeaveRoom()
    {
        if (current == null || state != ClientState.Joined)
        {
            Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + state);
            return false;
        }
        state = ClientState.Leaving;
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.Leaving) return;
            Exit();
            state = ClientState.ConnectedToMaster;
            PhotonCloud.Send("OnLeftRoom");
            EnterLobby();
        });
        return true;
    }

    public static void Disconnect()
    {
        if (state == ClientState.PeerCreated || state == ClientState.Disconnected || state == ClientState.Disconnecting) return;
        ClientState before = state;
        state = ClientState.Disconnecting;
        PhotonCloud.Later(() =>
        {
            if (state != ClientState.Disconnecting) return;
            bool wasInRoom = current != null;
            if (wasInRoom) Exit();
            state = ClientState.Disconnected;
            if (wasInRoom) PhotonCloud.Send("OnLeftRoom");
            if (before == ClientState.JoinedLobby) PhotonCloud.Send("OnLeftLobby");
            PhotonCloud.Send("OnDisconnectedFromPhoton");
        });
    }

    /// <summary>
    /// Only loads the scene locally, unlike PUN's LoadLevel, which also pauses the message queue
    /// and, with automaticallySyncScene, makes the room's other players load the level.
    /// </summary>
    public static void LoadLevel(int levelNumber) { SceneManager.LoadScene(levelNumber); }

    /// <summary>Back to the state of a fresh start (used by PhotonCloud.Reset).</summary>
    internal static void ResetClient()
    {
        state = ClientState.PeerCreated;
        current = null;
        localPlayer = new PhotonPlayer(true, -1, "");
        BackgroundTimeout = 60f;
    }
}

/// <summary>
/// The in-process cloud behind PhotonNetwork. Its public members are test hooks: they stand for what
/// other players do on the real cloud.
/// </summary>
public static class PhotonCloud
{
    internal static readonly List<Room> rooms = new List<Room>();
    static int epoch;

    /// <summary>Test hook: every RPC the local client sent to other players, in order.</summary>
    public static readonly List<PhotonRpcRecord> SentRpcs = new List<PhotonRpcRecord>();

    /// <summary>Test hook: clears the cloud (rooms, RPC log) and disconnects the local client silently.</summary>
    public static void Reset()
    {
        epoch++;
        rooms.Clear();
        SentRpcs.Clear();
        PhotonNetwork.ResetClient();
    }

    /// <summary>Test hook: a room made by other players (the first is its master); lobby clients get a list update.</summary>
    public static Room CreateRemoteRoom(string roomName, RoomOptions options, params string[] playerNames)
    {
        if (FindRoom(roomName) != null) throw new InvalidOperationException("Room exists: " + roomName);
        Room r = new Room(roomName, options ?? new RoomOptions());
        foreach (string n in playerNames) r.Players.Add(new PhotonPlayer(false, r.nextActorId++, n));
        r.masterClientId = LowestId(r);
        rooms.Add(r);
        RoomListChanged();
        return r;
    }

    /// <summary>Test hook: a remote player joins the local player's room (OnPhotonPlayerConnected).</summary>
    public static PhotonPlayer AddRemotePlayer(string nickName)
    {
        Room r = InRoom();
        PhotonPlayer p = new PhotonPlayer(false, r.nextActorId++, nickName);
        r.Players.Add(p);
        RoomListChanged();
        Send("OnPhotonPlayerConnected", p);
        return p;
    }

    /// <summary>Test hook: a remote player leaves the local player's room (OnPhotonPlayerDisconnected, then
    /// OnMasterClientSwitched when it was the master).</summary>
    public static void RemoveRemotePlayer(PhotonPlayer remote)
    {
        Room r = InRoom();
        if (remote.isLocal || !r.Players.Remove(remote)) throw new InvalidOperationException("Not a remote player of this room: " + remote);
        RoomListChanged();
        Send("OnPhotonPlayerDisconnected", remote);
        if (remote.ID == r.masterClientId)
        {
            r.masterClientId = LowestId(r);
            Send("OnMasterClientSwitched", r.Players.Find(p => p.ID == r.masterClientId));
        }
    }

    /// <summary>Test hook: an RPC from a remote player arrives at this view (its PhotonMessageInfo names the sender).</summary>
    public static void DeliverRpc(PhotonView view, PhotonPlayer sender, string methodName, params object[] parameters)
    {
        ExecuteRpc(view, sender, methodName, parameters ?? new object[0]);
    }

    static Room InRoom()
    {
        if (PhotonNetwork.room == null) throw new InvalidOperationException("The local player is not in a room.");
        return PhotonNetwork.room;
    }

    internal static Room FindRoom(string roomName) { return rooms.Find(r => r.name == roomName); }

    internal static int LowestId(Room r)
    {
        int id = 0;
        foreach (PhotonPlayer p in r.Players) if (id == 0 || p.ID < id) id = p.ID;
        return id;
    }

    /// <summary>The lobby is told of room list changes, as the cloud sends its updates.</summary>
    internal static void RoomListChanged()
    {
        if (PhotonNetwork.insideLobby) Later(() => { if (PhotonNetwork.insideLobby) Send("OnReceivedRoomListUpdate"); });
    }

    /// <summary>Runs `a` on the next frame, as an answer from the cloud arrives; dropped after Reset.</summary>
    internal static void Later(Action a)
    {
        int e = epoch;
        EngineHost.Post(() => { if (e == epoch) a(); });
    }

    /// <summary>PUN's callback: the message goes to every GameObject with an active MonoBehaviour.</summary>
    internal static void Send(string method, params object[] args)
    {
        List<GameObject> targets = new List<GameObject>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        foreach (UnityEngine.MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
            if (seen.Add(mb.gameObject)) targets.Add(mb.gameObject);
        foreach (GameObject go in targets)
        {
            if (go == null) continue;
            if (args.Length == 0) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            else go.SendMessage(method, args.Length == 1 ? args[0] : args, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal static bool CanSendRpc(string methodName)
    {
        if (PhotonNetwork.inRoom) return true;
        Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" is not sent.");
        return false;
    }

    /// <summary>Calls the [PunRPC] methods of that name on every component of the view's object whose
    /// parameters take the arguments (plus an optional trailing PhotonMessageInfo); IEnumerators run as coroutines.</summary>
    internal static void ExecuteRpc(PhotonView view, PhotonPlayer sender, string methodName, object[] args)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (mb == null) continue;
            foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] call = null;
                if (ps.Length == args.Length && Fits(ps, args)) call = args;
                else if (ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(PhotonMessageInfo) && Fits(ps, args))
                {
                    call = new object[ps.Length];
                    args.CopyTo(call, 0);
                    // The timestamp is the local Time.time, unlike PUN, which stamps the sending
                    // moment in its synced server time (PhotonNetwork.time).
                    call[args.Length] = new PhotonMessageInfo(sender, Time.time, view);
                }
                if (call == null) continue;
                found = true;
                object result;
                try { result = m.Invoke(mb, call); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
                break;
            }
        }
        if (!found)
            Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute that takes " + args.Length + " argument(s).");
    }

    static bool Fits(ParameterInfo[] ps, object[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            Type t = ps[i].ParameterType;
            if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i])) return false;
        }
        return true;
    }
}
