using UnityEngine;

/// <summary>
/// One texture of the texture-button menus and its offset in 1024 wide menu units.
/// </summary>
[System.Serializable]
public class TextureGUI
{
    public UnityEngine.Texture texture;
    public UnityEngine.Vector2 offset;
}

/// <summary>
/// A TextureGUI that shows one of a set of textures: nextTexture shows the next one, wrapping
/// after the last, and changeTexture shows the given one.
/// </summary>
[System.Serializable]
public class SwitchGUI : TextureGUI
{
    public UnityEngine.Texture[] switchableTextures = new UnityEngine.Texture[0];
    public int current;

    public virtual void nextTexture()
    {
        this.changeTexture((this.current + 1) % this.switchableTextures.Length);
    }

    public virtual void changeTexture(int index)
    {
        this.current = index;
        this.texture = this.switchableTextures[index];
    }
}

/// <summary>
/// The screen anchor of the texture-button menus: the offset that TextureAnchor computes.
/// </summary>
[System.Serializable]
public class Location : TextureAnchor
{
    public virtual void updateLocation()
    {
        this.update();
    }
}
