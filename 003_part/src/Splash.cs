using UnityEngine;

/// <summary>
/// No behaviour yet; attaching it does nothing.
/// </summary>
public class Splash : MonoBehaviour {
}
