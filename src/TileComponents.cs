/*
 * Inspector references a tile prefab carries: sprite renderer, bonus label object and color
 * palette.
 */
using UnityEngine;

public class TileComponents : MonoBehaviour 
{
    public SpriteRenderer spriteRenderer;
    public GameObject bonusText;
    public Color[] colors;
}
