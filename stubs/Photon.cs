// Stand-in for Photon PUN (classic API): no server; the room is held in one process and every
// player's client shares the one set of scene objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    /// <summary>Script with a photonView; the view is added to the GameObject at first access if it has none.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        PhotonView view;
        public PhotonView photonView => view ? view : view = GetComponent<PhotonView>() ?? gameObject.AddComponent<PhotonView>();
    }
}

/// <summary>A player of the room.</summary>
public class PhotonPlayer
{
    internal PhotonPlayer(int id) { ID = id; }
    public int ID { get; }
    public bool IsMasterClient => PhotonNetwork.inRoom && PhotonNetwork.masterId == ID;
    public override string ToString() => "#" + ID.ToString("00");
}

/// <summary>The room; only its player count.</summary>
public class Room
{
    internal Room() { }
    public int PlayerCount => PhotonNetwork.playerList.Length;
}

/// <summary>Who an RPC reaches.</summary>
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

/// <summary>Marks a method that RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPCAttribute : Attribute { }

/// <summary>Values written by a view's controller and read by the other players.</summary>
public class PhotonStream
{
    internal readonly List<object> data;
    int read;
    public PhotonStream(bool write, object[] incomingData) { isWriting = write; data = new List<object>(incomingData ?? new object[0]); }
    public bool isWriting { get; }
    public void SendNext(object obj) => data.Add(obj);
    public object ReceiveNext() => read < data.Count ? data[read++] : throw new InvalidOperationException("ReceiveNext past the " + data.Count + " values sent");
}

/// <summary>About a message; the scripts read nothing from it, so it carries nothing here.</summary>
public struct PhotonMessageInfo { }

/// <summary>The network identity of a GameObject: its owner, its observed components and its RPCs.</summary>
public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>The owner's player ID; 0 is a scene view, controlled by the master.</summary>
    public int ownerId;
    public List<Component> ObservedComponents = new();
    public bool isMine => !PhotonNetwork.inRoom || (ownerId == 0 ? PhotonNetwork.player.IsMasterClient : ownerId == PhotonNetwork.player.ID);
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) =>
        PhotonNetwork.Rpc(this, methodName, target, parameters ?? new object[] { null });
}

/// <summary>The network: out of a room at the start, with a local player of ID 1.</summary>
public static class PhotonNetwork
{
    static readonly PhotonPlayer local = new(1);
    static readonly List<PhotonPlayer> players = new();
    static readonly Room theRoom = new();
    static readonly Dictionary<(Type, string), MethodInfo[]> rpcs = new();
    internal static int masterId;

    public static bool inRoom { get; private set; }
    public static bool isMasterClient => inRoom && player.IsMasterClient;
    /// <summary>The player whose client is running right now.</summary>
    public static PhotonPlayer player { get; private set; } = local;
    public static Room room => inRoom ? theRoom : null;
    public static PhotonPlayer[] playerList => players.ToArray();
    public static void LoadLevel(string levelName) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    /// <summary>Leaves the room and sends OnDisconnectedFromPhoton to every script; nothing happens out of a room.</summary>
    public static void Disconnect()
    {
        if (!inRoom) return;
        Leave();
        SendAll("OnDisconnectedFromPhoton");
    }

    /// <summary>Host's part, not PUN API: enters a room with players 1..playerCount; the local one is 1, the master.</summary>
    public static void EnterRoom(int playerCount)
    {
        if (playerCount < 1) throw new ArgumentOutOfRangeException(nameof(playerCount));
        Leave();
        players.AddRange(Enumerable.Range(1, playerCount).Select(id => id == 1 ? local : new PhotonPlayer(id)));
        masterId = 1;
        inRoom = true;
    }

    /// <summary>
    /// Host's part, not PUN API: that player leaves; every script gets OnPhotonPlayerDisconnected,
    /// then the GameObjects of his views are destroyed. The local player leaving is a Disconnect.
    /// </summary>
    public static void PlayerLeaves(int id)
    {
        PhotonPlayer gone = players.Find(p => p.ID == id) ?? throw new ArgumentException("Player " + id + " is not in the room");
        if (gone == local) { Disconnect(); return; }
        players.Remove(gone);
        if (masterId == id) masterId = players.Min(p => p.ID);
        SendAll("OnPhotonPlayerDisconnected", gone);
        foreach (PhotonView v in Engine.Find<PhotonView>(true)) if (v.ownerId == id) UnityEngine.Object.Destroy(v.gameObject);
    }

    internal static void Leave()
    {
        inRoom = false;
        players.Clear();
        masterId = 0;
        player = local;
    }

    static void SendAll(string message, params object[] args)
    {
        foreach (UnityEngine.MonoBehaviour s in Engine.Scripts()) if (s) Engine.Send(s, message, args);
    }

    static void As(PhotonPlayer p, Action run)
    {
        PhotonPlayer before = player;
        player = p;
        try { run(); }
        finally { player = before; }
    }

    internal static void Rpc(PhotonView view, string name, PhotonTargets target, object[] args)
    {
        if (!inRoom) { Debug.LogError("RPC " + name + " called out of a room; nothing runs"); return; }
        var calls = view.GetComponents<Component>().Select(c => (c, m: RpcMethod(c.GetType(), name, args))).Where(x => x.m != null).ToList();
        if (calls.Count == 0) { Debug.LogError("No [PunRPC] " + name + " taking those arguments on " + view.name); return; }
        PhotonPlayer sender = player;
        var others = players.Where(p => p != sender);
        var to = target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered ? others
            : target == PhotonTargets.MasterClient ? players.Where(p => p.ID == masterId) : others.Prepend(sender);
        foreach (PhotonPlayer p in to.ToList())
            As(p, () => { foreach (var (c, m) in calls) if (c) Engine.Call(c, m, args); });
    }

    static MethodInfo RpcMethod(Type type, string name, object[] args)
    {
        if (!rpcs.TryGetValue((type, name), out MethodInfo[] found))
        {
            var list = new List<MethodInfo>();
            for (Type k = type; k != null; k = k.BaseType)
                list.AddRange(k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.IsDefined(typeof(PunRPCAttribute), true)));
            rpcs[(type, name)] = found = list.ToArray();
        }
        return found.FirstOrDefault(m => m.GetParameters().Length == args.Length && m.GetParameters().Select((p, i) =>
            args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
    }

    // Each frame in a room: the controller of a view writes its observed components, every other player reads them.
    internal static void Serialize()
    {
        if (!inRoom) return;
        foreach (PhotonView v in Engine.Find<PhotonView>(false))
        {
            PhotonPlayer owner = players.Find(p => p.ID == v.ownerId) ?? players.Find(p => p.ID == masterId);
            var info = new PhotonMessageInfo();
            foreach (Component c in v.ObservedComponents.ToArray())
            {
                MethodInfo m = c ? Engine.Method(c.GetType(), "OnPhotonSerializeView", 2) : null;
                if (m == null) continue;
                var written = new PhotonStream(true, null);
                As(owner, () => Engine.Call(c, m, written, info));
                foreach (PhotonPlayer p in players.Where(p => p != owner).ToList())
                    As(p, () => Engine.Call(c, m, new PhotonStream(false, written.data.ToArray()), info));
            }
        }
    }
}
