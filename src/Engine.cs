/*
 * Holds the game state (score, saved and session high scores, pause and game-over flags, sound
 * setting and timers) and is the static hub other scripts reach through Instance. It changes state
 * in response to broadcast messages and forwards tile queries to the TileManager on the same
 * GameObject. Reset runs at Start and on restart: it reloads PlayerPrefs values and broadcasts the
 * starting values. Game over updates the high scores, reports analytics and may show an ad.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Engine : MyMonoBehavior
{
	/// <summary>
	/// Set by the first Engine to wake; a later duplicate only logs an error, and the first stays
	/// in place. Every MyMonoBehavior reads it each frame, so an Engine must exist in the scene.
	/// </summary>
	public static Engine Instance { get; private set; }

	public GameObject tapPosEffect;
	public PlayerManager playerManager;

	public bool HasGameStarted { get; private set; }
	public bool IsGameOver { get; private set; }
	public bool IsGamePaused { get; private set; }
	public bool IsPlayerDead { get; set; }
	public bool IsDebugMode { get; private set; }
	public int Score { get; private set; }
	public int HighScore { get; private set; }
	public bool IsNewHighScore { get; private set; }
	public int HighScoreCurrentSession { get; private set; }
	public int TimeInSecs { get; private set; }
	public bool IsSoundEnabled { get; private set; }
	public Color CurrentTileColor { get; set; }
	/// <summary>
	/// Side of the latest move: -1 for left, 1 for right, and 0 after Reset. InitiateDeath uses it
	/// to aim the failed jump.
	/// </summary>
	public int LastPlayerInputSide { get; set; }
	public bool InputEnabled { get; set; }
    public iOSManagers iOSManagers { get; private set;}
    public TweenManager TweenManager { get; private set;}
    public UIManager UIManager { get; private set; }
    public UnityAnalyticsManager UnityAnalytics { get; private set; }

    private TileManager tileManager;

	private const int STARTING_TIME_SECS = 30;

	private float timer;
	/// <summary>
	/// Seconds of running gameplay. It only advances while IsRunning is true, because the base
	/// Update gates MyUpdate, and it is reported rounded at game over.
	/// </summary>
	private float elapsedTimer;

	private const float BUTTON_PRESS_PITCH = 1.81f;
	private const float TITLE_TEXT_PITCH = 2.4f;
	private const float SCORE_COUNTER_PITCH = 1.5f;

	public AudioClip buttonClick;
	public AudioClip scoreCounterAudio;
	public AudioClip playerIntroAudio;
	private AudioSource audioSource;
	private int gameNumber;

    protected override void MyAwake() 
	{
		Application.targetFrameRate = 60;
		HighScoreCurrentSession = 0;
		gameNumber = 0;
		IsDebugMode = false;

		if(Instance != null)
		{
			Debug.LogError("Error: Found duplicate instance of Engine!");
		}
		else
		{
			Instance = this;
		}

        // Created in Awake because Reset, which runs from Start, calls UpdateGameCenterScore on
        // it.
        this.iOSManagers = new iOSManagers();
        this.iOSManagers.LoginToGameCenter();

		this.TweenManager = new TweenManager ();

		this.UIManager = GetComponent<UIManager> ();

		UnityAnalytics = new UnityAnalyticsManager ();

		audioSource = GetComponent<AudioSource> ();
	}

	protected override void MyStart() 
	{
		
	}

	// Update is called once per frame
	protected override void MyUpdate () 
	{
		// Takes the first touch that began this frame, ignores later ones, and flashes the tap
		// effect at its position.
		bool showTapPos = false;
		Vector3 tapScreenPos = Vector3.zero;
		if (Input.touchCount > 0) 
		{
			for (int i = 0, length = Input.touches.Length; i < length; i++) 
			{
				if (Input.touches [i].phase == TouchPhase.Began) 
				{
					showTapPos = true;
					Vector2 screenPos = Input.GetTouch (i).position;
					tapScreenPos = new Vector3 (screenPos.x, screenPos.y, 0);
					break;
				}
			}
		}

		if(showTapPos)
		{
			Vector2 screenPos = new Vector2 (tapScreenPos.x, tapScreenPos.y);
			ShowTapPos (screenPos);
		}
		float dt = Time.deltaTime;
		UpdateTimer (dt);
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns.
	/// The pause message goes out both times, but the session best is cleared only on the way out.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		SendGameplayMessage (GameMessages.GameMessage.MSG_GAMEPAUSE_IF_IN_GAMEPLAY);
		if (isPaused) 
		{
			HighScoreCurrentSession = 0;
		}
	}

	public void ShowTapPos(BaseEventData eventData)
	{
		if (eventData is PointerEventData) 
		{
			PointerEventData pointerEventData = eventData as PointerEventData;
			Vector2 clickPoint = pointerEventData.position;
			ShowTapPos (clickPoint);
		}
	}

	public void ShowTapPos(Vector2 screenPosition)
	{
		Vector3 worldPos = Camera.main.ScreenToWorldPoint (screenPosition);
		worldPos.z = 0;

		// The effect is switched off, moved, then switched on again, so its components re-enable
		// at the new spot on every tap, even if it was still active.
		tapPosEffect.SetActive (false);
		tapPosEffect.transform.position = worldPos;
		tapPosEffect.SetActive (true);
	}

	private void UpdateTimer(float dt)
	{
		elapsedTimer += dt;
	}

	/// <summary>
	/// Runs once from Start and again on MSG_GAMERESTART. HighScore and the sound flag are read
	/// back from PlayerPrefs each time, and sound defaults to on (stored as 1) when nothing is
	/// saved.
	/// </summary>
	protected override void Reset()
	{
		Score = 0;
		IsNewHighScore = false;
		timer = STARTING_TIME_SECS;
		TimeInSecs = STARTING_TIME_SECS;
		elapsedTimer = 0;

		HighScore = 0;
		if(PlayerPrefs.HasKey (Constants.PLAYER_PREFS_HIGHSCORE)) 
		{
			HighScore = PlayerPrefs.GetInt (Constants.PLAYER_PREFS_HIGHSCORE);
		}

		IsSoundEnabled = true;
		if (!PlayerPrefs.HasKey (Constants.PLAYER_PREFS_TOGGLE_SOUND)) 
		{
			PlayerPrefs.SetInt (Constants.PLAYER_PREFS_TOGGLE_SOUND, 1);
		}
		if (PlayerPrefs.HasKey (Constants.PLAYER_PREFS_TOGGLE_SOUND)) 
		{
			IsSoundEnabled = PlayerPrefs.GetInt (Constants.PLAYER_PREFS_TOGGLE_SOUND) == 1;
		}

		HasGameStarted = false;
		IsGameOver = false;
		IsGamePaused = false;
		IsPlayerDead = false;

		LastPlayerInputSide = 0;

		if(tileManager == null)
		{
			tileManager = GetComponent<TileManager> ();
		}

        this.iOSManagers.UpdateGameCenterScore();

		SendGameplayMessage (GameMessages.GameMessage.MSG_GAME_INITIALIZED);
		SendGameplayMessage (GameMessages.GameMessage.MSG_GAME_HOME_MENU);
		SendGameplayMessage (GameMessages.GameMessage.MSG_UPDATE_SCORE, Score);
		SendGameplayMessage (GameMessages.GameMessage.MSG_UPDATE_HIGH_SCORE, HighScore);
		SendGameplayMessage (GameMessages.GameMessage.MSG_UPDATE_GAME_TIMER, TimeInSecs);
	}

	public int GetTileSide(int index)
	{
		return tileManager.GetTileSide (index);
	}

	public Color GetTileColor(int index)
	{
		return tileManager.GetTileColor (index);
	}
		
	public void AnimateTileBounce(int index)
	{
		tileManager.AnimateBounce (index);
	}

	/// <summary>
	/// Index is a ring slot from 0 to NUM_TILES - 1; an invalid one gives 0 bonus seconds and
	/// leaves timer unchanged.
	/// </summary>
	public void ApplyBonusSeconds(int index)
	{
		int secs = tileManager.GetBonusSeconds (index);
		timer += secs;
	}

	/// <summary>
	/// The base Update of every MyMonoBehavior checks this, so per-frame logic stops before the
	/// start, after game over and while paused.
	/// </summary>
	public bool IsRunning()
	{
		return HasGameStarted && !IsGameOver && !IsGamePaused;
	}

	public void PlayButtonSound(bool overrideSettings = false)
	{
		if (!overrideSettings && !IsSoundEnabled) 
		{
			return;
		}

		// All Engine sounds share one AudioSource, so each play replaces the clip and pitch and
		// cuts off the previous sound.
		audioSource.pitch = BUTTON_PRESS_PITCH;
		audioSource.clip = buttonClick;
		audioSource.Play ();
	}

	public void PlayTitleTextSound()
	{
		if(!IsSoundEnabled)
		{
			return;
		}

		audioSource.pitch = TITLE_TEXT_PITCH;
		audioSource.clip = buttonClick;
		audioSource.Play ();
	}

    public void PlayPlayerIntroSound()
    {
        if (!IsSoundEnabled)
        {
            return;
        }

        audioSource.pitch = 0.8f;
        audioSource.clip = playerIntroAudio;
        audioSource.Play();
    }

    public void PlayScoreCounterSound()
	{
		if(!IsSoundEnabled || Score == 0)
		{
			return;
		}

		audioSource.pitch = SCORE_COUNTER_PITCH;
		audioSource.clip = scoreCounterAudio;
		audioSource.Play ();
	}

    private void RestartGame() 
	{
		Reset ();
	}

	private void StartGame()
	{
		HasGameStarted = true;
	}

	private void PauseGame()
	{
		IsGamePaused = true;
	}

	private void UnpauseGame()
	{
		IsGamePaused = false;
	}

	private void SetGameOver()
	{
		IsGameOver = true;
		UpdateHighScore (this.Score);

		UnityAnalytics.ReportGameOver (Score, (int)Mathf.Round (elapsedTimer));

		// Incremented before the check, so the 4th, 8th, 12th game and so on try an ad. If no ad
		// is ready, that turn is skipped.
		gameNumber++;
		if (gameNumber % 4 == 0) 
		{
			ShowAd ();
		}
	}

	public void ShowAd()
	{
		if (Advertisement.IsReady ()) {
            Advertisement.Show();
            Analytics.CustomEvent("adShown");
        }
    }

	private void IncrementScore(int amount = 1)
	{
		Score += amount;
		SendGameplayMessage (GameMessages.GameMessage.MSG_UPDATE_SCORE, Score);
	}

	private void ToggleSound()
	{
		IsSoundEnabled = !IsSoundEnabled;
		// Stored as 1 or 0, the form Reset reads back.
		PlayerPrefs.SetInt (Constants.PLAYER_PREFS_TOGGLE_SOUND, IsSoundEnabled ? 1 : 0);
	}

    /// <summary>
    /// Tracks two bests: the session best, cleared on app pause, and the saved all-time best.
    /// Either one rising triggers a leaderboard submit. For example, with HighScore 20 and session
    /// best 5, a score of 12 raises only the session best and still submits 12.
    /// </summary>
    public void UpdateHighScore(int score)
    {
		bool scoreHasChanged = false;
		if(score > HighScoreCurrentSession)
		{
			HighScoreCurrentSession = score;
			scoreHasChanged = true;
		}

		if(score > HighScore)
		{
			IsNewHighScore = true;

			HighScore = score;
			SaveHighScorePlayerPrefs (score);
			SendGameplayMessage (GameMessages.GameMessage.MSG_UPDATE_HIGH_SCORE, score);

			scoreHasChanged = true;
		}

		if (scoreHasChanged) {
            //submit score to leaderboard
            Instance.iOSManagers.SubmitScoreToLeaderboard(score);
        }
	}

	public void SaveHighScorePlayerPrefs(int score)
	{
		PlayerPrefs.SetInt (Constants.PLAYER_PREFS_HIGHSCORE, score);
	}

	public override void ExecuteRecivedMessage (GameMessages.GameMessage iMessageID, object iArgs)
	{
		base.ExecuteRecivedMessage (iMessageID, iArgs);

		switch (iMessageID) 
		{
		case GameMessages.GameMessage.MSG_GAMESTART:
			StartGame ();
			break;
		case GameMessages.GameMessage.MSG_GAMEOVER:
			SetGameOver ();
			break;
		case GameMessages.GameMessage.MSG_GAMERESTART:
			RestartGame ();
			break;
		case GameMessages.GameMessage.MSG_GAMEPAUSE:
			PauseGame ();
			break;
		case GameMessages.GameMessage.MSG_GAMEUNPAUSE:
			UnpauseGame ();
			break;
		case GameMessages.GameMessage.MSG_INCREMENT_SCORE:
			IncrementScore (1);
			break;
		case GameMessages.GameMessage.MSG_TOGGLE_SOUND:
			ToggleSound ();
			break;
		default:
			break;
		}
	}
}
