/// <summary>
/// The direction of Splash.FadeOnGUIAlpha.
/// </summary>
public enum Fade
{
    In,
    Out,
}
