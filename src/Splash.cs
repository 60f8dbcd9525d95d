/*
 * Shows a series of full-screen splash images, fading each in and out, then hands off to loading.
 * Start is a coroutine that goes through the images in order: it assigns each to MaskTexture,
 * fades alpha up to 1, holds for two seconds and fades back to 0. OnGUI draws MaskTexture every
 * frame with the current alpha. After the last image, CheckObbDownload sends a message to the
 * object tagged ObbController or the one tagged LevelLoader, depending on enableObb.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Splash : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D MaskTexture;
    public UnityEngine.Texture2D[] SplashImages;
    [System.NonSerialized]
    public static int depth;
    public float fadeTime = 5F;
    private float alpha;
    public bool enableObb;
    public virtual void OnGUI()
    {
        UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, this.alpha);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.MaskTexture, UnityEngine.ScaleMode.StretchToFill, true, 0);
        UnityEngine.GUI.depth = 1;
    }
    public virtual void Awake()
    {
        UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
    }
    public virtual System.Collections.IEnumerator Start()
    {
        for (int index = 0; index < this.SplashImages.Length; index++)
        {
            this.MaskTexture = this.SplashImages[index];
            // yield return StartCoroutine waits for the fade to finish before the hold begins.
            yield return this.StartCoroutine(this.FadeOnGUIAlpha(this.fadeTime, Fade.In));
            yield return new UnityEngine.WaitForSeconds(2F);
            yield return this.StartCoroutine(this.FadeOnGUIAlpha(this.fadeTime, Fade.Out));
        }
        this.CheckObbDownload();
    }
    public virtual System.Collections.IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
    {
        // Fade.In goes from 0 to 1; any other value goes from 1 to 0.
        float start = (fadeType != Fade.In) ? 1 : 0;
        float end = (fadeType != Fade.In) ? 0 : 1;
        var i = 0f;
        var step = (1F / timer);
        while (i < 1f)
        {
            // i grows by deltaTime / timer each frame. With timer 5 at 50 frames per second, it
            // rises 0.004 a frame and the fade lasts about 250 frames. Mathf.Lerp clamps i, so
            // going past 1 still gives the end value.
            i += step * UnityEngine.Time.deltaTime;
            this.alpha = (UnityEngine.Mathf.Lerp(start, end, i) * 1);
            yield return null;
        }
    }
    public virtual void CheckObbDownload()
    {
        if (this.enableObb)
        {
            UnityEngine.GameObject.FindWithTag("ObbController").BroadcastMessage("ShowDownloadObbGUI", UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            UnityEngine.GameObject.FindWithTag("LevelLoader").SendMessage("LoadNextLevel", 1);
        }
    }
    public virtual void Main()
    {
    }
}
