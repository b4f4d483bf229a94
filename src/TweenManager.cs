/*
 * Drives the game's DOTween scale, move and shake animations for the title screen, tiles, player,
 * score screen and buttons. Several methods kill a transform's running tweens, snap its scale to
 * 0.01 and tween it back to 1 with an elastic ease, so a repeat call restarts cleanly. The idle
 * loop and intro tween are kept in fields so later calls can rewind or complete them. The intro
 * hands input and the idle loop back to the engine singleton when it ends, and a jump stops idle,
 * moves the player, then restarts idle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TweenManager
{
	/// <summary>
	/// The looping idle squash tween; it is null while idle is off, so disabling twice does
	/// nothing.
	/// </summary>
	private Tweener playerIdleTweener;
	/// <summary>
	/// Completed by OnPlayerIntroAnimationCompleted to force the player to full scale when the
	/// intro ends.
	/// </summary>
	private Tweener playerIntroTweener;

	private Sequence playerJumpSequence;

	public void AnimateMainScreenIntro(GameObject titleText1GO, GameObject titleText2GO, GameObject titleText3GO, GameObject startingTileGO, GameObject playerGO, GameObject optionButtonSoundGO, GameObject optionButtonGameCenterGO)
	{
		// Idle is stopped first so its looping scale tween does not fight the intro scale tween on
		// the player.
		Engine.Instance.playerManager.EnableIdleAnimation(false);

		// Killing running tweens before the scale reset keeps an unfinished earlier intro from
		// overwriting the new start scale.
		titleText1GO.transform.DOKill();
		titleText2GO.transform.DOKill();
		titleText3GO.transform.DOKill();
		playerGO.transform.DOKill();
		optionButtonSoundGO.transform.DOKill();
		optionButtonGameCenterGO.transform.DOKill();

		titleText1GO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		titleText2GO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		titleText3GO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		playerGO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		optionButtonSoundGO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		optionButtonGameCenterGO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		var seq = DOTween.Sequence();
		// Every tween is inserted at sequence time 0, so the stagger comes from each tween's own
		// SetDelay: titles 0.1, 0.2 and 0.3 s, buttons 0.4 s, player 0.5 s.
		seq.Insert(0f,
			titleText1GO.transform.DOScale(1f, 1.1f).SetDelay(0.1f).SetEase(Ease.OutElastic));
		seq.Insert(0f,
			titleText2GO.transform.DOScale(1f, 1.1f).SetDelay(0.2f).SetEase(Ease.OutElastic));
		seq.Insert(0f,
			titleText3GO.transform.DOScale(1f, 1.1f).SetDelay(0.3f).SetEase(Ease.OutElastic));

		// Two title sounds, at 0.1 and 0.3 s, accompany the three title lines.
		seq.InsertCallback(0.1f, PlayTitleTextSound);
		seq.InsertCallback(0.3f, PlayTitleTextSound);

		seq.Insert(0f,
			optionButtonSoundGO.transform.DOScale(1f, 1.1f).SetDelay(0.4f).SetEase(Ease.OutElastic));
		seq.Insert(0f,
			optionButtonGameCenterGO.transform.DOScale(1f, 1.1f).SetDelay(0.4f).SetEase(Ease.OutElastic));

		playerIntroTweener = playerGO.transform.DOScale(1f, 1.1f).SetDelay(0.5f).SetEase(Ease.OutElastic);
		seq.Insert(0f,
			playerIntroTweener);
		seq.InsertCallback(0.5f, PlayPlayerSound);

		// This callback completes the player tween whatever its progress, so input and idle resume
		// with the player at full scale.
		seq.InsertCallback(1.1f, OnPlayerIntroAnimationCompleted);

		seq.Play();
	}

	private void PlayTitleTextSound()
	{
		Engine.Instance.PlayTitleTextSound();
	}

	private void PlayPlayerSound()
	{
		Engine.Instance.PlayPlayerIntroSound();
	}

	private void OnPlayerIntroAnimationCompleted()
	{
		// Null only before the first intro; Complete jumps the tween to its end scale of 1.
		if (playerIntroTweener != null)
		{
			playerIntroTweener.Complete();
		}
		Engine.Instance.InputEnabled = true;

		Engine.Instance.playerManager.EnableIdleAnimation(true);
	}

	public void AnimateTileIntro(GameObject GO)
	{
		GO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		GO.transform.DOKill();
		// A random duration of 0.6 to 1.2 s and a random delay of 0.1 to 0.3 s make each tile pop
		// in at a different moment.
		GO.transform.DOScale(1f, Random.Range(0.6f, 1.2f)).SetDelay(Random.Range(0.1f, 0.3f)).SetEase(Ease.OutElastic);

	}

	public void AnimateTileBounce(GameObject tileGO)
	{
		float squashScale = 0.7f;

		tileGO.transform.localScale = new Vector3(squashScale, squashScale, squashScale);

		tileGO.transform.DOScale(1f, 0.9f).SetEase(Ease.OutElastic);
	}

	public void AnimatePlayerIdle(bool enable, GameObject playerGO)
	{
		if (enable)
		{
			// Enabling kills all player transform tweens and resets scale to 1, so the loop always
			// runs between 1 and (1.1, 0.9, 1).
			playerGO.transform.DOKill();
			playerGO.transform.localScale = Vector3.one;
			// Loops of -1 with Yoyo repeat forever, taking 0.28 s out and 0.28 s back.
			playerIdleTweener =
				playerGO.transform.DOScale(new Vector3(1.1f, 0.9f, 1f), 0.28f).SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
		}
		else
		{
			if (playerIdleTweener != null)
			{
				// Rewind returns the player to the loop's start scale of 1 instead of leaving it
				// mid-squash.
				playerIdleTweener.Rewind();
				playerIdleTweener = null;
			}
		}
	}

	public void AnimatePlayerJump(GameObject playerGO, Vector3 tileNextPos, System.Action<int> playAfterEffects, int tileIndex)
	{
		Transform pT = playerGO.transform;

		// Order: stop idle, stretch to (0.8, 1.2, 1) while moving to the next tile over 0.1 s,
		// call playAfterEffects at 0.1 s, then restart idle, which also resets the stretch back to
		// scale 1.
		playerJumpSequence = DOTween.Sequence();
		playerJumpSequence.AppendCallback(() =>
		{
			AnimatePlayerIdle(false, playerGO);
		});
		playerJumpSequence.Append(
			pT.DOScale(new Vector3(0.8f, 1.2f, 1f), 0.1f)
		);
		// The move is inserted at 0, so it runs alongside the stretch that follows the zero-length
		// callback.
		playerJumpSequence.Insert(0f,
			pT.DOMove(tileNextPos, 0.1f).SetEase(Ease.OutSine)
		);

		playerJumpSequence.InsertCallback(0.1f, () =>
		{
			// tileIndex is captured when the jump is built, so the after-effects get the index
			// this jump was made for.
			playAfterEffects(tileIndex);
		});

		playerJumpSequence.AppendCallback(() =>
		{
			AnimatePlayerIdle(true, playerGO);
		});
		playerJumpSequence.Play();
	}

	public void AnimatePlayerWrongJump(GameObject playerGO, Vector3 currentPos, TweenCallback playDeath)
	{
		var seq = DOTween.Sequence();
		seq.Insert(0f,
			playerGO.transform.DOMove(currentPos, 0.1f).SetEase(Ease.InOutSine));
		// playDeath runs at time 0, when the 0.1 s move starts, not after it.
		seq.InsertCallback(0f, playDeath);
		seq.Play();
	}

	public void AnimatePlayerDeathFall(GameObject playerGO, Vector3 currentPos, TweenCallback afterPlayerDeath)
	{
		var seq = DOTween.Sequence();
		seq.Insert(0f,
			playerGO.transform.DOMove(currentPos, 0.3f).SetDelay(0.5f).SetEase(Ease.OutSine));
		// 0.8 s is the fall's 0.5 s delay plus its 0.3 s duration.
		seq.InsertCallback(0.8f, afterPlayerDeath);
		seq.Play();
	}

	public void AnimateGameScoreScreen(Text gameOverMenuScoreText, Text gameHUDHighScoreText, Text gameOverTapRestartText, GameObject gameOverMenu, TweenCallback gameScoreAnimation)
	{
		gameOverMenuScoreText.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		gameHUDHighScoreText.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		gameOverTapRestartText.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		// The menu is activated only after its texts are shrunk, so they never show at full size
		// first.
		gameOverMenu.SetActive(true);

		// Only the score text's completion fires gameScoreAnimation; the other two texts finish on
		// their own.
		gameOverMenuScoreText.transform.DOScale(1f, 0.7f).SetDelay(0.1f).SetEase(Ease.OutElastic).OnComplete(gameScoreAnimation);
		gameHUDHighScoreText.transform.DOScale(1f, 0.9f).SetDelay(0.2f).SetEase(Ease.OutElastic);
		gameOverTapRestartText.transform.DOScale(1f, 0.9f).SetDelay(0.3f).SetEase(Ease.OutElastic);
	}

	public void AnimateNewHighScoreText(GameObject GO)
	{
		GO.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		GO.transform.DOKill();
		// Unlike the tile intro, the delay is fixed at 0.2 s and only the duration is random.
		GO.transform.DOScale(1f, Random.Range(0.6f, 1.2f)).SetDelay(0.2f).SetEase(Ease.OutElastic);
	}

	public void PerformCameraShake()
	{
		// Shakes the main camera for 0.2 s with strength 0.5, vibrato 100 and randomness 30.
		Camera.main.DOShakePosition(0.2f, 0.5f, 100, 30f);
	}

	public void AnimateButtonClick(GameObject btnGo)
	{
		float squashScale = 0.4f;

		btnGo.transform.localScale = new Vector3(squashScale, squashScale, squashScale);
		btnGo.transform.DOKill();
		btnGo.transform.DOScale(1f, 0.9f).SetEase(Ease.OutElastic);
	}
}
