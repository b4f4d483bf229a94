/*
 * Checks the game's edge rules through the same Game driver: a tie with the saved best, the ad
 * cadence, commands outside play and how a tap splits the screen.
 */
using System.Linq;
using Xunit;

/// <summary>The rules that the game's jobs rest on, played through the example.</summary>
public class RuleTests
{
	[Fact]
	public void ANewBestOnlyWhenTheSavedOneIsBeaten()
	{
		// Equalling the saved best does not beat it.
		using var game = new Game(prefs: "hop_HighScore=1\n");
		game.PlayGame(1);
		Assert.True(game.Shows("Best") && !game.Shows("NewBest"));
		Assert.Equal("Best: 1", game.Text("Best"));
		Assert.Contains("hop_HighScore=1", game.Prefs);
	}

	[Fact]
	public void AnAdEveryFourthGame()
	{
		using var game = new Game();
		for (int i = 1; i <= 4; i++)
		{
			int from = game.Log.Count;
			game.PlayGame(0);
			// The ad line and its analytics event must both appear in game 4, and never both in
			// games 1 to 3.
			Assert.Equal(i == 4, game.Log.Skip(from).Contains("ad: shown") && game.Log.Skip(from).Contains("analytics: adShown"));
			game.Do("restart");
			game.Do("wait 1");
		}
	}

	[Fact]
	public void PauseAndBackgroundDoNothingOutsidePlay()
	{
		using var game = new Game();
		foreach (string command in new[] { "pause", "background", "foreground", "resume" })
		{
			game.Do(command);
			Assert.Equal("MainMenu", game.Panels);
		}
		game.PlayGame(0);
		game.Do("background");
		game.Do("resume");
		Assert.Equal("GameOver", game.Panels);
	}

	[Fact]
	public void TheMiddleOfTheScreenCountsAsTheRightHalf()
	{
		using var game = new Game();
		game.Do("play");
		string side = game.NextSide;
		// x 540 is exactly half of 1080, so this tap scores only when the next side is R.
		game.Do("tap 540 900");
		Assert.Equal(side == "R" ? "1" : "0", game.Text("Score"));
		Assert.Equal(side == "R" ? "sound: hop-right" : "sound: fail", game.Printed.Single());
	}
}
