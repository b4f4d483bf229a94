/*
 * Switches the game's UI panels in response to game messages and turns button presses back into
 * game messages. ExecuteRecivedMessage sends each message either to ShowScreen, which hides all
 * four panels, records CurrentScreen and turns on the panels for the new screen, or to the score,
 * high score and timer text updates. The last score received is kept so the score screen can count
 * up to it once its intro tween finishes. Animations and sounds go through the engine singleton
 * and its TweenManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIManager : MyMonoBehavior
{
    public GameObject mainMenu;
    public GameObject gameHUD;
    public GameObject pauseMenu;
    public GameObject gameOverMenu;

	public GameObject titleText1GO;
	public GameObject titleText2GO;
	public GameObject titleText3GO;

	public GameObject startingTileGO;
	public GameObject playerGO;

	public GameObject optionButtonSoundGO;
	public GameObject optionButtonGameCenterGO;

	public GameObject gameHUDTapTutorialButtons;

	public Text gameHUDScoreText;
    public Text gameHUDTimerText;
    public Text gameHUDHighScoreText;
	public Text gameHUDNewHighScoreTitleText;

	public Text gameOverMenuScoreText;
	public Text gameOverTapRestartText;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Image soundButtonImage;

    /// <summary>
    /// Last value from MSG_UPDATE_SCORE; the score screen's count-up targets it.
    /// </summary>
    int score;

	/// <summary>
	/// ShowScreen sets it before building each screen; PauseGame, IsHomeScreen and the score
	/// count-up read it.
	/// </summary>
	public Screens CurrentScreen { get; set; }

	public enum Screens
    {
        Home,
		Game,
		GameWithTutorial,
        GamePause,
        Score
    }

    // Use this for initialization
    protected override void MyStart()
    {

    }
    
    // Update is called once per frame
    protected override void MyUpdate()
    {

    }

    public bool IsHomeScreen()
    {
        return CurrentScreen == Screens.Home;
    }

    public override void ExecuteRecivedMessage(GameMessages.GameMessage iMessageID, object iArgs)
    {
        base.ExecuteRecivedMessage(iMessageID, iArgs);
        switch (iMessageID)
        {
            case GameMessages.GameMessage.MSG_GAME_INITIALIZED:
                OnGameInitialized();
                break;
            // Restart goes back to Home, not straight into a game; MSG_GAMESTART then always opens
            // the tutorial variant of the game screen.
            case GameMessages.GameMessage.MSG_GAME_HOME_MENU:
            case GameMessages.GameMessage.MSG_GAMERESTART:
                ShowScreen(Screens.Home);
                break;
            case GameMessages.GameMessage.MSG_GAMESTART:
                ShowScreen(Screens.GameWithTutorial);
                break;
            case GameMessages.GameMessage.MSG_GAMEPAUSE:
                ShowScreen(Screens.GamePause);
                break;
            // Unpausing shows Game, not GameWithTutorial, so ShowTutorialButtons is not called
            // again.
            case GameMessages.GameMessage.MSG_GAMEUNPAUSE:
                ShowScreen(Screens.Game);
                break;
            case GameMessages.GameMessage.MSG_GAMEOVER:
                ShowScreen(Screens.Score);
                break;
            // Pauses only if a gameplay screen is showing; PauseGame holds the check.
            case GameMessages.GameMessage.MSG_GAMEPAUSE_IF_IN_GAMEPLAY:
                PauseGame();
                break;
            case GameMessages.GameMessage.MSG_UPDATE_SCORE:
                // iArgs is unboxed to int, so these messages must carry a boxed int; any other
                // value or null throws here.
                UpdateScore((int)iArgs);
                break;
            case GameMessages.GameMessage.MSG_UPDATE_HIGH_SCORE:
                UpdateHighScore((int) iArgs);
                break;
            case GameMessages.GameMessage.MSG_UPDATE_GAME_TIMER:
                UpdateTimer((int)iArgs);
                break;
        }
    }

	private void OnGameInitialized()
	{
		RefreshSoundButton();
	}

	private void RefreshSoundButton()
	{
		// Reads the engine's current setting, so after a toggle it shows the state at the time of
		// the call.
		soundButtonImage.sprite = Engine.Instance.IsSoundEnabled ? soundOnSprite : soundOffSprite;
	}

    private void ShowScreen(Screens screen)
    {
        // Every screen change first hides all four panels, so each Show method only has to turn
        // its own panels on.
        ResetUI();
        CurrentScreen = screen;
        switch (screen)
        {
            case Screens.Home:
                ShowHomeScreen();
                break;
            case Screens.Game:
                ShowGameHUDScreen();
                break;
            case Screens.GameWithTutorial:
                ShowGameHUDScreen();
			    ShowTutorialButtons();
			    break;
			case Screens.GamePause:
                ShowPauseScreen();
                break;
            case Screens.Score:
                // The new-high-score text is chosen before the score panel animates in.
                ShowNewHighScore();
                ShowScoreScreen();
                break;
        }
    }

    private void ShowHomeScreen()
    {
        mainMenu.SetActive(true);
		startingTileGO.SetActive(false);
		Engine.Instance.TweenManager.AnimateMainScreenIntro(
			titleText1GO,
			titleText2GO,
			titleText3GO,
			startingTileGO,
			playerGO,
			optionButtonSoundGO,
			optionButtonGameCenterGO);
	}

    private void ShowGameHUDScreen()
    {
        gameHUD.SetActive(true);
    }

	private void ShowTutorialButtons()
	{
		gameHUDTapTutorialButtons.SetActive(true);
	}

	private void ShowPauseScreen()
    {
        pauseMenu.SetActive(true);
    }

    private void ShowScoreScreen()
    {
		startingTileGO.SetActive(false);

		// The text is reset to 0 so the count-up starts from zero, not from the score UpdateScore
		// copied into it.
		gameOverMenuScoreText.text = "0";

		GameScoreMenuAnimation();
    }

	private void GameScoreMenuAnimation()
	{
		Engine.Instance.TweenManager.AnimateGameScoreScreen(gameOverMenuScoreText, gameHUDHighScoreText, gameOverTapRestartText, gameOverMenu, PlayGameScoreAnimation);
	}

	private void PlayGameScoreAnimation()
	{
		// The tween callback can arrive after the player has left the score screen; this check
		// then skips the sound and count-up.
		if (CurrentScreen == Screens.Score)
		{
			Engine.Instance.PlayScoreCounterSound();

			int myScore = 0;
			// Tweens a local int from 0 to the stored score over 0.85 s and writes it on each
			// update, e.g. 0 rising to 42 for a score of 42.
			DOTween.To(() => myScore, x => myScore = x, score, 0.85f)
				.OnUpdate(() => {
					gameOverMenuScoreText.text = myScore.ToString();
				});
		}
	}

	private void UpdateScore(int score)
    {
	    this.score = score;
        string scoreText = score.ToString();
        gameHUDScoreText.text = scoreText;
        // The game-over text gets the same value here, but ShowScoreScreen resets it to 0 before
        // the count-up.
        gameOverMenuScoreText.text = scoreText;

        // The tutorial buttons hide on the first score above 0 and stay hidden while later scores
        // arrive.
        if (score > 0 && gameHUDTapTutorialButtons.activeSelf)
        {
            gameHUDTapTutorialButtons.SetActive(false);
        }
    }

    private void UpdateHighScore(int score)
    {
        gameHUDHighScoreText.text = string.Format("Best: {0}", score);
    }

    private void ShowNewHighScore()
    {
		// Exactly one of the two texts shows: the new-high-score title when the engine reports a
		// new best, otherwise the Best line.
		var isNewHighScore = Engine.Instance.IsNewHighScore;

		Engine.Instance.TweenManager.AnimateNewHighScoreText(gameHUDNewHighScoreTitleText.gameObject);

		gameHUDNewHighScoreTitleText.gameObject.SetActive(isNewHighScore);
	    gameHUDHighScoreText.gameObject.SetActive(!isNewHighScore);
    }

    private void UpdateTimer(int time)
    {
        string timerText = time.ToString();
        gameHUDTimerText.text = timerText;
    }

    private void ResetUI()
    {
        mainMenu.SetActive(false);
        gameHUD.SetActive(false);
        pauseMenu.SetActive(false);
        gameOverMenu.SetActive(false);
    }

    private void PlayButtonSound(bool overrideSettings = false)
    {
	    Engine.Instance.PlayButtonSound(overrideSettings);
    }

    public void OnMainMenuPlayClicked(BaseEventData eventData)
    {
	    Engine.Instance.ShowTapPos(eventData);
        SendGameplayMessage(GameMessages.GameMessage.MSG_GAMESTART);
        PlayButtonSound();
    }

    public void PauseGame()
    {
        // Only the two gameplay screens can pause, so on Home, GamePause or Score this does
        // nothing.
        if (CurrentScreen == Screens.Game || CurrentScreen == Screens.GameWithTutorial)
        {
            SendGameplayMessage(GameMessages.GameMessage.MSG_GAMEPAUSE);
        }
    }

    public void OnGameHUDPauseClicked()
    {
        PauseGame();
        PlayButtonSound();
    }

    public void OnPauseMenuUnpauseClicked()
    {
        SendGameplayMessage(GameMessages.GameMessage.MSG_GAMEUNPAUSE);
        PlayButtonSound();
    }

    public void OnGameOverScreenClicked(BaseEventData eventData)
    {
	    Engine.Instance.ShowTapPos(eventData);
        SendGameplayMessage(GameMessages.GameMessage.MSG_GAMERESTART);
        PlayButtonSound();
    }

	public void OnToggleSoundButtonClicked()
	{
		// The click sound plays with the override flag set and before the toggle message is sent.
		PlayButtonSound(true);
		SendGameplayMessage(GameMessages.GameMessage.MSG_TOGGLE_SOUND);
		// The icon is refreshed after the toggle message is sent, because RefreshSoundButton reads
		// IsSoundEnabled at that moment.
		RefreshSoundButton();

		Engine.Instance.TweenManager.AnimateButtonClick(optionButtonSoundGO);
	}

	public void OnGameCenterButtonClicked()
	{
		Engine.Instance.iOSManagers.ShowLeaderBoard();
		PlayButtonSound();

		Engine.Instance.TweenManager.AnimateButtonClick(optionButtonGameCenterGO);
	}
}
