/// <summary>
/// Ids of the messages sent on the MessageSystemSubject bus.
/// </summary>
public class GameMessages
{
	public enum GameMessage
	{
		MSG_GAME_INITIALIZED,
		MSG_GAME_HOME_MENU,
		MSG_GAMESTART,
		MSG_GAMEPAUSE,
		MSG_GAMEUNPAUSE,
		MSG_GAMEPAUSE_IF_IN_GAMEPLAY,
		MSG_GAMEOVER,
		MSG_GAMERESTART,
		MSG_KILL_PLAYER,
		MSG_INCREMENT_SCORE,
		MSG_UPDATE_SCORE,
		MSG_UPDATE_HIGH_SCORE,
		MSG_UPDATE_GAME_TIMER,
		MSG_TOGGLE_SOUND
	}
}
