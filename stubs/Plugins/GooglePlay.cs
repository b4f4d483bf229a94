// Stand-in for the Google Play plug-in's sign-in and leaderboards: only the members that the project
// calls. A local player signs in at once; each board keeps its best submitted score in memory.
using System;
using System.Collections.Generic;

public class GooglePlayConnection
{
	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

	GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public bool IsConnected => state == GPConnectionState.STATE_CONNECTED;

	/// <summary>Signs the local player in, then raises the result and connected events.</summary>
	public void Connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		GooglePlayManager.Instance.player = new GPPlayer(Environment.UserName);
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = 0 });
		ActionPlayerConnected?.Invoke();
	}
}

public class GooglePlayConnectionResult
{
	/// <summary>0 on success, else an error code.</summary>
	public int code;
	public bool IsSuccess => code == 0;
}

public class GPPlayer
{
	public GPPlayer(string name)
	{
		this.name = name;
		playerId = "local:" + name;
	}

	public string playerId { get; }
	public string name { get; }
}

public class GPScore
{
	public long LongScore { get; set; }
}

public class GPLeaderBoard
{
	internal GPScore best;

	/// <summary>The player's best submitted score, or null when none was submitted.</summary>
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) => best;
}

public class GooglePlayManager
{
	public static GooglePlayManager Instance { get; } = new GooglePlayManager();

	readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public GPPlayer player { get; internal set; }

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		if (!boards.TryGetValue(leaderboardId, out GPLeaderBoard board))
		{
			boards[leaderboardId] = board = new GPLeaderBoard();
		}
		return board;
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		GPLeaderBoard board = GetLeaderBoard(leaderboardId);
		if (board.best == null || score > board.best.LongScore)
		{
			board.best = new GPScore { LongScore = score };
		}
	}

	/// <summary>Prints the board: the player and the best score.</summary>
	public void ShowLeaderBoardById(string leaderboardId)
	{
		GPScore best = GetLeaderBoard(leaderboardId).best;
		Console.WriteLine("leaderboard " + leaderboardId + ": " + (best == null ? "no scores" : "1. " + player.name + " " + best.LongScore));
	}
}
