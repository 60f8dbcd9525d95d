/*
 * Per-level progress flags; CWConstants.isLevelWon holds one for each level.
 */
using UnityEngine;


[System.Serializable]
public class LevelLock {

    public bool bWon;
    public bool bLocked;
}
