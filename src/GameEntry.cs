/// <summary>
/// How the player entered the event, in BaseGame.gameMode values (menu_main sets 0 for training
/// and 1 for the olympic entry).
/// </summary>
public class GameEntry
{
	public enum GameMode
	{
		JOIN = 1,
	}
}
