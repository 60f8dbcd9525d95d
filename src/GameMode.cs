/// <summary>
/// Lists the three modes a game can run in: timeTrail, Championship and multiplayer.
/// </summary>
public enum GameMode
{
	timeTrail,
	Championship,
	multiplayer
}
