using UnityEngine;

/// <summary>
/// The championship picks that the Select*HUD_GUI screens store before they load "Championship".
/// </summary>
public class ChampionshipHUD_GUI : MonoBehaviour
{
    public static int level;
    public static int chariot;
    public static int horse;
    public static int charioteer;
}
