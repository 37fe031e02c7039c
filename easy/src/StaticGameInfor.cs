using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared scene state reached from any script; nothing here initialises the controller fields or
/// the flags, so each one is default (null, false or zero) until some other script assigns it.
/// </summary>
public static class StaticGameInfor {

    public static GameController GC;
    public static PlayerController PC;
    public static TileController TC;
    public static LandAnimController LC;
    public static Item IC;
    public static CashItem CIC;
    public static Button BT;
    public static GameObject Player;
    public static string[] ItemName;
    public static bool CharChoFlag;
    public static string CharName;
    public static int CharNum;
    public static bool RLJoyStickFlag;
    public static bool FTutorialflag;
    public static bool FTutorialOnOffFlag;
    public static bool BGMFlag;
    public static float BGMVOLUME;
    public static float BGMSOUND;
    /// <summary>
    /// These lists are created once and live for the whole run; entries added in one scene stay
    /// until something clears them.
    /// </summary>
    public static List<GameObject> Tachi = new List<GameObject>();
    public static List<GameObject> Mongchi = new List<GameObject>();
    public static List<GameObject> Pooling = new List<GameObject>();
    public static List<GameObject> Turtle = new List<GameObject>();
    public static List<GameObject> Mole = new List<GameObject>();
    public static List<GameObject> CooCoo = new List<GameObject>();
    public static List<GameObject> Land = new List<GameObject>();
    public static List<GameObject> NorTile = new List<GameObject>();
    public static List<GameObject> InItemList = new List<GameObject>();
    public static List<TeleportTile> TeleportTile = new List<TeleportTile>();
    public static List<MovingWalkTile> MovingWalkTile = new List<MovingWalkTile>();
    public static List<FlipTile> FlipTileList = new List<FlipTile>();
    public static List<FlipTile> TripleTileList = new List<FlipTile>();
    public static List<Navi> NaviList = new List<Navi>();
}
