/*
 * Builds a stage at run time from an XML file under Resources/Xml. It reads the game modes, the
 * tile and trap layout, the controller settings, the player start, the enemies and the items, and
 * pushes each into the controllers taken from StaticGameInfor and into MapSetting components on
 * scene objects tagged "Maping". SetMapSet must run before Start, because Start calls xmlLoad,
 * which needs the stage name and the tagged objects. Tile setters find each MapSetting by the x
 * and z of positions read under /FlipFlip. They share the MS field as scratch, so a later setter
 * overwrites an earlier one at the same position. The Get helpers turn element text into arrays in
 * document order and report a missing value as null, string.Empty or -100, which callers replace
 * with a default or treat as a reason to skip.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Security;
using System.Globalization;

//20150525 MapingReSet 스테이지 파일 생성
public class MapingReSet : MonoBehaviour
{
  /// <summary>
  /// This class never assigns it. SetGameCtrl writes MapSize and ButtonCount into it, so it must be
  /// set before Start runs.
  /// </summary>
  public MapingSet MPS;
  GameController GC;
  PlayerController PC;
  TileController TC;
  Item IC;
  /// <summary>
  /// Holds the enemy just spawned only while its component is configured. Each enemy setter
  /// overwrites it on every iteration.
  /// </summary>
  GameObject temp;
  /// <summary>
  /// Scratch reference shared by every tile and trap setter. Each loop iteration reassigns it from
  /// GetMaping before writing through it.
  /// </summary>
  MapSetting MS;

  SpriteArr SA;
  PrefabArr PFA;
  /// <summary>
  /// The two alternating sprites that SetNTSprite reads and SetNorTile paints in a checkerboard.
  /// They stay null if the NTSprite entries are missing.
  /// </summary>
  Sprite StartTileSprite1;
  Sprite StartTileSprite2;
  Sprite BossTileTexture;
  string StageName;
  TextAsset textAsset;
  /// <summary>
  /// Every scene object tagged "Maping", captured once in SetMapSet. GetMaping searches only this
  /// snapshot, so objects tagged later are not found.
  /// </summary>
  GameObject[] Maping;

  /// <summary>
  /// Must run before Start. xmlLoad reads StageName to pick the resource and needs Maping filled
  /// for every tile lookup.
  /// </summary>
  public void SetMapSet(string _StageName)
  {
    StageName = _StageName;
    Maping = GameObject.FindGameObjectsWithTag("Maping");
  }
        
  void Start()
  {
    // The controllers come from StaticGameInfor statics, so those must be filled before this Start
    // runs. SpriteArr and PrefabArr must be on this same GameObject.
    GC = StaticGameInfor.GC;
    PC = StaticGameInfor.PC;
    TC = StaticGameInfor.TC;
    IC = StaticGameInfor.IC;
    SA = this.gameObject.GetComponent<SpriteArr>();
    PFA = this.gameObject.GetComponent<PrefabArr>();

    // Forces a fullscreen 16:9 size from the current width. Integer division truncates first, so a
    // width of 1280 gives 1280 / 16 * 9 = 720, and a width of 1000 gives 62 * 9 = 558.
    Screen.SetResolution(Screen.width, Screen.width / 16 * 9, true);

    xmlLoad();
  }
  void xmlLoad()
  {
    XmlDocument xmldoc = new XmlDocument();
    // Loads Resources/Xml/<StageName> as text. Every XPath below is rooted at /FlipFlip, so the
    // stage file's document element must carry that name or no values are found.
    textAsset = (TextAsset)Resources.Load("Xml/" + StageName, typeof(TextAsset));

    xmldoc.LoadXml(textAsset.text);

    // Modes are set first, then the tile layout, then SetGameCtrl (whose SetFixTile reads
    // TC.tiles) and the player, then enemies and items. IC.SetOBJAttribute is called only after
    // SetItem has filled the item controller.
    SetGameCtrlMode(xmldoc);
    SetMap(xmldoc);
    SetGameCtrl(xmldoc);
    SetPlayer(xmldoc);

    // An enemy kind is spawned only when its Count text is not exactly "0". The comparison is on
    // the raw string, so "00" still spawns. If the Count element is missing, [0] returns null and
    // reading InnerText throws, so these sections must exist in the file.
    XmlNodeList questionNodeList = xmldoc.SelectNodes("/FlipFlip/CooCoo/Count");
    if (questionNodeList[0].InnerText != "0")
      SetBoss2(xmldoc);

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/Tachi/Count");
    if (questionNodeList[0].InnerText != "0")
      SetTachi(xmldoc);

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/Mongchi/Count");
    if (questionNodeList[0].InnerText != "0")
      SetMongchi(xmldoc);


    questionNodeList = xmldoc.SelectNodes("/FlipFlip/Pooling/Count");
    if (questionNodeList[0].InnerText != "0")
      SetPooling(xmldoc);

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/Turtle/Count");
    if (questionNodeList[0].InnerText != "0")
      SetTurtle(xmldoc);

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/Mole/Count");
    // Only the Mole count is null-checked, so a stage file may leave the Mole section out
    // entirely.
    if (questionNodeList[0] != null && questionNodeList[0].InnerText != "0")
      SetMole(xmldoc);


    SetItem(xmldoc);
    IC.SetOBJAttribute();

    Debug.Log("SetReSet");

  }

  //20150615 맵 설정
  void SetMap(XmlDocument xmldoc)
  {
    // SetLand runs first, and SetNTSprite must come before SetNorTile, which paints with the
    // sprites it loads. Every setter writes through GetMaping, so a position listed under several
    // kinds keeps the MapType and sprite of the last setter to touch it; for example, Hide wins
    // over Thorn.
    SetLand(xmldoc);
    SetNTSprite(xmldoc);
    SetNorTile(xmldoc);
    SetMovingWalk(xmldoc);
    SetBroken(xmldoc);
    SetSlowTile(xmldoc);
    SetGround(xmldoc);
    SetTeleport(xmldoc);
    SetTriple(xmldoc);
    SetItemTile(xmldoc);
    SetCannon(xmldoc);

    SetThorn(xmldoc);
    SetFlame(xmldoc);
    SetHide(xmldoc);
  }
  //20150605 mapsetting scrpte get Function , 자식 오브젝트(sprite) 접근 Fuc
  MapSetting GetMaping(Vector3 tilePos)
  {
    // Linear search that compares x and z with exact float equality and ignores y. The first match
    // wins, and null comes back when nothing matches. Callers dereference the result directly, so
    // each position in the file must equal a Maping object's transform position exactly.
    foreach (GameObject forObj in this.Maping)
    {
      if (forObj.transform.position.x == tilePos.x)
      {
        if (forObj.transform.position.z == tilePos.z)
        {
          return forObj.GetComponent<MapSetting>();
        }
      }
    }
    return null;
  }

  //20150605 xml 파일의 sprite tag를 확인해서 리턴
  Sprite ChackTag(string sprite)
  {
    // Routes a sprite name to one SpriteArr array by substring, then SpriteArrIndex needs an exact
    // name match inside that array. The leading underscore in "_Natural1" stops a name such as
    // "Land_NonNatural1" from matching it, so that name falls through to the NonNatural1 branch. A
    // Land name that matches no subcategory goes on into the Tile and Trap checks, and null
    // results when nothing matches.
    if (sprite.IndexOf("Land") >= 0)
    {
      if (sprite.IndexOf("_Natural1") >= 0)
        return SpriteArrIndex(SA.Land_Natural1, sprite);
      else if (sprite.IndexOf("_Natural2") >= 0)
        return SpriteArrIndex(SA.Land_Natural2, sprite);
      else if (sprite.IndexOf("NonNatural1") >= 0)
        return SpriteArrIndex(SA.Land_NonNatural1, sprite);
      else if (sprite.IndexOf("NonNatural2") >= 0)
        return SpriteArrIndex(SA.Land_NonNatural2, sprite);
      else if (sprite.IndexOf("Fence") >= 0)
      {
        if (sprite.IndexOf("Px1") >= 0)
          return SpriteArrIndex(SA.Land_Fence_Px1, sprite);
        else if (sprite.IndexOf("Px2") >= 0)
          return SpriteArrIndex(SA.Land_Fence_Px2, sprite);
        else if (sprite.IndexOf("Px3") >= 0)
          return SpriteArrIndex(SA.Land_Fence_Px3, sprite);
      }
    }
    if (sprite.IndexOf("Tile") >= 0)
    {
      if (sprite.IndexOf("Normal") >= 0)
        return SpriteArrIndex(SA.Tile_Normal, sprite);
      else if (sprite.IndexOf("Special") >= 0)
        return SpriteArrIndex(SA.Tile_Special, sprite);
    }
    if (sprite.IndexOf("Trap") >= 0)
    {
      if (sprite.IndexOf("Damage") >= 0)
        return SpriteArrIndex(SA.Trap_Damage, sprite);
      else if (sprite.IndexOf("Disturb") >= 0)
        return SpriteArrIndex(SA.Trap_Disturb, sprite);
    }
    return null;
  }
  //20150616 스프라이트 배열 Index 조사 sprite의 Name값이 같은 배열 ARRsprite값 리턴
  Sprite SpriteArrIndex(Sprite[] SArr, string sprite)
  {
    // Returns the first element whose name equals the text exactly (ordinal, case-sensitive), or
    // null. An empty array also yields null.
    for (int n = 0; n < SArr.Length; n++)
    {
      if (SArr[n].name.Equals(sprite))
        return SArr[n];
    }
    return null;
  }

  /// <summary>
  /// Only the exact text "On" yields On. Anything else, including a null entry, gives Off.
  /// </summary>
  ActiveType GetActiveType(string at)
  {
    switch (at)
    {
      case "On":
        return ActiveType.On;
      case "Off":
        return ActiveType.Off;
      default:
        return ActiveType.Off;

    }
  }
  /// <summary>
  /// Null entries from the placeholder array in SetTeleport fall to the default One.
  /// </summary>
  WayVecter GetWayVecter(string wv)
  {
    switch (wv)
    {
      case "One":
        return WayVecter.One;
      case "Two":
        return WayVecter.Two;
      default:
        return WayVecter.One;
    }
  }
  /// <summary>
  /// Matching is case-sensitive, and up is spelled "UP". Any other text, or null, falls back to
  /// Right.
  /// </summary>
  FourVecter GetFourVecter(string fv)
  {
    switch (fv)
    {
      case "Right":
        return FourVecter.Right;
      case "Left":
        return FourVecter.Left;
      case "UP":
        return FourVecter.UP;
      case "Down":
        return FourVecter.Down;
      default:
        return FourVecter.Right;
    }
  }

  /// <summary>
  /// Null entries from the placeholder arrays in SetMovingWalk and SetFlame land on the default
  /// None.
  /// </summary>
  TwoVecter GetTwoVecter(string tv)
  {
    switch (tv)
    {
      case "RightRot":
        return TwoVecter.RightRot;
      case "LeftRot":
        return TwoVecter.LeftRot;
      case "UpDown":
        return TwoVecter.UpDown;
      case "LeftRight":
        return TwoVecter.LeftRight;
      case "DownLeft":
        return TwoVecter.DownLeft;
      case "UpLeft":
        return TwoVecter.UpLeft;
      case "DownRight":
        return TwoVecter.DownRight;
      case "UpRight":
        return TwoVecter.UpRight;
      default:
        return TwoVecter.None;
    }
  }

  /// <summary>
  /// Only "True" with a capital T returns true. "true", "TRUE" or a null entry all give false.
  /// </summary>
  bool GetFlag(string flag)
  {
    switch (flag)
    {
      case "True":
        return true;
      case "False":
        return false;
      default:
        return false;
    }
  }
  #region Map

  //20150617 land 설치
  void SetLand(XmlDocument xmldoc)
  {
    // These are parallel arrays: entry i of Sprite, LandState, X and Y belongs to position i, so
    // each needs at least as many elements as there are positions. X and Y are required even
    // though only Multi land uses them, and any missing array ends the whole Land pass.
    string Node = "Tiles/Land";
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }

    string[] land = GetstringArrAttribute(xmldoc, Node, "LandState");
    if (land == null)
    {
      Debug.Log("LandState == null"); return;
    }
    int[] Xvalue = GetintArrAttribute(xmldoc, Node, "X");
    if (Xvalue == null)
    {
      Debug.Log("X == null"); return;
    }
    int[] Yvalue = GetintArrAttribute(xmldoc, Node, "Y");
    if (Yvalue == null)
    {
      Debug.Log("Y == null"); return;
    }


    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.MT = MapType.Landmark;
      MS.SetTilePos(thisPos[i]);
      // LandState text other than the four known values leaves MS.land as it was.
      if (land[i] == "None")
      {
        MS.land = LandState.None;
      }
      else if (land[i] == "Single")
      {
        MS.land = LandState.Single;
      }
      else if (land[i] == "Multi")
      {
        MS.land = LandState.Multi;
        MS.X = Xvalue[i];
        MS.Y = Yvalue[i];
      }
      else if (land[i] == "Fence")
      {
        MS.land = LandState.Fence;
      }
    }
  }
  void SetNTSprite(XmlDocument xmldoc)
  {
    // If StartTileSprite1 is found but StartTileSprite2 is not, the method returns early with only
    // the first sprite set.
    string Node = "Tiles/Tile/NTSprite";
    string sprite = GetstringAttribute(xmldoc, Node, "StartTileSprite1");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    StartTileSprite1 = ChackTag(sprite);
    sprite = GetstringAttribute(xmldoc, Node, "StartTileSprite2");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    StartTileSprite2 = ChackTag(sprite);

  }
  void SetNorTile(XmlDocument xmldoc)
  {
    string Node = "Tiles/Tile/NorTile";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }

    for (int i = 0; i < thisPos.Length; i++)
    {

      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.NorTile;
      // Checkerboard by coordinate parity: matching parity of x and z gets sprite 1, and mixed
      // parity gets sprite 2. The C# float remainder of a negative odd number is -1, not 1, but it
      // still differs from 0, so (-1, -1) goes to the else/else branch and gets sprite 1, the same
      // as (1, 1).
      if (thisPos[i].x % 2 == 0)
      {
        if (thisPos[i].z % 2 == 0)
        {
          MS.GetIMG().sprite = StartTileSprite1;
        }
        else
        {
          MS.GetIMG().sprite = StartTileSprite2;
        }
      }
      else
      {
        if (thisPos[i].z % 2 == 0)
        {
          MS.GetIMG().sprite = StartTileSprite2;
        }
        else
        {
          MS.GetIMG().sprite = StartTileSprite1;
        }
      }
    }
  }
  void SetTeleport(XmlDocument xmldoc)
  {
    // LinkPos entries pair with ThisPos entries by index. The teleport's target is a tile taken
    // from TC.tiles, not found through a Maping lookup.
    string Node = "Tiles/Tile/Teleport";


    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    Vector3[] linkPos = GetArrPos(xmldoc, Node, true);
    if (linkPos == null)
    {
      Debug.Log("LinkPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    string[] WayVector = GetstringArrAttribute(xmldoc, Node, "WayVector");
    if (WayVector == null)
    {
      Debug.Log("MoveVector == null");
      // A missing WayVector list is replaced by nulls, which GetWayVecter turns into One.
      WayVector = new string[thisPos.Length];
    }
    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.Teleport;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetTilePos(thisPos[i]);
      int x, y;
      // Shifts world coordinates into grid indices: x = -6 maps to 0 and x = 6 maps to 12, which
      // covers 13 slots, the same as the default MapSize. The cast truncates toward zero, so 2.7
      // becomes index 8 and -0.5 becomes index 5.
      x = (int)(linkPos[i].x + 6);
      y = (int)(linkPos[i].z + 6);
      MS.SetLink(TC.tiles[x].tile[y]);
      MS.WV= GetWayVecter(WayVector[i]);
    }
  }
  void SetMovingWalk(XmlDocument xmldoc)
  {
    string Node = "Tiles/Tile/MovingWalk";
    
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    float[] MoveSpeed = GetfloatArrAttribute(xmldoc, Node, "MoveSpeed");
    if (MoveSpeed == null)
    {
      Debug.Log("MoveSpeed == null"); return;
    }
    string[] MoveVector = GetstringArrAttribute(xmldoc, Node, "MoveVector");
    if (MoveVector == null)
    {
      Debug.Log("MoveVector == null"); return;
    }
    // RotationVector and RotationTime are optional. When absent, each is replaced by an array
    // sized from MoveVector, whose null and 0 entries become TwoVecter.None and a rotation time of
    // 0.
    string[] Vector = GetstringArrAttribute(xmldoc, Node, "RotationVector");
    if (Vector == null)
    {
      Vector = new string[MoveVector.Length];
    }
    float[] RotTime = GetfloatArrAttribute(xmldoc, Node, "RotationTime");
    if (RotTime == null)
    {
      RotTime = new float[MoveVector.Length];
    }

    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.MovingWalk;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetSpeed(MoveSpeed[i]);
      MS.FV = GetFourVecter(MoveVector[i]);
      MS.TV = GetTwoVecter(Vector[i]);
      MS.SetTimeValue(RotTime[i]);
    }
  }
  void SetBroken(XmlDocument xmldoc)
  {
    // Reads only positions and one Sprite per position; the tile kind alone sets the behaviour.
    string Node = "Tiles/Tile/Broken";
    
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }


    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.BrokenTile;
      MS.GetIMG().sprite=ChackTag(sprite[i]);
    }
  }
  void SetSlowTile(XmlDocument xmldoc)
  {
    // Same shape as SetBroken: positions plus one Sprite per position.
    string Node = "Tiles/Tile/SlowTile";
    
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.SlowTile;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
    }
  }
  void SetTriple(XmlDocument xmldoc)
  {
    // Same shape as SetBroken, with the TripleTile kind.
    string Node = "Tiles/Tile/Triple";
    
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.TripleTile;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
    }
  }
  void SetGround(XmlDocument xmldoc)
  {
    string Node = "Tiles/Tile/Ground";
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    

    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile = TileType.Ground;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      // Ground also records its tile position through SetTilePos, which Broken, SlowTile and
      // Triple do not.
      MS.SetTilePos(thisPos[i]);
    }
  }
  void SetItemTile(XmlDocument xmldoc)
  {
    string Node = "Tiles/Tile/ItemTile";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }
    // Seven parallel lists must all be present. If any one is missing, the whole ItemTile pass
    // ends after the log.
    string[] active = GetstringArrAttribute(xmldoc, Node, "Active");
    if (active == null)
    {
      Debug.Log("MoveVector == null"); return;
    }
    string[] item1 = GetstringArrAttribute(xmldoc, Node, "Item1");
    if (item1 == null)
    {
      Debug.Log("MoveVector == null"); return;
    }
    string[] item2 = GetstringArrAttribute(xmldoc, Node, "Item2");
    if (item2 == null)
    {
      Debug.Log("MoveVector == null"); return;
    }
    float[] firstTime = GetfloatArrAttribute(xmldoc, Node, "FirstTime");
    if (firstTime == null)
    {
      Debug.Log("MoveSpeed == null"); return;
    }
    float[] createTime = GetfloatArrAttribute(xmldoc, Node, "CreateTime");
    if (createTime == null)
    {
      Debug.Log("MoveSpeed == null"); return;
    }
    float[] deleteTime = GetfloatArrAttribute(xmldoc, Node, "DleleteTime");
    if (deleteTime == null)
    {
      Debug.Log("MoveSpeed == null"); return;
    }

    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Tile;
      MS.tile =TileType.CreateItemTile;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetTilePos(thisPos[i]);

      MS.ActiveFlag = GetActiveType(active[i]);

      // Item1's prefab goes to SetStart and Item2's to SetLink. FirstTime fills SetTimeValue3,
      // CreateTime fills SetTimeValue and the delete time fills SetTimeValue2.
      MS.SetStart(SetItemPrefab(item1[i]));
      MS.SetLink(SetItemPrefab(item2[i]));
      MS.SetTimeValue3(firstTime[i]);
      MS.SetTimeValue(createTime[i]);
      MS.SetTimeValue2(deleteTime[i]);


     
    }
  }
  GameObject SetItemPrefab(string name)
  {
    // Matches by containment: the prefab's name only has to appear inside the given text. Buff
    // prefabs are searched before debuff prefabs, and the first prefab found wins. Null comes back
    // when no prefab name matches.
    for (int i = 0; i < PFA.BuffKind.Length; i++)
    {
      string bufName = PFA.BuffKind[i].name;
      if (name.IndexOf(bufName) >= 0)
      {
        return PFA.BuffKind[i];
      }
    }

    for (int i = 0; i < PFA.DeBuffKind.Length; i++)
    {
      string deBuf = PFA.DeBuffKind[i].name;
      if (name.IndexOf(deBuf) >= 0)
      {
        return PFA.DeBuffKind[i];
      }
    }
    return null;
  }

  void SetCannon(XmlDocument xmldoc)
  {
    // The cannon takes its direction from CannonState through GetFourVecter. It stores a target
    // tile from TC.tiles at its LinkPos, converted with the same +6 offset as teleports.
    string Node = "Tiles/Trap/Cannon";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null"); return;
    }
    Vector3[] linkPos = GetArrPos(xmldoc, Node, true);
    if (linkPos == null)
    {
      Debug.Log("LinkPos == null"); return;
    }
    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      Debug.Log("sprite == null"); return;
    }

    float[] bulletSpeed = GetfloatArrAttribute(xmldoc, Node, "BulletSpeed");
    if (bulletSpeed == null)
    {
      Debug.Log("BulletSpeed == null"); return;
    }
    float[] shotTime = GetfloatArrAttribute(xmldoc, Node, "ShotTime");
    if (shotTime == null)
    {
      Debug.Log("ShotTime == null"); return;
    }
    string[] cannonState = GetstringArrAttribute(xmldoc, Node, "CannonState");
    if (cannonState == null)
    {
      Debug.Log("CannonState == null"); return;
    }

    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Trap;
      MS.trap = TrapType.Cannon;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetSpeed(bulletSpeed[i]);
      MS.SetTimeValue(shotTime[i]);
      MS.FV = GetFourVecter(cannonState[i]);
     

      int x, y;
      x = (int)(linkPos[i].x + 6);
      y = (int)(linkPos[i].z + 6);
      MS.SetLink(TC.tiles[x].tile[y]);

     
    }
  }

  /// <summary>
  /// Unlike the tile setters, missing data here returns without logging. The down time goes to
  /// SetTimeValue, the up time to SetTimeValue2 and the first time to SetTimeValue3.
  /// </summary>
  void SetThorn(XmlDocument xmldoc)
  {
    string Node = "Tiles/Trap/Thorn";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      return;
    }


    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      return;
    }
    float[] down = GetfloatArrAttribute(xmldoc, Node, "ThornDownTime");
    if (down == null)
    {
      return;
    }
    float[] up = GetfloatArrAttribute(xmldoc, Node, "ThornUpTime");
    if (up == null)
    {
      return;
    }

    float[] first = GetfloatArrAttribute(xmldoc, Node, "ThornFirstTime");
    if (first == null)
    {
      return;
    }
    string[] updown = GetstringArrAttribute(xmldoc, Node, "UPDown");
    if (updown == null)
    {
      return;
    }


    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Trap;
      MS.trap = TrapType.Thorn;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetTimeValue(down[i]);
      MS.SetTimeValue2(up[i]);
      MS.SetTimeValue3(first[i]);
      MS.SetFlag(GetFlag(updown[i]));
    }
  }
  void SetFlame(XmlDocument xmldoc)
  {
    // Only a missing FlameState is logged. The optional RotationVector list is replaced by nulls
    // sized from FlameState, which map to TwoVecter.None.
    string Node = "Tiles/Trap/Flame";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      return;
    }


    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      return;
    }
    string[] flameState = GetstringArrAttribute(xmldoc, Node, "FlameState");
    if (flameState == null)
    {
      Debug.Log("FlameState == null"); return;
    }

    float[] charge = GetfloatArrAttribute(xmldoc, Node, "ChargeTime");
    if (charge == null)
    {
      return;
    }
    float[] spray = GetfloatArrAttribute(xmldoc, Node, "SprayTime");
    if (spray == null)
    {
      return;
    }

    float[] first = GetfloatArrAttribute(xmldoc, Node, "FlameFirstTime");
    if (first == null)
    {
      return;
    }
    string[] updown = GetstringArrAttribute(xmldoc, Node, "ChargeSpray");
    if (updown == null)
    {
      return;
    }
    string[] vector = GetstringArrAttribute(xmldoc, Node, "RotationVector");
    if (vector == null)
    {
      vector = new string[flameState.Length];
    }
    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Trap;
      MS.trap = TrapType.Flame;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetTimeValue(charge[i]);
      MS.SetTimeValue2(spray[i]);
      MS.SetTimeValue3(first[i]);
      MS.FV = GetFourVecter(flameState[i]);
      MS.SetFlag(GetFlag(updown[i]));
      MS.TV = GetTwoVecter(vector[i]);
    }
  }
  void SetHide(XmlDocument xmldoc)
  {
    // HideTime, UnHideTime and FirstTime fill the three time slots in that order, and HideFlag
    // must be exactly "True" to set the flag.
    string Node = "Tiles/Trap/Hide";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      return;
    }


    string[] sprite = GetstringArrAttribute(xmldoc, Node, "Sprite");
    if (sprite == null)
    {
      return;
    }
    float[] down = GetfloatArrAttribute(xmldoc, Node, "HideTime");
    if (down == null)
    {
      return;
    }
    float[] up = GetfloatArrAttribute(xmldoc, Node, "UnHideTime");
    if (up == null)
    {
      return;
    }

    float[] first = GetfloatArrAttribute(xmldoc, Node, "FirstTime");
    if (first == null)
    {
      return;
    }
    string[] hide = GetstringArrAttribute(xmldoc, Node, "HideFlag");
    if (hide == null)
    {
      return;
    }


    for (int i = 0; i < thisPos.Length; i++)
    {
      MS = GetMaping(thisPos[i]);
      MS.MT = MapType.Trap;
      MS.trap = TrapType.Hide;
      MS.GetIMG().sprite = ChackTag(sprite[i]);
      MS.SetTimeValue(down[i]);
      MS.SetTimeValue2(up[i]);
      MS.SetTimeValue3(first[i]);
      MS.SetFlag(GetFlag(hide[i]));
    }

  }

  #endregion
  //20150616 Data Read
  //20150616 GameCtrl

  //20150616 gameController GameMode
  void SetGameCtrlMode(XmlDocument xmldoc)
  {
    // A missing element comes back as string.Empty and is replaced by the default shown. Text that
    // matches no case leaves GC.GM1 unchanged through the empty default branch. GM2 and GM3 below
    // follow the same pattern.
    string Node = "GameController/GameMode";
    string _flag;

    _flag = GetstringAttribute(xmldoc, Node, "GM1");
    if (_flag == string.Empty)
    {
      Debug.Log("GM1State == string.Empty"); _flag = "MissionMode";
    }

    switch (_flag)
    {
      case "PVCMode":
        GC.GM1 = GameMode1.PVCMode;
        break;
      case "MissionMode":
        GC.GM1 = GameMode1.MissionMode;
        break;
      default:
        break;
    }


    _flag = GetstringAttribute(xmldoc, Node, "GM2");
    if (_flag == string.Empty)
    {
      Debug.Log("GM2State == string.Empty"); _flag = "LimitTimeMode";
    }
    switch (_flag)
    {
      case "LimitTimeMode":
        GC.GM2 = GameMode2.LimitTimeMode;
        break;
      case "PoolingRegen":
        GC.GM2 = GameMode2.PoolingRegen;
        break;
      case "GetScoreMode":
        GC.GM2 = GameMode2.GetScoreMode;
        break;
      default:
        break;
    }
    _flag = GetstringAttribute(xmldoc, Node, "GM3");
    if (_flag == string.Empty)
    {
      Debug.Log("GM3State == string.Empty");
      _flag = "AllTileFlipMode";
    }
    switch (_flag)
    {
      case "None":
        GC.GM3 = GameMode3.None;
        break;
      case "GetScoreMode":
        GC.GM3 = GameMode3.GetScoreMode;
        break;
      case "AllTileFlipMode":
        GC.GM3 = GameMode3.AllTileFlipMode;
        break;
      case "FixTileFlipMode":
        GC.GM3 = GameMode3.FixTileFlipMode;
        break;
      case "AllOBJDeleteMode":
        GC.GM3 = GameMode3.AllOBJDeleteMode;
        break;
      case "FixOBJDeleteMode":
        GC.GM3 = GameMode3.FixOBJDeleteMode;
        break;
      case "GetItemMode":
        GC.GM3 = GameMode3.GetItemMode;
        break;
      default:
        break;
    }

  }

  //20150616 게임컨트롤러 
  void SetGameCtrl(XmlDocument xmldoc)
  {
    //20151013 FixTile Setting
    SetFixTile(xmldoc);

    // -100 is the value GetintAttribute and GetfloatAttribute return for a missing element, so
    // each value falls back to its default. A file that actually stores -100 is handled the same
    // way as a missing element.
    string Node = "GameController/Attribute";
    int mapSizeValue, buttonCount;
    float limitTime;
    int aoCount, foCount;
    float o3Time, o3Speed, o3Hold;

    //MapSize
    mapSizeValue = GetintAttribute(xmldoc, Node, "MapSize");
    if (mapSizeValue == -100)
    {
      Debug.Log("MapSize == -100f"); mapSizeValue = 13;
    }
    //ButtonCount
    buttonCount = GetintAttribute(xmldoc, Node, "ButtonCount");
    if (buttonCount == -100)
    {
      Debug.Log("ButtonCount == -100f"); buttonCount = 0;
    }
    //LimitTime
    limitTime = GetfloatAttribute(xmldoc, Node, "LimitTime");
    if (limitTime == -100f)
    {
      Debug.Log("GCLimitTime == -100f"); limitTime = 60;
    }
    //AOCount
    aoCount = GetintAttribute(xmldoc, Node, "AOCount");
    if (aoCount == -100)
    {
      Debug.Log("GCAOCount == -100f"); aoCount = 0;
    }

    //FOCount
    foCount = GetintAttribute(xmldoc, Node, "FOCount");
    if (foCount == -100)
    {
      Debug.Log("GCFOCount == -100f"); foCount = 0;
    }
    //O3Time
    o3Time = GetfloatAttribute(xmldoc, Node, "O3Time");
    if (o3Time == -100f)
    {
      Debug.Log("GCO3Time == -100f"); o3Time = 30;
    }
    //O3Speed
    o3Speed = GetfloatAttribute(xmldoc, Node, "O3Speed");
    if (o3Speed == -100f)
    {
      Debug.Log("GCO3Speed == -100f"); o3Speed = 8;
    }
    //O3Hold
    o3Hold = GetfloatAttribute(xmldoc, Node, "O3Hold");
    if (o3Hold == -100f)
    {
      Debug.Log("GCO3Hold == -100f"); o3Hold = 5;
    }
    // Times and counts reach GC only after every default is applied. MapSize and ButtonCount are
    // stored on MPS, not on GC.
    GC.SetStartTime(limitTime, o3Time, o3Speed, o3Hold);
    GC.SetStartCount(aoCount, foCount);


    MPS.MapSize = mapSizeValue;
    MPS.ButtonCount = buttonCount;
  }
  //20151014 FixTile Fuction Read And Set
  void SetFixTile(XmlDocument xmldoc)
  {
    string Node = "GameController/Attribute/FixTile";
    // GC.FixTile is replaced only when positions exist; with none, it keeps what it held before.
    // Each position becomes a TC.tiles index through the +6 offset, so (-6, y, 6) picks
    // tiles[0].tile[12].
    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null");
    }
    else
    {
      GC.FixTile = new GameObject[thisPos.Length];
      for (int i = 0; i < thisPos.Length; i++)
      {
        //x,y
        int x, y;
        x = (int)(thisPos[i].x + 6);
        y = (int)(thisPos[i].z + 6);

        GC.FixTile[i] = TC.tiles[x].tile[y];
      }

    }

  }

  //20150618 아이템 초기화
  void SetItem(XmlDocument xmldoc)
  {
    // State must be exactly lowercase "true" or "false". A missing State becomes "Off", which
    // matches neither, so SetItemState is never called and nothing more is read.
    string Node = "ItemController";
    string _flag;
    string[] _arrflag;

    _flag = GetstringAttribute(xmldoc, Node, "State");
    if (_flag == string.Empty)
    {
      Debug.Log("State == string.Empty");
      _flag = "Off";
    }
    if (_flag.Equals("true"))
    {
      IC.SetItemState(true);
      //버프아이템 생성
      _arrflag = GetstringArrAttribute(xmldoc, Node, "Buff");
      if (_arrflag == null)
      {
        Debug.Log("Buff == null");
      }
      else
      {
        // The array is sized to the list, and any tag SetBuff does not recognise leaves its slot
        // null.
        IC.BuffItems = new GameObject[_arrflag.Length];
        for (int i = 0; i < _arrflag.Length; i++)
        {
          SetBuff(_arrflag[i], i);
        }
      }
      //디버프아이템 생성

      _arrflag = GetstringArrAttribute(xmldoc, Node, "DeBuff");
      if (_arrflag == null)
      {
        Debug.Log("DeBuff == null");
      }
      else
      {
        IC.DeBuffItems = new GameObject[_arrflag.Length];
        for (int i = 0; i < _arrflag.Length; i++)
        {
          SetDeBuff(_arrflag[i], i);
        }
      }

      // Each value is written straight into IC and corrected afterwards, so IC briefly holds -100
      // for a missing one. SetInItemTime runs only after all four values are final.
      Node = "ItemController/Attribute";
      //InItemTime
      IC.InItemTime = GetfloatAttribute(xmldoc, Node, "InItemTime");
      if (IC.InItemTime == -100f)
      {
        Debug.Log("InItemTime == -100f"); IC.InItemTime = 3;
      }
      //OutItemTime
      IC.OutItemTime = GetfloatAttribute(xmldoc, Node, "OutItemTime");
      if (IC.OutItemTime == -100f)
      {
        Debug.Log("OutItemTime == -100f"); IC.OutItemTime = 10;
      }
      //Buffprobable
      IC.Buffprobable = GetfloatAttribute(xmldoc, Node, "BuffProbable");
      if (IC.Buffprobable == -100f)
      {
        Debug.Log("Buffprobable == -100f"); IC.Buffprobable = 70;
      }
      //KeepTime
      IC.KeepTime = GetfloatAttribute(xmldoc, Node, "KeepTime");
      if (IC.KeepTime == -100f)
      {
        Debug.Log("KeepTime == -100f"); IC.KeepTime = 3;
      }
      //Attributa Changed
      IC.SetInItemTime();


    }
    else if (_flag.Equals("false"))
    {
      IC.SetItemState(false);
    }


  }
  void SetBuff(string tag, int ItemIndex)
  {
    // Each tag maps to a fixed slot of PFA.BuffKind, so that array's order must follow this
    // mapping, from index 0 for SpeedUPItem to index 3 for BananaItem.
    switch (tag)
    {
      case "SpeedUPItem":
        IC.BuffItems[ItemIndex] = PFA.BuffKind[0];
        break;
      case "SlowItem":
        IC.BuffItems[ItemIndex] = PFA.BuffKind[1];
        break;
      case "HideItem":
        IC.BuffItems[ItemIndex] = PFA.BuffKind[2];
        break;
      case "BananaItem":
        IC.BuffItems[ItemIndex] = PFA.BuffKind[3];
        break;
      default:
        break;
    }
  }

  void SetDeBuff(string tag, int ItemIndex)
  {
    // Uses the same fixed-slot mapping for PFA.DeBuffKind, indices 0 to 5. The array therefore
    // needs at least six entries whenever TileReversal appears.
    switch (tag)
    {
      case "DpadReversalItem":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[0];
        break;
      case "TileMixItem":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[1];
        break;
      case "MapRotationItem":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[2];
        break;
      case "HoldItem":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[3];
        break;
      case "SpeedDownItem":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[4];
        break;
      case "TileReversal":
        IC.DeBuffItems[ItemIndex] = PFA.DeBuffKind[5];
        break;
      default:
        break;
    }
  }
  //20150616 Player
  void SetPlayer(XmlDocument xmldoc)
  {
    // A missing position list is only logged, and null is still passed to PC.ReSetStartPoint.
    // Speed falls back to 5.
    string Node = "Player";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null");
    }

    float Speed;
    Speed = GetfloatAttribute(xmldoc, Node, "Speed");
    if (Speed == -100f)
    {
      Debug.Log("Speed == -100f"); Speed = 5;
    }

    PC.ReSetStartPoint(thisPos, Speed);
  }

  #region enony
  /// <summary>
  /// Spawns one CooCoo from Enony_Boss[0] at each position. The null checks only log, and the loop
  /// still reads thisPos.Length and Speed[i], so both lists must exist and Speed must be at least
  /// as long as the positions.
  /// </summary>
  void SetBoss2(XmlDocument xmldoc)
  {
    string Node = "CooCoo/CooCoo_Attribute";


    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);
    if (thisPos == null)
    {
      Debug.Log("ThisPos == null");
    }

    float[] Speed;
    Speed = GetfloatArrAttribute(xmldoc, Node, "Speed");
    if (Speed == null)
    {
      Debug.Log("Speed == null");
    }
    for (int i = 0; i < thisPos.Length; i++)
    {
      temp = (GameObject)Instantiate(PFA.Enony_Boss[0], thisPos[i], Quaternion.identity);
      temp.GetComponent<CooCoo>().SetStart(thisPos[i], Speed[i]);
    }

  }
  /// <summary>
  /// The State list sets how many Tachi spawn. Enemy i reads its waypoints from the sub-element
  /// Load_i (for example Tachi_Attribute/Load_0), spawns at the first waypoint and gets the whole
  /// path plus the i-th times and speeds. Each list needs an entry for every State.
  /// </summary>
  void SetTachi(XmlDocument xmldoc)
  {
    string[] _state;
    string Node = "Tachi/Tachi_Attribute";

    _state = GetstringArrAttribute(xmldoc, Node, "State");
    if (_state == null)
    {
      Debug.Log("TachiState == null");
    }

    float[] WalkSpeed;
    WalkSpeed = GetfloatArrAttribute(xmldoc, Node, "WalkSpeed");
    if (WalkSpeed == null)
    {
      Debug.Log("WalkSpeed == null");
    }
    float[] RunSpeed;
    RunSpeed = GetfloatArrAttribute(xmldoc, Node, "RunSpeed");
    if (RunSpeed == null)
    {
      Debug.Log("RunSpeed == null");
    }
    float[] HoldTime;
    HoldTime = GetfloatArrAttribute(xmldoc, Node, "HoldTime");
    if (HoldTime == null)
    {
      Debug.Log("HoldTime == null");
    }

    float[] WalkingTime;
    WalkingTime = GetfloatArrAttribute(xmldoc, Node, "WarkingTime");
    if (WalkingTime == null)
    {
      Debug.Log("WarkingTime == null");
    }

    float[] RunTime;
    RunTime = GetfloatArrAttribute(xmldoc, Node, "RunTime");
    if (RunTime == null)
    {
      Debug.Log("RunTime == null");
    }

    for (int i = 0; i < _state.Length; i++)
    {
      Vector3[] Load;
      string node_sub = Node + "/Load_" + i;
      Load = GetArrPos(xmldoc, node_sub, false);
      if (Load == null)
      {
        Debug.Log("Load == null");
      }
      temp = (GameObject)Instantiate(PFA.Enony_Normal[0], Load[0], Quaternion.identity);
      temp.GetComponent<Tachi>().ReSet(Load, _state[i], WalkingTime[i], HoldTime[i], RunTime[i], WalkSpeed[i], RunSpeed[i]);
    }

  }
  void SetMongchi(XmlDocument xmldoc)
  {
    // Positions are not null-checked at all. Each Mongchi is spawned from Enony_Normal[1] and gets
    // CountMax, Speed and HoldTime by index.
    string Node = "Mongchi/Mongchi_Attribute";

    Vector3[] thisPos = GetArrPos(xmldoc, Node, false);

    float[] Speed;
    Speed = GetfloatArrAttribute(xmldoc, Node, "Speed");
    if (Speed == null)
    {
      Debug.Log("Speed == null");
    }
    float[] HoldTime;
    HoldTime = GetfloatArrAttribute(xmldoc, Node, "HoldTime");
    if (HoldTime == null)
    {
      Debug.Log("HoldTime == null");
    }
    int[] CountMax;
    CountMax = GetintArrAttribute(xmldoc, Node, "CountMax");
    if (CountMax == null)
    {
      Debug.Log("CountMax == null");
    }

    for (int i = 0; i < thisPos.Length; i++)
    {
      temp = (GameObject)Instantiate(PFA.Enony_Normal[1], thisPos[i], Quaternion.identity);
      temp.GetComponent<Mongchi>().SetStart(thisPos[i], CountMax[i], Speed[i], HoldTime[i]);
    }

  }

  void SetPooling(XmlDocument xmldoc)
  {
    // The number of Pooling spawned is the length of the Speed list, and each one appears at this
    // object's position rather than at a position from the file. HoldTime and MinTile need one
    // entry per Speed.
    string Node = "Pooling/Pooling_Attribute";


    float[] Speed;
    Speed = GetfloatArrAttribute(xmldoc, Node, "Speed");
    if (Speed == null)
    {
      Debug.Log("Speed == -100f");
    }
    float[] HoldTime;
    HoldTime = GetfloatArrAttribute(xmldoc, Node, "HoldTime");
    if (HoldTime == null)
    {
      Debug.Log("HoldTime == -100f");
    }
    int[] MinTile;
    MinTile = GetintArrAttribute(xmldoc, Node, "MinTile");
    if (MinTile == null)
    {
      Debug.Log("MinTile == -100f");
    }


    for (int i = 0; i < Speed.Length; i++)
    {
      temp = (GameObject)Instantiate(PFA.Enony_Normal[2], this.transform.position, Quaternion.identity);
      temp.GetComponent<Pooling>().SetStart(Speed[i], HoldTime[i], MinTile[i]);
    }
  }

  void SetTurtle(XmlDocument xmldoc)
  {
    string[] _state;
    // Works like SetTachi without the run values. State sets the count, Load_i supplies each path,
    // and each Turtle spawns at the first waypoint of its path.
    string Node = "Turtle/Turtle_Attribute";

    _state = GetstringArrAttribute(xmldoc, Node, "State");
    if (_state == null)
    {
      Debug.Log("TurtleState == null");
    }

    float[] WalkSpeed;
    WalkSpeed = GetfloatArrAttribute(xmldoc, Node, "WalkSpeed");
    if (WalkSpeed == null)
    {
      Debug.Log("WalkSpeed == null");
    }
    float[] HoldTime;
    HoldTime = GetfloatArrAttribute(xmldoc, Node, "HoldTime");
    if (HoldTime == null)
    {
      Debug.Log("HoldTime == null");
    }

    float[] WalkingTime;
    WalkingTime = GetfloatArrAttribute(xmldoc, Node, "WarkingTime");
    if (WalkingTime == null)
    {
      Debug.Log("WarkingTime == null");
    }

    for (int i = 0; i < _state.Length; i++)
    {
      Vector3[] Load;
      string node_sub = Node + "/Load_" + i;
      Load = GetArrPos(xmldoc, node_sub, false);
      if (Load == null)
      {
        Debug.Log("Load == null");
      }
      temp = (GameObject)Instantiate(PFA.Enony_Normal[3], Load[0], Quaternion.identity);
      temp.GetComponent<Turtle>().ReSet(Load, _state[i], WalkingTime[i], HoldTime[i], WalkSpeed[i]);
    }
  }

  void SetMole(XmlDocument xmldoc)
  {
    // The null checks have empty bodies, so every list, the positions included, must be present
    // and long enough for the loop to run.
    string Node = "Mole/Mole_Attribute";

    Vector3[] thisPos;
    thisPos = GetArrPos(xmldoc, Node, false);
    float[] downTime;
    downTime = GetfloatArrAttribute(xmldoc, Node, "MoleDownTime");
    if (downTime == null)
    {
    }
    float[] upTime;
    upTime = GetfloatArrAttribute(xmldoc, Node, "MoleUpTime");
    if (upTime == null)
    {
    }
    float[] gameTime;
    gameTime = GetfloatArrAttribute(xmldoc, Node, "GameTime");
    if (gameTime == null)
    {
    }
    string[] moleState;
    moleState = GetstringArrAttribute(xmldoc, Node, "MoleState");
    if (moleState == null)
    {
    }

    for (int i = 0; i < thisPos.Length; i++)
    {
      temp = (GameObject)Instantiate(PFA.Enony_Normal[4], thisPos[i], Quaternion.identity);
      temp.GetComponent<Mole>().ReSetStart(thisPos[i], moleState[i], gameTime[i], downTime[i], upTime[i]);
    }
  }

  #endregion

  #region Get??
  /// <summary>
  /// Reads only the first PosX, PosY and PosZ under ThisPos or LinkPos. Unlike GetArrPos it has no
  /// null check, so all three elements must exist.
  /// </summary>
  Vector3 GetPos(XmlDocument xmldoc, string Node, bool linkFalg)
  {
    Vector3 GetPos;
    XmlNodeList questionNodeList;
    XmlNodeList questionNodeList2;
    XmlNodeList questionNodeList3;

    if (linkFalg == false)
    {
      questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
      questionNodeList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
      questionNodeList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");
    }
    else
    {
      questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
      questionNodeList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
      questionNodeList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");
    }
    GetPos = new Vector3(float.Parse(questionNodeList[0].InnerText, CultureInfo.InvariantCulture), float.Parse(questionNodeList2[0].InnerText, CultureInfo.InvariantCulture), float.Parse(questionNodeList3[0].InnerText, CultureInfo.InvariantCulture));
    return GetPos;
  }
  /// <summary>
  /// The result is null only when there is no PosX. The PosY and PosZ lists must be at least as
  /// long as PosX. float.Parse reads the invariant culture's decimal point on every
  /// locale.
  /// </summary>
  Vector3[] GetArrPos(XmlDocument xmldoc, string Node, bool linkFalg)
  {
    Vector3[] GetArrPos;
    XmlNodeList questionNodeList;
    XmlNodeList questionNodeList2;
    XmlNodeList questionNodeList3;

    // SelectNodes with an absolute path collects matches from every element named by Node, in
    // document order. So three Teleport elements with one ThisPos each give three positions. The
    // attribute helpers build their lists the same way, which keeps entry i of each list matched
    // to entry i here only when every element carries each child exactly once.
    if (linkFalg == false)
    {
      questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
      questionNodeList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
      questionNodeList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");
    }
    else
    {
      questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
      questionNodeList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
      questionNodeList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");
    }
    // The XmlNodeList indexer returns null past the end, so testing element 0 detects an empty
    // result.
    if (questionNodeList[0] == null)
    {
      return null;
    }
    else
    {
      GetArrPos = new Vector3[questionNodeList.Count];
      for (int i = 0; i < questionNodeList.Count; i++)
      {
        GetArrPos[i] = new Vector3(float.Parse(questionNodeList[i].InnerText, CultureInfo.InvariantCulture), float.Parse(questionNodeList2[i].InnerText, CultureInfo.InvariantCulture), float.Parse(questionNodeList3[i].InnerText, CultureInfo.InvariantCulture));
      }
    }


    return GetArrPos;
  }

  int GetintAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    int GetAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);
    if (questionNodeList[0] != null)
    {
      // int.Parse here uses the current culture and throws on text that is not a number. A missing
      // element yields -100 after logging.
      GetAttribute = int.Parse(questionNodeList[0].InnerText);
      return GetAttribute;
    }

    Debug.Log("/FlipFlip/" + Node + "/" + Attribute + " : null errer");
    return -100;
  }

  int[] GetintArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    int[] GetArrAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

    // Returns null rather than an empty array when nothing matches, and callers test for that
    // null.
    if (questionNodeList[0] != null)
    {
      GetArrAttribute = new int[questionNodeList.Count];
      for (int i = 0; i < questionNodeList.Count; i++)
      {
        GetArrAttribute[i] = int.Parse(questionNodeList[i].InnerText);
      }
      return GetArrAttribute;
    }

    Debug.Log("/FlipFlip/" + Node + "/" + Attribute + " : null errer");
    return null;
  }
  float GetfloatAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    float GetAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);
    if (questionNodeList[0] != null)
    {
      // A missing element yields -100f, which callers compare exactly against -100f to apply their
      // defaults.
      GetAttribute = float.Parse(questionNodeList[0].InnerText, CultureInfo.InvariantCulture);
      return GetAttribute;
    }

    Debug.Log("/FlipFlip/" + Node + "/" + Attribute + " : null errer");
    return -100f;
  }

  float[] GetfloatArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    float[] GetArrAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

    if (questionNodeList[0] != null)
    {
      GetArrAttribute = new float[questionNodeList.Count];
      for (int i = 0; i < questionNodeList.Count; i++)
      {
        GetArrAttribute[i] = float.Parse(questionNodeList[i].InnerText, CultureInfo.InvariantCulture);
      }
      return GetArrAttribute;
    }

    Debug.Log("/FlipFlip/" + Node + "/" + Attribute + " : null errer");
    return null;
  }
  string GetstringAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    string GetAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);
    if (questionNodeList[0] != null)
    {
      // A missing element yields string.Empty rather than null, so callers test for Empty. An
      // element that exists but is empty also reads as Empty and gets the same default.
      GetAttribute = questionNodeList[0].InnerText.ToString();
      return GetAttribute;
    }

    Debug.Log("/FlipFlip/" + Node + "/" + Attribute + " : null errer");
    return string.Empty;

  }
  string[] GetstringArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
  {
    string[] GetArrAttribute;
    XmlNodeList questionNodeList;

    questionNodeList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

    // This is the only list helper that returns null without logging.
    if (questionNodeList[0] != null)
    {
      GetArrAttribute = new string[questionNodeList.Count];
      for (int i = 0; i < questionNodeList.Count; i++)
      {
        GetArrAttribute[i] = questionNodeList[i].InnerText.ToString();
      }
      return GetArrAttribute;
    }

    return null;
  }
  #endregion
}
