/*
 * Holds shared string keys: PlayerPrefs keys for high score and sound, a leaderboard ID, and an
 * iCloud key equal to the high-score key.
 */
using UnityEngine;

public class Constants {
	
	#region Constants
	public const string	PLAYER_PREFS_HIGHSCORE		= "hop_HighScore";
	public const string	PLAYER_PREFS_TOGGLE_SOUND		= "hop_ToggleSound";
	public const string	LEADERBOARD_ID			= "YOUR_LEADERBOARD_ID";
	
	public const string	ICLOUD_HIGHSCORE		= "hop_HighScore";
	#endregion
}
