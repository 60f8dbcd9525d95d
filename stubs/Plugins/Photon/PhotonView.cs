// A plain stand-in for Photon's network views, RPCs and serialization streams, not the real
// thing: an RPC runs at once on this process's copy of the object (there are no other copies),
// and every RPC asked for is kept (calls, buffered) so a run can show it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

/// <summary>One RPC that a view was asked to send.</summary>
public class PhotonRpcCall
{
    public PhotonView view;
    public int viewID;
    public string methodName;
    public PhotonTargets target;
    public object[] args;
    public override string ToString()
    {
        return "RPC " + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ") view " + viewID + " -> " + target;
    }
}

/// <summary>Who sent a message and when.</summary>
public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;
    public PhotonMessageInfo(PhotonPlayer sender, double timestamp) { this.sender = sender; this.timestamp = timestamp; }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>Every RPC asked for, in order.</summary>
    public static List<PhotonRpcCall> calls = new List<PhotonRpcCall>();
    /// <summary>The buffered RPCs of the current room (cleared on leaving it).</summary>
    public static List<PhotonRpcCall> buffered = new List<PhotonRpcCall>();

    public int viewID;
    /// <summary>True when this process owns the object (the default: there is no other process).</summary>
    public bool isMine = true;
    public PhotonPlayer owner;
    public Component observed;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        var call = new PhotonRpcCall { view = this, viewID = viewID, methodName = methodName, target = target, args = parameters ?? new object[0] };
        calls.Add(call);
        PhotonNetwork.log.Add(call.ToString());
        if (PhotonNetwork.room == null) { Debug.LogError("PhotonView.RPC " + methodName + ": not in a room"); return; }
        if (target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered) buffered.Add(call);
        bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered
            || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        if (here) RunLocally(methodName, call.args);
    }

    /// <summary>Calls the [RPC] methods of that name on this object's components whose parameters fit.</summary>
    void RunLocally(string name, object[] args)
    {
        bool found = false;
        foreach (var c in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            for (var t = c.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || !m.IsDefined(typeof(RPC), true)) continue;
                    object[] values = Fit(m.GetParameters(), args);
                    if (values == null) continue;
                    found = true;
                    try { m.Invoke(c, values); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
        if (!found) Debug.LogError("PhotonView " + viewID + " has no method '" + name + "' marked [RPC] that takes these arguments");
    }

    static object[] Fit(ParameterInfo[] ps, object[] args)
    {
        bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
        if (ps.Length != args.Length && !withInfo) return null;
        for (int i = 0; i < args.Length; i++)
            if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return null;
        if (!withInfo) return args;
        return args.Concat(new object[] { new PhotonMessageInfo(PhotonNetwork.player, Time.time) }).ToArray();
    }

    public override string ToString() { return "View " + viewID + " on " + (gameObject == null ? "?" : gameObject.name) + (isMine ? " (mine)" : ""); }
}

public static class PhotonViewExtensions
{
    public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

/// <summary>
/// The values a view writes for its copies, read back in the same order. A written stream turns
/// into a reading one with ToReading (for tests and the host).
/// </summary>
public class PhotonStream
{
    readonly List<object> values = new List<object>();
    readonly bool writing;
    int next;

    public PhotonStream(bool write) { writing = write; }
    public bool isWriting { get { return writing; } }
    public int Count { get { return values.Count; } }

    /// <summary>A reading stream holding the values written into this one.</summary>
    public PhotonStream ToReading()
    {
        var s = new PhotonStream(false);
        s.values.AddRange(values);
        return s;
    }

    public void SendNext(object obj)
    {
        if (!writing) { Debug.LogError("PhotonStream.SendNext on a reading stream"); return; }
        values.Add(obj);
    }

    public object ReceiveNext()
    {
        if (writing) { Debug.LogError("PhotonStream.ReceiveNext on a writing stream"); return null; }
        if (next >= values.Count) { Debug.LogError("PhotonStream.ReceiveNext: no more values"); return null; }
        return values[next++];
    }

    public void Serialize(ref Vector3 value)
    {
        if (writing) values.Add(value);
        else { object v = ReceiveNext(); if (v is Vector3) value = (Vector3)v; }
    }

    public void Serialize(ref Quaternion value)
    {
        if (writing) values.Add(value);
        else { object v = ReceiveNext(); if (v is Quaternion) value = (Quaternion)v; }
    }
}

namespace Photon
{
    /// <summary>A behaviour that reaches the PhotonView on its object.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
