/*
 * Animates a water surface by scrolling its material's texture diagonally, fixing its alpha and
 * setting its tiling every frame.
 */
using UnityEngine;
[System.Serializable]
public class WaterMovement : UnityEngine.MonoBehaviour
{
    public float speed = 0.7f;
    public float alpha = 0.5f;
    public float waveScale = 3;
    public virtual void Update()
    {
        float t = UnityEngine.Time.time;
        // PingPong bounces time times speed between 0 and 100, so the offset runs from 0 to 15. At
        // speed 0.7 it turns back after about 143 seconds.
        float offset = (UnityEngine.Mathf.PingPong((t * speed), 100F) * 0.15F);
        this.gameObject.renderer.material.mainTextureOffset = new UnityEngine.Vector2(offset, offset);
        UnityEngine.Color color = this.gameObject.renderer.material.color;
        color.a = this.alpha;
        this.gameObject.renderer.material.color = color;
        this.gameObject.renderer.material.mainTextureScale = new UnityEngine.Vector2(this.waveScale, this.waveScale);
    }
    public virtual void Main()
    {
    }
}
