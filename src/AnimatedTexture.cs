/*
 * Plays a flipbook from a texture sheet, setting the material's main texture offset and scale to
 * one tile each frame.
 */
using UnityEngine;
[System.Serializable]
public class AnimatedTexture : UnityEngine.MonoBehaviour
{
    public int uvAnimationTileX = 8;
    public int uvAnimationTileY = 1;
    public int framesPerSecond = 4;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        // For example, with 8 by 1 tiles at 4 fps and a time of 2.6, the index is 10 and wraps to
        // 2. That gives scale (0.125, 1) and offset (0.25, 0). Rows count down from the top of the
        // sheet.
        int index = (int)(UnityEngine.Time.time * this.framesPerSecond);
        index = index % (this.uvAnimationTileX * this.uvAnimationTileY);
        UnityEngine.Vector2 size = new UnityEngine.Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        int uIndex = index % this.uvAnimationTileX;
        int vIndex = index / this.uvAnimationTileX;
        UnityEngine.Vector2 offset = new UnityEngine.Vector2((uIndex * size.x), (1f - size.y - vIndex * size.y));
        this.renderer.material.SetTextureOffset("_MainTex", offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }
    public virtual void Main()
    {
    }
}
