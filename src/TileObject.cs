/*
 * Per-tile record pairing a pooled GameObject with the side, color and bonus seconds Recycle
 * assigns on each reuse.
 */
using UnityEngine;

public class TileObject
{
	public TileObject(GameObject go, int index, int bonusSeconds = 0)
	{
		GO = go;
		Index = index;
		BonusSeconds = bonusSeconds;

		Side = 0;
	}

	public GameObject GO { get; private set; }
	public int Index { get; private set; }
	public int Side { get; set; } 
	public int BonusSeconds { get; set; }
	public Color Color { get; set; }
}
