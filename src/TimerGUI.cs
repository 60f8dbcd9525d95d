/*
 * Extends TextureGUI with a timer fraction plus left-end, center and right-end textures with their
 * offsets. setTime only stores the value and draws nothing itself.
 */
using UnityEngine;
[System.Serializable]
public class TimerGUI : TextureGUI
{
    public float timerPerct = 1;
    public float desiredWidth = 403;
    public UnityEngine.Texture textureLEnd;
    public UnityEngine.Vector2 offsetLEnd;
    public UnityEngine.Texture textureCenter;
    public UnityEngine.Vector2 offsetCenter;
    public UnityEngine.Texture textureREnd;
    public UnityEngine.Vector2 offsetREnd;
    public virtual void setTime(float newTime)
    {
        this.timerPerct = newTime;
    }
}
