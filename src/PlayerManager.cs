/*
 * Drives the player. Each running frame, an arrow key or a new tap on the left or right screen
 * half becomes a jump, checked against the tile in the current ring slot. A match tweens onto that
 * tile; a mismatch starts a death sequence that ends by broadcasting MSG_GAMEOVER. Landing
 * callbacks bounce the tile, puff dust and broadcast a score increment. Game messages toggle the
 * trail and camera follow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PlayerManager : MyMonoBehavior
{
    public AudioClip audioLeft;
    public AudioClip audioRight;
    public AudioClip audioFail;
    public ParticleSystem dustParticles;
    public GameObject playerTrail;
    public SpriteRenderer playerSpriteRenderer;

    private AudioSource audioSource;
    private CameraFollow camFollow;
    private float screenHalfX;
    private Vector3 currentPos;
    /// <summary>
    /// Slot in the 14-tile ring that the next jump must match; it wraps back to 0 after NUM_TILES.
    /// </summary>
    private int tileIndex;

    protected override void MyStart()
    {
        // Fetched in MyStart because the base Start runs Reset right after it, and Reset needs
        // camFollow.
        audioSource = GetComponent<AudioSource>();
        camFollow = GetComponent<CameraFollow>();
    }

    protected override void Reset()
    {
        this.tileIndex = 0;
        transform.position = Vector3.zero;
        camFollow.IsEnabled = false;
        currentPos = transform.position;
        // The -0.7 offset pairs with the +0.7 in SmoothMove, so the first jump lands at y -0.7 +
        // 2.7 + 0.7 = 2.7, where TileManager places the first tile.
        currentPos.y -= 0.7f;
        dustParticles.gameObject.SetActive(false);
        
        camFollow.Reset ();
        playerTrail.SetActive(false);
    }

    protected override void MyUpdate()
    {
        HandleInput();
    }

    private void HandleInput()
    {
        if(!Engine.Instance.InputEnabled)
        {
            return;
        }

        if ((Input.GetMouseButtonDown(0)) && EventSystem.current.IsPointerOverGameObject() ||
            Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
        {
            return;
        }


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

        // Integer halving: a width of 1081 gives 540. Taps with x below it go left, the rest go
        // right.
        screenHalfX = Screen.width / 2;
		if (Input.GetKeyDown(KeyCode.LeftArrow) || (showTapPos && tapScreenPos.x < screenHalfX))
        {
            Move(-1);
        }
		else if (Input.GetKeyDown(KeyCode.RightArrow) || (showTapPos && tapScreenPos.x >= screenHalfX))
        {
            Move(1);
        }
    }

    public void EnableIdleAnimation(bool enable)
    {
		Engine.Instance.TweenManager.AnimatePlayerIdle (enable, gameObject);
    }

    private void PlayAudio(AudioClip clip)
    {
        if(! Engine.Instance.IsSoundEnabled )
        {
            return;
        }
        audioSource.clip = clip;
        audioSource.Play();
    }

    private void Move(int side)
    {
        Engine.Instance.LastPlayerInputSide = side;
        this.playerSpriteRenderer.flipX = side == 1? false : true;
        // Tile sides are -1 or 1, so pressing the other side starts the death sequence and skips
        // the jump.
        if (side != Engine.Instance.GetTileSide(tileIndex))
        {
            InitiateDeath();
            return;
        }

        // Score is still 0 only before the first landing, so camera follow switches on with the
        // first good move.
        if (Engine.Instance.Score == 0) 
        {
            camFollow.IsEnabled = true;
        }

        Engine.Instance.CurrentTileColor = Engine.Instance.GetTileColor(tileIndex);
        PlayAudio(side > 0 ? audioRight : audioLeft);

        this.currentPos.y += TileManager.TILE_DELTA_Y;
        this.currentPos.x = side * TileManager.TILE_RIGHT_X;
        // The post-increment passes the slot being jumped to, which the landing callback bounces,
        // then advances to the next slot.
        this.SmoothMove(tileIndex++); 
        if(tileIndex == TileManager.NUM_TILES)
        {
            tileIndex = 0;
        }
    }

    private void InitiateDeath()
    {
		Engine.Instance.InputEnabled = false;
        PlayAudio(audioFail);
        Engine.Instance.IsPlayerDead = true;
		Engine.Instance.TweenManager.PerformCameraShake ();

		this.currentPos.y += TileManager.TILE_DELTA_Y;
        // The failed jump goes one row up and 1.5 units toward the pressed side; from x 0,
        // pressing right ends at x 1.5.
        this.currentPos.x += Engine.Instance.LastPlayerInputSide * TileManager.TILE_RIGHT_X;

		// Chain: wrong-jump tween, then PlayDeath's 20-unit fall, then AfterPlayerDeath broadcasts
		// MSG_GAMEOVER.
		Engine.Instance.TweenManager.AnimatePlayerWrongJump(gameObject, currentPos, PlayDeath);
		camFollow.IsEnabled = false;
    }

    private void PlayDeath()
    {
        this.currentPos.y -= 20;
		Engine.Instance.TweenManager.AnimatePlayerDeathFall(gameObject, currentPos, AfterPlayerDeath);
    }

    private void AfterPlayerDeath()
    {
		SendGameplayMessage(GameMessages.GameMessage.MSG_GAMEOVER);
    }

    private void PlayAfterEffects(int index)
    {
        dustParticles.startColor = Engine.Instance.CurrentTileColor;
        // The particle object is switched off and on again so it re-enables with the new start
        // color on each landing.
        dustParticles.gameObject.SetActive(false);
        dustParticles.gameObject.SetActive(true);
        Engine.Instance.AnimateTileBounce(index);

        SendGameplayMessage(GameMessages.GameMessage.MSG_INCREMENT_SCORE);
    }

    private void SmoothMove(int index)
    {
        Vector3 tgtPos = currentPos;
        tgtPos.y += 0.7f;
        Engine.Instance.TweenManager.AnimatePlayerJump(gameObject, tgtPos, PlayAfterEffects, index);
    }

	public override void ExecuteRecivedMessage (GameMessages.GameMessage iMessageID, object iArgs)
	{
		base.ExecuteRecivedMessage (iMessageID, iArgs);

		switch (iMessageID) 
		{
		case GameMessages.GameMessage.MSG_GAMERESTART:
			Reset ();
			break;
		case GameMessages.GameMessage.MSG_GAMESTART:
			OnGameStart ();
			break;
		case GameMessages.GameMessage.MSG_GAMEOVER:
			OnGameOver ();
			break;
		case GameMessages.GameMessage.MSG_GAMEPAUSE:
			OnGamePause ();
			break;
		case GameMessages.GameMessage.MSG_GAMEUNPAUSE:
			OnGameUnPause ();
			break;
		case GameMessages.GameMessage.MSG_KILL_PLAYER:
			InitiateDeath ();
			break;
		default:
			break;
		}
	}

	private void OnGameStart()
	{
		playerTrail.SetActive (true);
	}

	private void OnGameOver()
	{
		playerTrail.SetActive (false);
	}

	private void OnGamePause()
	{
		camFollow.IsEnabled = false;
	}

	private void OnGameUnPause()
	{
		// Mirrors Move: follow stays off until a move has scored.
		if(Engine.Instance.Score > 0)
		{
			camFollow.IsEnabled = true;
		}
	}
}
