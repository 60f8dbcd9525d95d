/*
 * Runs the settings menu with Unity's immediate-mode GUI, using the same scaling and hover-sound
 * scheme as SelectLevelHUD_GUI. Update refreshes the anchor and resolution scale and returns to
 * MainMenu when Escape is released. It also recomputes hover strips for four buttons and plays the
 * hover clip once per entry. OnGUI draws the background and panels, then four image buttons: two
 * only change their own image, one loads the MovieIntro scene and one loads MainMenu.
 */
using UnityEngine;
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class SettingsHUD_GUI : UnityEngine.MonoBehaviour
{
    public TextureGUI background = new TextureGUI();
    public TextureGUI menuBox = new TextureGUI();
    public TextureGUI downBar = new TextureGUI();
    /// <summary>
    /// SwitchGUI entries whose nextTexture is called on click. Here controls and selectcamera
    /// change only their image; this class changes no other state for them.
    /// </summary>
    public SwitchGUI controls = new SwitchGUI();
    public SwitchGUI difficulty = new SwitchGUI();
    public SwitchGUI selectcamera = new SwitchGUI();
    public SwitchGUI introvideo = new SwitchGUI();
    public TextureGUI mainmenuback = new TextureGUI();
    private UnityEngine.Vector2 mousePos;
    private UnityEngine.Vector2 lastPos;
    /// <summary>
    /// Hover strips. Each is a button's rectangle moved 35 pixels down and cut to a quarter of its
    /// height.
    /// </summary>
    private UnityEngine.Rect controlsRect;
    private UnityEngine.Rect difficultyRect;
    private UnityEngine.Rect selectCameraRect;
    private UnityEngine.Rect introVideoRect;
    private UnityEngine.Rect mainMenuRect;
    public Location topLeft = new Location();
    public UnityEngine.GUIStyle noGuiStyle;
    public float width;
    /// <summary>
    /// fixedWidth divided by Screen.width. For example, if fixedWidth were 640 on a 1280-pixel
    /// screen, this is 0.5, so offsets double and a texture draws at its width divided by 0.9375.
    /// </summary>
    public float screenMod;
    public UnityEngine.AudioClip click;
    public UnityEngine.AudioClip over;
    /// <summary>
    /// Set when a hover sound plays and cleared once the cursor leaves the vertical band around its
    /// entry point, so each entry sounds once.
    /// </summary>
    public bool inside;
    public virtual void Update()
    {
        this.topLeft.updateLocation();
        this.width = UnityEngine.Screen.width;
        this.screenMod = CWConstants.fixedWidth / this.width;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
        // Flips y because Input.mousePosition counts from the bottom while GUI rectangles count
        // from the top.
        this.mousePos = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);
        this.controlsRect = new UnityEngine.Rect(topLeft.offset.x + this.controls.offset.x / this.screenMod, topLeft.offset.y + this.controls.offset.y / this.screenMod + 35, this.controls.texture.width / (1.875f * this.screenMod), this.controls.texture.height / (1.875f * this.screenMod * 4));
        this.selectCameraRect = new UnityEngine.Rect(topLeft.offset.x + this.selectcamera.offset.x / this.screenMod, topLeft.offset.y + this.selectcamera.offset.y / this.screenMod + 35, this.selectcamera.texture.width / (1.875f * this.screenMod), this.selectcamera.texture.height / (1.875f * this.screenMod * 4));
        this.introVideoRect = new UnityEngine.Rect(topLeft.offset.x + this.introvideo.offset.x / this.screenMod, topLeft.offset.y + this.introvideo.offset.y / this.screenMod + 35, this.introvideo.texture.width / (1.875f * this.screenMod), this.introvideo.texture.height / (1.875f * this.screenMod * 4));
        this.mainMenuRect = new UnityEngine.Rect(topLeft.offset.x + this.mainmenuback.offset.x / this.screenMod, topLeft.offset.y + this.mainmenuback.offset.y / this.screenMod + 35, this.mainmenuback.texture.width / (1.875f * this.screenMod), this.mainmenuback.texture.height / (1.875f * this.screenMod * 4));
        // The priority order is controls, camera, intro video, main menu. Only the first strip
        // containing the cursor plays, and none plays while inside is set.
        if (this.controlsRect.Contains(this.mousePos) && !this.inside)
        {
            this.audio.PlayOneShot(this.over);
            this.lastPos.y = UnityEngine.Input.mousePosition.y;
            this.inside = true;
        }
        else
        {
            if (this.selectCameraRect.Contains(this.mousePos) && !this.inside)
            {
                this.audio.PlayOneShot(this.over);
                this.lastPos.y = UnityEngine.Input.mousePosition.y;
                this.inside = true;
            }
            else
            {
                if (this.introVideoRect.Contains(this.mousePos) && !this.inside)
                {
                    this.audio.PlayOneShot(this.over);
                    this.lastPos.y = UnityEngine.Input.mousePosition.y;
                    this.inside = true;
                }
                else
                {
                    if (this.mainMenuRect.Contains(this.mousePos) && !this.inside)
                    {
                        this.audio.PlayOneShot(this.over);
                        this.lastPos.y = UnityEngine.Input.mousePosition.y;
                        this.inside = true;
                    }
                }
            }
        }
        if (this.inside)
        {
            // Example: entering at y 300 keeps inside set for y from 280 to 320. At 321 it clears,
            // and the next strip entered plays the sound again.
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
        // Panels and buttons are sized as the full texture divided by 1.875 times screenMod. They
        // sit where the hover strips sit, minus the 35-pixel shift.
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.menuBox.offset.x / this.screenMod, topLeft.offset.y + this.menuBox.offset.y / this.screenMod, this.menuBox.texture.width / (1.875f * this.screenMod), this.menuBox.texture.height / (1.875f * this.screenMod)), this.menuBox.texture, this.noGuiStyle);
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.downBar.offset.x / this.screenMod, topLeft.offset.y + this.downBar.offset.y / this.screenMod, this.downBar.texture.width / (1.875f * this.screenMod), this.downBar.texture.height / (1.875f * this.screenMod)), this.downBar.texture, this.noGuiStyle);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.controls.offset.x / this.screenMod, topLeft.offset.y + this.controls.offset.y / this.screenMod, this.controls.texture.width / (1.875f * this.screenMod), this.controls.texture.height / (1.875f * this.screenMod)), this.controls.texture, this.noGuiStyle))
        {
            this.controls.nextTexture();
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.selectcamera.offset.x / this.screenMod, topLeft.offset.y + this.selectcamera.offset.y / this.screenMod, this.selectcamera.texture.width / (1.875f * this.screenMod), this.selectcamera.texture.height / (1.875f * this.screenMod)), this.selectcamera.texture, this.noGuiStyle))
        {
            this.selectcamera.nextTexture();
        }
        // The image switches before the MovieIntro scene is requested.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.introvideo.offset.x / this.screenMod, topLeft.offset.y + this.introvideo.offset.y / this.screenMod, this.introvideo.texture.width / (1.875f * this.screenMod), this.introvideo.texture.height / (1.875f * this.screenMod)), this.introvideo.texture, this.noGuiStyle))
        {
            this.introvideo.nextTexture();
            Application.LoadLevel("MovieIntro");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.mainmenuback.offset.x / this.screenMod, topLeft.offset.y + this.mainmenuback.offset.y / this.screenMod, this.mainmenuback.texture.width / (1.875f * this.screenMod), this.mainmenuback.texture.height / (1.875f * this.screenMod)), this.mainmenuback.texture, this.noGuiStyle))
        {
            // Same destination as releasing Escape in Update.
            Application.LoadLevel("MainMenu");
        }
    }
    public virtual void Main()
    {
    }
}
