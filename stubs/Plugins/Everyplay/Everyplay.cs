// A plain stand-in for the Everyplay game-video recording service, not the real thing: nothing is
// recorded or shared. It keeps what it was asked (recordings started, sharing shown) so a run can
// show it.
using UnityEngine;

public static class Everyplay
{
    public static int recordingsStarted, sharingShown;

    public static void SetLowMemoryDevice(bool state) { }
    public static void StartRecording() { recordingsStarted++; Debug.Log("Everyplay.StartRecording"); }
    public static void StopRecording() { }
    public static void ShowSharingModal() { sharingShown++; Debug.Log("Everyplay.ShowSharingModal"); }
}

/// <summary>The recording plugin's sample component; the game only holds a field of this type.</summary>
public class EveryplayTest : MonoBehaviour { }
