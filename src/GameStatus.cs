/// <summary>
/// Records a game's outcome with exactly two values, won or lost.
/// </summary>
public enum GameStatus
{
	won,
	lost
}
