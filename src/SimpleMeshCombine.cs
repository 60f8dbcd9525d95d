/*
 * Stores mesh-combine settings and object references in public serialized fields, with no behavior
 * of its own.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Simple Mesh Combine")]
public class SimpleMeshCombine : MonoBehaviour
{
    /// <summary>
    /// Serialized values in the Inspector override this initializer default.
    /// </summary>
    public string meshName = "Combined_Meshes";
    public GameObject[] combinedGameOjects;
    public GameObject combined;
    
    public bool _advanced;
    public bool _savedPrefab;
    public bool _generateLightmapUV;

    public virtual void Main() { }
}
