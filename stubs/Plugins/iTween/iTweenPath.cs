// A small working replacement for iTween's path component, not the real thing: a named list of
// world points. Live paths are kept in a registry (added in OnEnable, removed in OnDisable) so
// that GetPath finds them by name, as the game's path followers expect.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> live = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { if (!string.IsNullOrEmpty(pathName)) live[pathName] = this; }

    void OnDisable()
    {
        iTweenPath p;
        if (pathName != null && live.TryGetValue(pathName, out p) && ReferenceEquals(p, this)) live.Remove(pathName);
    }

    /// <summary>The nodes of the live path of that name (case ignored), or null when there is none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath p;
        if (requestedName != null && live.TryGetValue(requestedName, out p) && p != null) return p.nodes.ToArray();
        Debug.LogError("iTweenPath.GetPath: no live path named '" + requestedName + "'");
        return null;
    }
}
