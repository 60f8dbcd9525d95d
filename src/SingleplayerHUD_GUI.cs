/*
 * Runs the single-player menu with Unity's immediate-mode GUI. Update refreshes two anchors and
 * the resolution scale, and returns to MainMenu when Escape is released. It also recomputes hover
 * strips for the championship and back buttons and plays the hover clip once per entry. OnGUI
 * draws the background, the panels and the two buttons; championship is placed from the center
 * anchor and everything else from the top-left one. Clicking championship plays the click clip,
 * advances its image and loads Championship. Clicking back plays the click and loads MainMenu.
 */
using UnityEngine;
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class SingleplayerHUD_GUI : UnityEngine.MonoBehaviour
{
    public TextureGUI background = new TextureGUI();
    public TextureGUI menuBox = new TextureGUI();
    public TextureGUI downBar = new TextureGUI();
    public SwitchGUI championship = new SwitchGUI();
    public SwitchGUI quickrace = new SwitchGUI();
    public SwitchGUI mainmenuback = new SwitchGUI();
    private UnityEngine.Vector2 mousePos;
    private UnityEngine.Vector2 lastPos;
    private UnityEngine.Rect championshipRect;
    private UnityEngine.Rect quickraceRect;
    private UnityEngine.Rect mainmenubackRect;
    public Location topLeft = new Location();
    /// <summary>
    /// Anchor used only for the championship button. Both its hover strip and its button add their
    /// offsets to center.offset instead of topLeft.offset.
    /// </summary>
    public Location center = new Location();
    public UnityEngine.GUIStyle noGuiStyle;
    public float width;
    public float screenMod;
    public UnityEngine.AudioClip click;
    public UnityEngine.AudioClip over;
    public bool inside;
    public virtual void Update()
    {
        this.topLeft.updateLocation();
        // Both anchors refresh before any rectangle is built from them.
        this.center.updateLocation();
        this.width = UnityEngine.Screen.width;
        this.screenMod = CWConstants.fixedWidth / this.width;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        this.mousePos = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);
        // Example: if center.offset is (640, 360), screenMod is 1 and the championship offset is
        // (-100, 0), the strip's left edge is at 540 and its top at 395.
        this.championshipRect = new UnityEngine.Rect(center.offset.x + this.championship.offset.x / this.screenMod, center.offset.y + this.championship.offset.y / this.screenMod + 35, this.championship.texture.width / (1.875f * this.screenMod), this.championship.texture.height / (1.875f * this.screenMod * 4));
        this.mainmenubackRect = new UnityEngine.Rect(topLeft.offset.x + this.mainmenuback.offset.x / this.screenMod, topLeft.offset.y + this.mainmenuback.offset.y / this.screenMod + 35, this.mainmenuback.texture.width / (1.875f * this.screenMod), this.mainmenuback.texture.height / (1.875f * this.screenMod * 4));
        // Championship is tested first. The back strip can trigger only when the championship
        // strip did not and inside is clear.
        if (this.championshipRect.Contains(this.mousePos) && !this.inside)
        {
            this.audio.PlayOneShot(this.over);
            this.lastPos.y = UnityEngine.Input.mousePosition.y;
            this.inside = true;
        }
        else
        {
            if (this.mainmenubackRect.Contains(this.mousePos) && !this.inside)
            {
                this.audio.PlayOneShot(this.over);
                this.lastPos.y = UnityEngine.Input.mousePosition.y;
                this.inside = true;
            }
        }
        if (this.inside)
        {
            // Clears the latch after more than 20 pixels of vertical travel from the entry point.
            // Leaving a strip's rectangle does not by itself clear it.
            if (!(UnityEngine.Mathf.Abs(this.lastPos.y - UnityEngine.Input.mousePosition.y) <= 20))
            {
                this.inside = false;
            }
        }
    }
    public virtual void OnGUI()
    {
        if (this.background.texture)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.background.offset.x, this.background.offset.y, UnityEngine.Screen.width, UnityEngine.Screen.height), this.background.texture, UnityEngine.ScaleMode.StretchToFill, true);
        }
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.menuBox.offset.x / this.screenMod, topLeft.offset.y + this.menuBox.offset.y / this.screenMod, this.menuBox.texture.width / (1.875f * this.screenMod), this.menuBox.texture.height / (1.875f * this.screenMod)), this.menuBox.texture, this.noGuiStyle);
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.downBar.offset.x / this.screenMod, topLeft.offset.y + this.downBar.offset.y / this.screenMod, this.downBar.texture.width / (1.875f * this.screenMod), this.downBar.texture.height / (1.875f * this.screenMod)), this.downBar.texture, this.noGuiStyle);
        // Drawn at the full texture height and without the 35-pixel shift used for its hover
        // strip.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(center.offset.x + this.championship.offset.x / this.screenMod, center.offset.y + this.championship.offset.y / this.screenMod, this.championship.texture.width / (1.875f * this.screenMod), this.championship.texture.height / (1.875f * this.screenMod)), this.championship.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            this.championship.nextTexture();
            // nextTexture runs before the scene load is requested.
            Application.LoadLevel("Championship");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.mainmenuback.offset.x / this.screenMod, topLeft.offset.y + this.mainmenuback.offset.y / this.screenMod, this.mainmenuback.texture.width / (1.875f * this.screenMod), this.mainmenuback.texture.height / (1.875f * this.screenMod)), this.mainmenuback.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            Application.LoadLevel("MainMenu");
        }
    }
    public virtual void Main()
    {
    }
}
