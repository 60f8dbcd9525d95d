/*
 * Holds a screen anchor point and turns it into a pixel offset in GUI space, where y grows down
 * from the top edge. offset is written only in update, so update must be called again whenever the
 * screen size may have changed.
 */
using UnityEngine;
[System.Serializable]
public class TextureAnchor
{
    public TextureAnchor.Point anchorPoint = Point.TopLeft;
    public UnityEngine.Vector2 offset;
    [System.Serializable]
    public enum Point
    {
        TopLeft = 0,
        TopRight = 1,
        BottomLeft = 2,
        BottomRight = 3,
        Center = 4,
    }
    public virtual void update()
    {
        switch (this.anchorPoint)
        {
            case Point.TopLeft:
                this.offset = new UnityEngine.Vector2(0, 0);
                break;
            case Point.TopRight:
                this.offset = new UnityEngine.Vector2(UnityEngine.Screen.width, 0);
                break;
            case Point.BottomLeft:
                this.offset = new UnityEngine.Vector2(0, UnityEngine.Screen.height);
                break;
            case Point.BottomRight:
                this.offset = new UnityEngine.Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
                break;
            case Point.Center:
                // Screen sizes are ints, so this is integer division: a 1025 by 769 screen gives
                // (512, 384).
                this.offset = new UnityEngine.Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
                break;
        }
    }
}
