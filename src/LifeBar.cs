/*
 * Each frame, sets the renderer material's _Cutoff from the mouse's horizontal screen position.
 */
using UnityEngine;
using System;

[Serializable]
public class LifeBar : MonoBehaviour
{
    public virtual void Update() =>
        renderer.material.SetFloat(
            "_Cutoff",
            Mathf.InverseLerp(0, Screen.width, Input.mousePosition.x)
        );
    public virtual void Main() { }
}
