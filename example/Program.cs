// The start: does the host's part that Unity does for the game's scene. It builds the scene's objects
// and wires their fields, steps frames, turns typed commands into input, button clicks and
// application pauses, and prints a line for what the screen shows. Art and sound are named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Printed whenever a line fits no command form, including a known word with the wrong number
	/// of arguments; no frames are stepped and no screen line follows.
	/// </summary>
	const string USAGE = "commands: play, left, right, tap X Y, pause, resume, restart, sound, leaderboard, background, foreground, wait S, quit";

	/// <summary>
	/// Only panels made by Panel are listed here, and PrintScreen names just the ones active in the
	/// hierarchy.
	/// </summary>
	static readonly List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// Every Text made by MakeText is kept, hidden ones too; PrintScreen filters by
	/// activeInHierarchy when it prints.
	/// </summary>
	static readonly List<Text> texts = new List<Text>();

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// A null parent leaves the object at the root. Setting a parent keeps the object's world
		// position, so children made here sit at the parent's current place.
		go.transform.parent = parent?.transform;
		// An active object under an inactive parent still counts as hidden, because
		// activeInHierarchy checks every ancestor.
		go.SetActive(active);
		return go;
	}

	static Text MakeText(string name, GameObject parent, string text, bool active = true)
	{
		Text t = Make(name, parent, active).AddComponent<Text>();
		t.text = text;
		texts.Add(t);
		return t;
	}

	static GameObject Panel(string name, GameObject canvas)
	{
		// Panels start hidden, so nothing under them shows until the game activates the panel.
		GameObject panel = Make(name, canvas, false);
		panels.Add(panel);
		return panel;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// One decimal in the invariant culture, so the point is always '.', whatever the machine's
	/// locale; for example 1.04f gives "1.0" and -0.96f gives "-1.0".
	/// </summary>
	static string F(float f) => f.ToString("F1", CultureInfo.InvariantCulture);

	/// <summary>
	/// Converts seconds to 60 frames per second, rounded: 0.3 gives 18 frames, 1.5 gives 90, and 0
	/// runs no frame.
	/// </summary>
	static void Play(float seconds)
	{
		for (int i = 0, frames = (int)Math.Round(seconds * 60); i < frames; i++)
		{
			Host.Frame();
		}
	}

	static void Main()
	{
		Make("Main Camera").AddComponent<Camera>().orthographicSize = 10f;
		Camera.main.transform.position = new Vector3(0f, 0f, -10f);

		// Host.Frame wakes, starts and updates components in the order they were added, so Engine
		// runs before UIManager and TileManager within each frame.
		GameObject engineGO = Make("Engine");
		Engine engine = engineGO.AddComponent<Engine>();
		UIManager ui = engineGO.AddComponent<UIManager>();
		TileManager tiles = engineGO.AddComponent<TileManager>();
		engineGO.AddComponent<AudioSource>();
		engine.buttonClick = Clip("click");
		engine.scoreCounterAudio = Clip("score-counter");
		engine.playerIntroAudio = Clip("player-intro");

		GameObject playerGO = Make("Player");
		SpriteRenderer playerSprite = playerGO.AddComponent<SpriteRenderer>();
		playerGO.AddComponent<AudioSource>();
		CameraFollow follow = playerGO.AddComponent<CameraFollow>();
		PlayerManager player = playerGO.AddComponent<PlayerManager>();
		player.playerSpriteRenderer = playerSprite;
		player.audioLeft = Clip("hop-left");
		player.audioRight = Clip("hop-right");
		player.audioFail = Clip("fail");
		player.dustParticles = Make("Dust").AddComponent<ParticleSystem>();
		player.playerTrail = Make("Trail", playerGO);
		engine.playerManager = player;

		tiles.tileContainer = Make("Tiles");
		// The prefab is a live scene object. Instantiate copies it with its children, and it
		// points fields such as spriteRenderer and bonusText at the copy's own parts, not at the
		// prefab's.
		tiles.tilePrefab = Make("Tile");
		tiles.tilePrefab.AddComponent<SpriteRenderer>();
		TileComponents tile = tiles.tilePrefab.AddComponent<TileComponents>();
		tile.spriteRenderer = tiles.tilePrefab.GetComponent<SpriteRenderer>();
		tile.colors = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.9f, 0.7f, 0.2f), new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.5f, 0.9f) };
		// Hidden by default; each clone copies this inactive state.
		tile.bonusText = Make("BonusText", tiles.tilePrefab, false);
		tile.bonusText.AddComponent<TextMesh>().text = "+10";

		engine.tapPosEffect = Make("TapEffect", null, false);
		GameObject startingTile = Make("StartingTile");

		GameObject canvas = Make("Canvas");
		ui.mainMenu = Panel("MainMenu", canvas);
		ui.gameHUD = Panel("HUD", canvas);
		ui.pauseMenu = Panel("Pause", canvas);
		ui.gameOverMenu = Panel("GameOver", canvas);
		ui.titleText1GO = MakeText("Title1", ui.mainMenu, "Tap").gameObject;
		ui.titleText2GO = MakeText("Title2", ui.mainMenu, "Left").gameObject;
		ui.titleText3GO = MakeText("Title3", ui.mainMenu, "Right").gameObject;
		GameObject playButton = Make("Play", ui.mainMenu);
		ui.optionButtonSoundGO = Make("Sound", ui.mainMenu);
		ui.soundButtonImage = ui.optionButtonSoundGO.AddComponent<Image>();
		ui.soundOnSprite = new Sprite { name = "SoundOn" };
		ui.soundOffSprite = new Sprite { name = "SoundOff" };
		ui.optionButtonGameCenterGO = Make("Leaderboard", ui.mainMenu);
		ui.startingTileGO = startingTile;
		ui.playerGO = playerGO;
		ui.gameHUDScoreText = MakeText("Score", ui.gameHUD, "0");
		ui.gameHUDTimerText = MakeText("Timer", ui.gameHUD, "");
		ui.gameHUDTapTutorialButtons = MakeText("Tutorial", ui.gameHUD, "tap left or right").gameObject;
		GameObject pauseButton = Make("PauseButton", ui.gameHUD);
		follow.speedBar = Make("SpeedBar", ui.gameHUD).AddComponent<Image>();
		follow.debugWindow = Make("DebugWindow", canvas);
		follow.txtVelocity = MakeText("Velocity", follow.debugWindow, "");
		follow.txtAcceleration = MakeText("Acceleration", follow.debugWindow, "");
		follow.txtMinVelocity = MakeText("MinVelocity", follow.debugWindow, "");
		follow.txtTime = MakeText("Time", follow.debugWindow, "");
		MakeText("Paused", ui.pauseMenu, "Paused");
		GameObject resumeButton = Make("Resume", ui.pauseMenu);
		ui.gameOverMenuScoreText = MakeText("GameOverScore", ui.gameOverMenu, "0");
		ui.gameOverTapRestartText = MakeText("TapRestart", ui.gameOverMenu, "tap to restart");
		// Placed directly under the canvas rather than in a panel, so these show whichever panel
		// is active; NewBest starts hidden.
		ui.gameHUDHighScoreText = MakeText("Best", canvas, "");
		ui.gameHUDNewHighScoreTitleText = MakeText("NewBest", canvas, "New best!", false);
		// EventSystem.current finds this object. IsPointerOverGameObject always answers false, so
		// no tap is swallowed by the UI.
		Make("EventSystem").AddComponent<EventSystem>();

		// Play and restart clicks carry a pointer at the screen centre.
		var centre = new PointerEventData { position = new Vector2(Screen.width / 2, Screen.height / 2) };
		// Each command names the object that must be visible for the click to count, and the
		// handler to call.
		var buttons = new Dictionary<string, (GameObject button, Action click)>
		{
			["play"] = (playButton, () => ui.OnMainMenuPlayClicked(centre)),
			["pause"] = (pauseButton, ui.OnGameHUDPauseClicked),
			["resume"] = (resumeButton, ui.OnPauseMenuUnpauseClicked),
			["restart"] = (ui.gameOverMenu, () => ui.OnGameOverScreenClicked(centre)),
			["sound"] = (ui.optionButtonSoundGO, ui.OnToggleSoundButtonClicked),
			["leaderboard"] = (ui.optionButtonGameCenterGO, ui.OnGameCenterButtonClicked),
		};

		// The first 90 frames let Awake, Start and any opening animation run before the first
		// screen line.
		Play(1.5f);
		PrintScreen(ui, engine, tiles);
		string line;
		// Reading stops at the end of input or at "quit"; Trim lets spaces surround quit.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.FirstOrDefault() ?? "";
			// After each accepted command, 18 frames run; a valid wait overwrites this value
			// through its out argument.
			float seconds = 0.3f;
			if (buttons.TryGetValue(command, out var button) && words.Length == 1)
			{
				// Only a button that the screen shows can be clicked.
				if (button.button.activeInHierarchy)
				{
					button.click();
				}
			}
			else if ((command == "left" || command == "right") && words.Length == 1)
			{
				// The key is queued; Host.Frame calls Input.NextFrame at the start of every frame.
				Host.PressKey(command == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
			}
			else if ((command == "background" || command == "foreground") && words.Length == 1)
			{
				// Every component gets OnApplicationPause, with true for background and false for
				// foreground.
				Host.SendToAll("OnApplicationPause", command == "background");
			}
			else if (command == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			{
				// Queues a touch that begins at this screen position.
				Host.Touch(new Vector2(x, y));
			}
			else if (!(command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f))
			{
				Console.WriteLine(USAGE);
				continue;
			}
			Play(seconds);
			PrintScreen(ui, engine, tiles);
		}
	}

	/// <summary>One line: the active panels, texts and sprites, the tap effect, the player, the camera
	/// and, while the tiles show, the sides of the next tiles above the player.</summary>
	static void PrintScreen(UIManager ui, Engine engine, TileManager tiles)
	{
		Vector3 player = engine.playerManager.transform.position;
		string line = "screen: panels " + string.Join(",", panels.Where(p => p.activeInHierarchy).Select(p => p.name))
			+ " | texts " + string.Join(" ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + "=\"" + t.text + "\""))
			+ " | sprites " + (ui.soundButtonImage.gameObject.activeInHierarchy ? ui.soundButtonImage.sprite?.name : "")
			+ " | player " + F(player.x) + "," + F(player.y) + " | camera " + F(Camera.main.transform.position.y);
		// The tap position shows only while the effect object is active.
		if (engine.tapPosEffect.activeInHierarchy)
		{
			line += " | tap " + F(engine.tapPosEffect.transform.position.x) + "," + F(engine.tapPosEffect.transform.position.y);
		}
		Transform container = tiles.tileContainer.transform;
		if (container.gameObject.activeInHierarchy)
		{
			// Takes the five tiles nearest above the player, counting only those more than half a
			// unit higher. With the player at y 2, a tile at 2.4 is skipped and one at 3 is
			// listed, as L for x < 0 and otherwise R.
			line += " | next " + string.Join(" ", Enumerable.Range(0, container.childCount).Select(container.GetChild)
				.Where(t => t.position.y > player.y + 0.5f).OrderBy(t => t.position.y).Take(5).Select(t => t.position.x < 0 ? "L" : "R"));
		}
		Console.WriteLine(line);
	}
}
