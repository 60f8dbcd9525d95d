// A plain stand-in for the device's activity indicator (the busy spinner), not the real thing:
// nothing is drawn. It keeps what it was asked (starts) so a run can show it.
using UnityEngine;

public static class ActivityIndicator
{
    public static bool active;
    public static int startCount;
    public static void StartActivity() { active = true; startCount++; Debug.Log("ActivityIndicator.StartActivity"); }
}
