/// <summary>
/// Race state of the track events (100 m, 110 m hurdles, triple jump) and the menu runners, shared by
/// the process, UI and character scripts.
/// </summary>
public class Game_Data
{
	public static GAME_STATE state;
	public static GAME_STATE restate;
	public static BUTTON_STATE button_direct;
	public static bool isPlayerPause;
	public static Player[] player_data;
}
