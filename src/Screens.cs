/// <summary>
/// Names five screens: LEVEL, CHARIOTS, HORSES, CHARIOTEERS and MULTIPLAYER_CHARIOTS, numbered from
/// zero.
/// </summary>
public enum SCREENS
{
	LEVEL,
	CHARIOTS,
	HORSES,
	CHARIOTEERS,
	MULTIPLAYER_CHARIOTS
}
