// A plain stand-in for the W3i banner ad, not the real thing: no banner is fetched or drawn. It
// prints what it was asked so a run can show it.
using UnityEngine;

public static class BannerAd
{
    public static void Show() { Debug.Log("BannerAd.Show"); }
    public static void Remove() { Debug.Log("BannerAd.Remove"); }
}
