// A plain stand-in for the device's activity indicator (the busy spinner), not the real thing:
// nothing is drawn. It prints what it was asked so a run can show it.
using UnityEngine;

public static class ActivityIndicator
{
    public static void StartActivity() { Debug.Log("ActivityIndicator.StartActivity"); }
}
