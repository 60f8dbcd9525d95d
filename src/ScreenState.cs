/// <summary>
/// The screen that NVIDIAShieldController's pad input drives.
/// </summary>
public enum ScreenState
{
	NONE,
	PAUSESCREEN
}
