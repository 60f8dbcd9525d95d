/*
 * Holds the chosen multiplayer mode and room name as static state shared across scenes.
 */
using UnityEngine;

public class MultiplayerMode {

    public enum MULTIPLAYER_MODE
    {
        CREATE_ROOM = 0,
        JOIN_ROOM ,
        JOIN_RANDOM
    };

    public static MULTIPLAYER_MODE currentMultiplayerMode;

    public static string rooomName = string.Empty;

}
