/*
 * Start runs once: it increments the shared selected level index, sets landscape orientation,
 * plays the intro movie (cancellable by touch), then loads the main menu scene.
 */
using UnityEngine;

public class MovieScript : MonoBehaviour {
    bool loadMenu = false;
    void Start()
    {
        Debug.LogError("..");
        // Advances the selected level before build index 2 loads.
        LevelInfo.instance.selectedLevelidx++;
        iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
        iPhoneUtils.PlayMovie("CHARIOTWARSINTROSII.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);
        Application.LoadLevel((int)CWConstants.SCENE_ENUM.MAIN_MENU);
    }
}
