/*
 * Plays the built example as a separate process through Game. Each test sends text commands and
 * reads back the shown panels, named texts, sprites and the next sides from the screen line. It
 * also checks the lines printed before that screen line and the saved PlayerPrefs.txt. Each Game
 * gets a fresh temp directory unless one is passed in. Prefs can be seeded with key=value lines to
 * start from a saved best or sound setting.
 */
using System.Linq;
using Xunit;

/// <summary>The game's jobs, played through the example as a player plays it (jobs 1 to 9).</summary>
public class GameTests
{
	[Fact]
	public void LaunchShowsTheHomeScreenWithTheSavedBestAndSoundAndSignsIn()
	{
		// The seeded best of 7 and sound value of 0 must show as "Best: 7" and the SoundOff
		// sprite.
		using var game = new Game(prefs: "hop_HighScore=7\nhop_ToggleSound=0\n");
		Assert.Equal("MainMenu", game.Panels);
		Assert.Equal(("Best: 7", "SoundOff"), (game.Text("Best"), game.Part("sprites")));
		Assert.Contains("log: Player authenticated. Id: local:", string.Join("\n", game.Printed));

		using var loud = new Game();
		// With sound on by default, launch plays two clicks and then the intro, in that order.
		Assert.Equal(new[] { "sound: click", "sound: click", "sound: player-intro" }, loud.Printed.Where(l => l.StartsWith("sound:")));
	}

	[Fact]
	public void PlayShowsTheHudWithTheTutorialAndTheTiles()
	{
		using var game = new Game();
		game.Do("play");
		Assert.Equal("HUD", game.Panels);
		Assert.True(game.Shows("Tutorial"));
		// The next field lists five upcoming sides, each L or R.
		Assert.Matches("^[LR]( [LR]){4}$", game.Part("next"));
	}

	[Fact]
	public void HopsOnTheRightSideScoreAndTheCameraFollowsOverRecycledTiles()
	{
		using var game = new Game();
		game.Do("play");
		game.Hop();
		Assert.Equal("1", game.Text("Score"));
		Assert.False(game.Shows("Tutorial"));
		// Printed[0] is the first line the hop printed, which must be a hop sound.
		Assert.Contains("sound: hop-", game.Printed[0]);

		// A touch on the left or right half, drawn where it lands on the 11.25 units wide view.
		bool left = game.NextSide == "L";
		// On x = 0, (100 / 1080 − 0.5) × 11.25 ≈ −4.58 shows as "-4.6", and (1000 / 1080 − 0.5) ×
		// 11.25 ≈ 4.79 shows as "4.8".
		game.Do(left ? "tap 100 500" : "tap 1000 500");
		Assert.Equal("2", game.Text("Score"));
		Assert.StartsWith(left ? "-4.6," : "4.8,", game.Part("tap"));

		float camera = game.Camera;
		for (int i = 0; i < 16; i++)
		{
			game.Hop();
		}
		Assert.Equal("18", game.Text("Score"));
		// After sixteen more hops, the camera must have moved over 20 units while still showing
		// five upcoming sides.
		Assert.True(game.Camera > camera + 20f);
		Assert.Matches("^[LR]( [LR]){4}$", game.Part("next"));
	}

	[Fact]
	public void AWrongSideEndsTheGameCountsTheScoreUpAndSavesTheBest()
	{
		using var game = new Game();
		game.Do("play");
		game.Hop();
		game.Hop();
		game.Hop();
		game.Miss();
		Assert.Equal("sound: fail", game.Printed.Single());
		game.Do("wait 0.6");
		// The game-over score starts at 0 and counts up, though analytics already gets the final
		// 3.
		Assert.Equal(("GameOver", "0"), (game.Panels, game.Text("GameOverScore")));
		Assert.Contains("analytics: game.over score=3", game.Printed);
		game.Do("wait 1.1");
		// Another 1.1 seconds reaches 1 or 2, and one more second reaches 3.
		Assert.InRange(int.Parse(game.Text("GameOverScore")), 1, 2);
		game.Do("wait 1");
		Assert.Equal("3", game.Text("GameOverScore"));
		// A beaten best shows NewBest instead of Best and saves 3.
		Assert.True(game.Shows("NewBest") && !game.Shows("Best"));
		Assert.Contains("hop_HighScore=3", game.Prefs);
	}

	[Fact]
	public void TheCameraCatchesAPlayerWhoWaits()
	{
		using var game = new Game();
		game.Do("play");
		game.Hop();
		// Six seconds without a hop end the game with the score of 1 already made.
		game.Do("wait 6");
		Assert.Equal("GameOver", game.Panels);
		Assert.Contains("analytics: game.over score=1", game.Printed);
	}

	[Fact]
	public void RestartGoesHomeAndANewGamePlays()
	{
		using var game = new Game();
		game.PlayGame(2);
		game.Do("restart");
		Assert.Equal("MainMenu", game.Panels);
		game.Do("wait 1");
		game.Do("play");
		Assert.Equal("0", game.Text("Score"));
		game.Hop();
		Assert.Equal("1", game.Text("Score"));
	}

	[Fact]
	public void PauseResumeAndBackgroundInPlay()
	{
		using var game = new Game();
		game.Do("play");
		game.Hop();
		game.Do("pause");
		Assert.Equal("Pause", game.Panels);
		game.Do("wait 5");
		game.Hop();
		// While paused, both time and hops are ignored.
		Assert.Equal("Pause", game.Panels);
		game.Do("resume");
		Assert.Equal(("HUD", "1"), (game.Panels, game.Text("Score")));
		// Backgrounding during play pauses the game.
		game.Do("background");
		Assert.Equal("Pause", game.Panels);
		game.Do("foreground");
		game.Do("resume");
		game.Hop();
		Assert.Equal(("HUD", "2"), (game.Panels, game.Text("Score")));
	}

	[Fact]
	public void SoundToggleIsSavedAndSilencesTheGame()
	{
		using (var game = new Game())
		{
			game.Do("sound");
			Assert.Equal("SoundOff", game.Part("sprites"));
			Assert.Equal("sound: click", game.Printed.Single());
			int off = game.Log.Count;
			game.Do("wait 1");
			game.PlayGame(1);
			game.Do("restart");
			game.Do("wait 1.5");
			// Only the lines after the toggle are searched: no sound plays through the whole game
			// and restart.
			Assert.DoesNotContain(game.Log.Skip(off), l => l.StartsWith("sound:"));
			Assert.Contains("hop_ToggleSound=0", game.Prefs);
			// A second process in the same directory reads the saved sound setting.
			using var again = new Game(game.Dir);
			Assert.Equal("SoundOff", again.Part("sprites"));
			again.Do("sound");
			Assert.Equal("SoundOn", again.Part("sprites"));
		}
	}

	[Fact]
	public void LeaderboardShowsTheSubmittedBestOnTheHomeScreenOnly()
	{
		using var game = new Game();
		game.Do("leaderboard");
		Assert.Equal("leaderboard YOUR_LEADERBOARD_ID: no scores", game.Printed[0]);
		game.PlayGame(2);
		game.Do("leaderboard");
		// During game over the leaderboard command prints nothing.
		Assert.Empty(game.Printed);
		game.Do("restart");
		game.Do("leaderboard");
		Assert.Matches("^leaderboard YOUR_LEADERBOARD_ID: 1\\. .* 2$", game.Printed[0]);
		using var saved = new Game(prefs: "hop_HighScore=5\n");
		saved.Do("leaderboard");
		// A seeded best of 5 reaches the leaderboard without playing.
		Assert.Matches("^leaderboard YOUR_LEADERBOARD_ID: 1\\. .* 5$", saved.Printed[0]);
	}
}
