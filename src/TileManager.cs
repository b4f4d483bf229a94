/*
 * Keeps a ring of 14 tile objects stacked 2.7 units apart, each randomly in the left or right
 * lane. Recycle places a tile at the next height, gives it a side, palette color and any bonus
 * seconds, and stores it in the ring slot that the player's tileIndex walks through in step. Reset
 * rewinds heights, slot and counters. One frame later it builds or recycles the whole pool and
 * plays the tile intros. While running, the pool lifts tiles that fall behind the camera to the
 * top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MyMonoBehavior 
{
    public GameObject tileContainer;
    public GameObject tilePrefab;

    public const float TILE_LEFT_X = -1.5f;
    public const float TILE_RIGHT_X = 1.5f;
    public const float TILE_DELTA_Y = 2.7f;
    public const int NUM_TILES = 14;

    private const int MAX_SPECIAL_TILE_DELTA = 50;
    private int tileCounter;
	private int specialTileNumber;
	private int specialTileDelta;

    private ObjectPool pool;
    private float nextY;
    private int nextIndex;
    private TileObject[] tileObjects;

    private int tileColorIndex;
    private bool colorIdxIncrement;

    protected override void MyStart()
    {
    }

    protected override void Reset()
    {
        // The first tile sits at y 2.7 in slot 0, so a fresh game fills heights 2.7 to 37.8 across
        // slots 0 to 13.
        nextY = TILE_DELTA_Y;
        nextIndex = 0;
		tileCounter = 0;
		tileColorIndex = 0;
		specialTileDelta = 10;
		// The first bonus tile is the 10th one placed.
		specialTileNumber = tileCounter + specialTileDelta;

        StartCoroutine(ResetTiles());
    }

    private IEnumerator ResetTiles()
    {
        yield return null;

        if (pool == null)
        {
            Init();
        }
        else
        {
            pool.Reset();
        }
		pool.ApplyAction(AnimateTiles);
    }
    
    private IEnumerator ShowTiles()
    {
        yield return null;

        tileContainer.SetActive(true);
    }

    private void Init()
    {
		tileObjects = new TileObject[NUM_TILES];
		pool = new ObjectPool(Recycle);

		GameObject tile;
		for (int i = 0; i < NUM_TILES; i++)
		{
			tile = Instantiate(tilePrefab);
			tile.transform.parent = tileContainer.transform;
			// Add runs Recycle at once, which advances nextIndex, so each new TileObject's Index
			// equals the slot it is stored in.
			pool.Add(new TileObject(tile, nextIndex));
		}
    }

	// Update is called once per frame
	protected override void MyUpdate () 
    {
        this.pool.Update();
	}

	void AnimateTiles(TileObject obj)
	{
		if (obj == null) 
		{
			Debug.LogError ("Null tile from pool!");
			return;
		}

		Engine.Instance.TweenManager.AnimateTileIntro (obj.GO);
	}

	private void Recycle(TileObject obj)
    {
        if (obj == null)
        {
            Debug.LogError("Null tile from pool!");
            return;
        }

		// ########### position
        float newX = UnityEngine.Random.Range(0f, 1f) < 0.5f ? TileManager.TILE_LEFT_X : TileManager.TILE_RIGHT_X;
		obj.GO.transform.position = new Vector3(newX, nextY, 0f);

		SpriteRenderer sr = obj.GO.GetComponent<TileComponents>().spriteRenderer;
		Color[] colors = obj.GO.GetComponent<TileComponents>().colors;

		// ########### bonus tile
		this.tileCounter++;
		int bonusSeconds = 0;
		// Bonus gaps widen by 5 up to 50, so bonuses fall on tiles 10, 25, 45, 70 and so on.
		if (this.tileCounter == specialTileNumber) 
		{
			bonusSeconds = 10;
			specialTileDelta = Mathf.Min( MAX_SPECIAL_TILE_DELTA, specialTileDelta + 5);
			specialTileNumber += specialTileDelta;
		}
		

		// ########### color
		if (this.colorIdxIncrement) 
		{
			this.tileColorIndex++;
		} 
		else 
		{
			this.tileColorIndex--;
		}

		// The color index bounces through the palette. From launch with four colors it runs 1, 2,
		// 3, 2, 1, 0, 1, 2. The palette needs at least two entries.
		if (this.tileColorIndex >= colors.Length) 
		{
			this.tileColorIndex = colors.Length - 2;
			this.colorIdxIncrement = !this.colorIdxIncrement;
		}
		else if (this.tileColorIndex < 0) 
		{
			this.tileColorIndex = 1;
			this.colorIdxIncrement = !this.colorIdxIncrement;
		}
		sr.color = colors[this.tileColorIndex];
		// ########### color
		obj.Color = sr.color;

		// ########### bonus secs
		obj.BonusSeconds = bonusSeconds;

		// ########### index
		obj.Side = (int)Mathf.Sign(newX);
		// Side, set just above from the sign of the lane x (-1.5 or 1.5 becomes -1 or 1), is what
		// Move compares against the pressed side.
		tileObjects [nextIndex] = obj;
		nextY += TileManager.TILE_DELTA_Y;
		nextIndex++;
		if (nextIndex == NUM_TILES)
		{
			nextIndex = 0;
		}
	}

	public int GetTileSide(int index)
	{
		// Out-of-range indexes log an error and return a neutral default instead of throwing.
		if (index < 0 || index >= NUM_TILES) 
		{
			Debug.LogError ("Invalid index!");
			return 0;
		}

		return tileObjects [index].Side;
	}

	public Color GetTileColor(int index)
	{
		if (index < 0 || index >= NUM_TILES) 
		{
			Debug.LogError ("Invalid index!");
			return Color.white;
		}

		return tileObjects [index].Color;
	}

	public void AnimateBounce(int index)
	{
		if (index < 0 || index >= NUM_TILES) 
		{
			Debug.LogError ("Invalid index!");
			return;
		}

		Engine.Instance.TweenManager.AnimateTileBounce (tileObjects[index].GO);
	}

	public int GetBonusSeconds(int index)
	{
		if (index < 0 || index >= NUM_TILES) 
		{
			Debug.LogError ("Invalid index!");
			return 0;
		}

		return tileObjects [index].BonusSeconds;
	}

	public override void ExecuteRecivedMessage (GameMessages.GameMessage iMessageID, object iArgs)
	{
		base.ExecuteRecivedMessage (iMessageID, iArgs);

		switch (iMessageID) 
		{
		case GameMessages.GameMessage.MSG_GAME_HOME_MENU:
		case GameMessages.GameMessage.MSG_GAMEOVER:
			// Hidden on the home menu and at game over; a game start resets the tiles and shows
			// the container again on the next frame.
			tileContainer.SetActive(false);
			break;

		case GameMessages.GameMessage.MSG_GAMESTART:
			Reset ();
			StartCoroutine(ShowTiles());
			break;

		case GameMessages.GameMessage.MSG_GAMERESTART:
			break;

		default:
			break;
		}
	}
}
