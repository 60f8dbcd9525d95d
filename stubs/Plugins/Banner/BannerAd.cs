// A plain stand-in for the W3i banner ad, not the real thing: no banner is fetched or drawn. It
// keeps what it was asked (visible, how often shown) so a run can show it.
using UnityEngine;

public static class BannerAd
{
    public static bool visible;
    public static int showCount;
    public static void Show() { visible = true; showCount++; Debug.Log("BannerAd.Show"); }
    public static void Remove() { visible = false; }
}
