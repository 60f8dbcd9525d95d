using UnityEngine;
[System.Serializable]
public class WaterMovement : UnityEngine.MonoBehaviour
{
    public float speed = 0.700000F;
    public float alpha = 0.500000F;
    public float waveScale = 3;
    public virtual void Update()
    {
        float t = UnityEngine.Time.time;
        // PingPong runs from 0 to 100 and back, scaled to 0 to 15 texture units. At speed 0.7, one
        // direction takes about 143 seconds. Equal x and y make the scroll diagonal.
        float offset = (UnityEngine.Mathf.PingPong((t * speed), 100F) * 0.15F);
        ((UnityEngine.Component)this).gameObject.renderer.material.mainTextureOffset = new UnityEngine.Vector2(offset, offset);
        // Every frame, replaces only the material's alpha with the alpha field and keeps its
        // color.
        float _g = this.alpha;
        UnityEngine.Color _r = ((UnityEngine.Component)this).gameObject.renderer.material.color;
        float _s;
        _r.a = _s = _g;
        UnityEngine.Color _v;
        ((UnityEngine.Component)this).gameObject.renderer.material.color = _v = _r;
        ((UnityEngine.Component)this).gameObject.renderer.material.mainTextureScale = new UnityEngine.Vector2(this.waveScale, this.waveScale);
    }
    public virtual void Main()
    {
    }
}
