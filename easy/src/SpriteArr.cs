/*
 * Holds inspector-assigned sprite arrays grouped into tile, land, trap, enemy and player
 * categories. It has no behaviour of its own.
 */
using UnityEngine;

public class SpriteArr : MonoBehaviour {

    public Sprite[] Tile_Normal; //0 x 1 y
    public Sprite[] Tile_Special; //2 ~ 6 y
    public Sprite[] Land_Natural1;
	public Sprite[] Land_Natural2;
	public Sprite[] Land_NonNatural1;
	public Sprite[] Land_NonNatural2;
	public Sprite[] Land_Fence_Px1;
	public Sprite[] Land_Fence_Px2;
	public Sprite[] Land_Fence_Px3;
	public Sprite[] Trap_Damage;
    public Sprite[] Trap_Disturb;
    public Sprite[] Enony_Normal;
    public Sprite[] Enony_Boss;
    public Sprite[] Player;
    
    
}
