/*
 * Draws the level-select menu with Unity's immediate-mode GUI and starts a championship on the
 * chosen region. Update recomputes the anchor, the resolution scale and four hover strips, and
 * plays the hover clip once when the cursor enters a strip. OnGUI draws the background, the panels
 * and four image buttons with the same scaling. A clicked button plays the click clip, advances
 * that button's image, stores a level number in ChampionshipHUD_GUI.level and loads the
 * Championship scene. OnGUI reads screenMod, so it depends on Update having run first.
 */
using UnityEngine;
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class SelectLevelHUD_GUI : UnityEngine.MonoBehaviour
{
    public TextureGUI background = new TextureGUI();
    public TextureGUI menuBox = new TextureGUI();
    public TextureGUI downBar = new TextureGUI();
    public SwitchGUI greece = new SwitchGUI();
    public SwitchGUI carthage = new SwitchGUI();
    public SwitchGUI gaul = new SwitchGUI();
    public SwitchGUI egypt = new SwitchGUI();
    /// <summary>
    /// Cursor position in GUI space, where y grows downward. It is rebuilt each Update from
    /// Input.mousePosition, whose y grows upward.
    /// </summary>
    private UnityEngine.Vector2 mousePos;
    /// <summary>
    /// Only y is used. It holds the raw Input.mousePosition.y from the moment the cursor entered a
    /// hover strip and is compared with later positions to clear inside.
    /// </summary>
    private UnityEngine.Vector2 lastPos;
    /// <summary>
    /// Hover strips for the buttons. Each strip is the button's rectangle moved 35 pixels down and
    /// cut to a quarter of its height, so the sound fires only over that band.
    /// </summary>
    private UnityEngine.Rect greeceRect;
    private UnityEngine.Rect carthageRect;
    private UnityEngine.Rect gaulRect;
    private UnityEngine.Rect egyptRect;
    public Location topLeft = new Location();
    public UnityEngine.GUIStyle noGuiStyle;
    public float width;
    /// <summary>
    /// Ratio of design width to screen width. Positions are divided by it, and sizes by 1.875 times
    /// it. If fixedWidth equals Screen.width, it is 1 and a 375-pixel texture draws 200 pixels
    /// wide.
    /// </summary>
    public float screenMod;
    public UnityEngine.AudioClip click;
    public UnityEngine.AudioClip over;
    /// <summary>
    /// Latch set when a hover sound plays, so the sound plays once per entry instead of every
    /// frame.
    /// </summary>
    public bool inside;
    public virtual void Update()
    {
        // The anchor is refreshed first because every rectangle below is offset from
        // topLeft.offset.
        this.topLeft.updateLocation();
        this.width = UnityEngine.Screen.width;
        this.screenMod = CWConstants.fixedWidth / this.width;
        this.mousePos = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);
        // Example with screenMod at 1: a 375 by 400 texture gives a strip 200 wide and about 53.3
        // high (400 / 7.5), starting 35 pixels below the button's top.
        this.greeceRect = new UnityEngine.Rect(topLeft.offset.x + this.greece.offset.x / this.screenMod, topLeft.offset.y + this.greece.offset.y / this.screenMod + 35, this.greece.texture.width / (1.875f * this.screenMod), this.greece.texture.height / (1.875f * this.screenMod * 4));
        this.carthageRect = new UnityEngine.Rect(topLeft.offset.x + this.carthage.offset.x / this.screenMod, topLeft.offset.y + this.carthage.offset.y / this.screenMod + 35, this.carthage.texture.width / (1.875f * this.screenMod), this.carthage.texture.height / (1.875f * this.screenMod * 4));
        this.gaulRect = new UnityEngine.Rect(topLeft.offset.x + this.gaul.offset.x / this.screenMod, topLeft.offset.y + this.gaul.offset.y / this.screenMod + 35, this.gaul.texture.width / (1.875f * this.screenMod), this.gaul.texture.height / (1.875f * this.screenMod * 4));
        this.egyptRect = new UnityEngine.Rect(topLeft.offset.x + this.egypt.offset.x / this.screenMod, topLeft.offset.y + this.egypt.offset.y / this.screenMod + 35, this.egypt.texture.width / (1.875f * this.screenMod), this.egypt.texture.height / (1.875f * this.screenMod * 4));
        // The checks are chained, so at most one strip can trigger per frame, and none can while
        // inside is still set.
        if (this.greeceRect.Contains(this.mousePos) && !this.inside)
        {
            this.audio.PlayOneShot(this.over);
            this.lastPos.y = UnityEngine.Input.mousePosition.y;
            this.inside = true;
        }
        else
        {
            if (this.carthageRect.Contains(this.mousePos) && !this.inside)
            {
                this.audio.PlayOneShot(this.over);
                this.lastPos.y = UnityEngine.Input.mousePosition.y;
                this.inside = true;
            }
            else
            {
                if (this.gaulRect.Contains(this.mousePos) && !this.inside)
                {
                    this.audio.PlayOneShot(this.over);
                    this.lastPos.y = UnityEngine.Input.mousePosition.y;
                    this.inside = true;
                }
                else
                {
                    if (this.egyptRect.Contains(this.mousePos) && !this.inside)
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
            // inside clears only after the cursor moves more than 20 pixels vertically from where
            // it entered. Horizontal movement alone never clears it, so sliding sideways onto
            // another button plays no sound.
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
            // The background ignores screenMod and stretches across the whole screen from its own
            // offset.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.background.offset.x, this.background.offset.y, UnityEngine.Screen.width, UnityEngine.Screen.height), this.background.texture, UnityEngine.ScaleMode.StretchToFill, true);
        }
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.menuBox.offset.x / this.screenMod, topLeft.offset.y + this.menuBox.offset.y / this.screenMod, this.menuBox.texture.width / (1.875f * this.screenMod), this.menuBox.texture.height / (1.875f * this.screenMod)), this.menuBox.texture, this.noGuiStyle);
        UnityEngine.GUI.Box(new UnityEngine.Rect(topLeft.offset.x + this.downBar.offset.x / this.screenMod, topLeft.offset.y + this.downBar.offset.y / this.screenMod, this.downBar.texture.width / (1.875f * this.screenMod), this.downBar.texture.height / (1.875f * this.screenMod)), this.downBar.texture, this.noGuiStyle);
        // Buttons use the full texture height and no 35-pixel shift, unlike the hover strips built
        // in Update.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.greece.offset.x / this.screenMod, topLeft.offset.y + this.greece.offset.y / this.screenMod, this.greece.texture.width / (1.875f * this.screenMod), this.greece.texture.height / (1.875f * this.screenMod)), this.greece.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            this.greece.nextTexture();
            // The level is a static field, so its value survives the scene load and is still set
            // once Championship starts. The values are greece 1, carthage 2, gaul 3, egypt 4.
            ChampionshipHUD_GUI.level = 1;
            UnityEngine.Application.LoadLevel("Championship");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.carthage.offset.x / this.screenMod, topLeft.offset.y + this.carthage.offset.y / this.screenMod, this.carthage.texture.width / (1.875f * this.screenMod), this.carthage.texture.height / (1.875f * this.screenMod)), this.carthage.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            this.carthage.nextTexture();
            ChampionshipHUD_GUI.level = 2;
            UnityEngine.Application.LoadLevel("Championship");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.gaul.offset.x / this.screenMod, topLeft.offset.y + this.gaul.offset.y / this.screenMod, this.gaul.texture.width / (1.875f * this.screenMod), this.gaul.texture.height / (1.875f * this.screenMod)), this.gaul.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            this.gaul.nextTexture();
            ChampionshipHUD_GUI.level = 3;
            UnityEngine.Application.LoadLevel("Championship");
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(topLeft.offset.x + this.egypt.offset.x / this.screenMod, topLeft.offset.y + this.egypt.offset.y / this.screenMod, this.egypt.texture.width / (1.875f * this.screenMod), this.egypt.texture.height / (1.875f * this.screenMod)), this.egypt.texture, this.noGuiStyle))
        {
            this.audio.PlayOneShot(this.click);
            this.egypt.nextTexture();
            ChampionshipHUD_GUI.level = 4;
            UnityEngine.Application.LoadLevel("Championship");
        }
    }
    public virtual void Main()
    {
    }
}
