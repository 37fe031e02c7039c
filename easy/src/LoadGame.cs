/*
 * Builds a stage at scene start from an XML level file loaded through Resources. It clears the
 * shared lists in StaticGameInfor, reads the game modes and controller settings, turns existing
 * TileController grid tiles into typed tiles by adding components, spawns enemies from prefabs and
 * sets up items. Every XML lookup goes through the Get* helpers, which prefix the path with
 * /FlipFlip/ and return null, string.Empty or -100 when an element is missing. XML positions are
 * map coordinates, and adding 6 to x and z turns them into grid indices. The call order in xmlLoad
 * matters because later steps read modes and lists that earlier steps set.
 */
using UnityEngine;
using System.Xml;

using System.Text;
using System.Globalization;


/*
  *  스타트 타일 포지션의 위치값을가지고 게임에 사용될 모든 타일들의 위치값을 설정해주는 스크립트.   
  */

public class LoadGame : MonoBehaviour
{

    /// <summary>
    /// Game controller taken from StaticGameInfor in Start. It receives the modes, timers, counts
    /// and fix tiles read from the XML.
    /// </summary>
    private GameController GC;

    public GameObject Player;
    private PlayerController PC;
    /// <summary>
    /// Tile controller that owns the pre-built grid. Every Set* tile method fetches its GameObject
    /// from here with GetTile(x, y) instead of instantiating one.
    /// </summary>
    private TileController TC;
    private Item IC;
    private CashItem CIC;
    private GameObject Chapter;
    private int ChapIndex;
    private int StageStar;
    /// <summary>
    /// Scratch reference to the tile or enemy being set up in the current loop. SetChild reads it,
    /// so it must be assigned just before SetChild is called.
    /// </summary>
    private GameObject temp;
    /// <summary>
    /// Read only in Start. When true, xmlLoad is skipped, so SetReSetFlag has to be called before
    /// this component's Start runs.
    /// </summary>
    private bool ReSetFlag;

    public GameObject Map;

    /// <summary>
    /// Prefab table. SetBuff, SetDeBuff and SetItemPrefab index into its BuffKind and DeBuffKind
    /// arrays, and the enemy spawners index into Enony_Normal and Enony_Boss.
    /// </summary>
    public PrefabArr PFA;

    /// <summary>
    /// Start and end sprite names for the two checkerboard colours of normal tiles. SetNTSprite
    /// fills them, and SetNorTile and SetBossTile read them, so SetNTSprite must run first.
    /// </summary>
    private string StartTileSprite1;
    private string StartTileSprite2;
    private string EndTileSprite1;
    private string EndTileSprite2;
    private string BossTileSprite;

    /// <summary>
    /// Tiny vertical step used to layer overlapping tiles. Land gets 2x, teleport 1x, raised ground
    /// 3x, item tiles 4x, and cannon and flame tiles 15x.
    /// </summary>
    private Vector3 PosYAdd;
    /// <summary>
    /// Visual theme index passed to every tile component's SetStart. It is the chapter index
    /// divided by 4 with integer division, so chapters 0-3 give theme 0 and chapters 4-7 give theme
    /// 1.
    /// </summary>
    private int theme;
    /// <summary>
    /// Relative resource path built in xmlLoad. It is reset to empty in Start so the chapter and
    /// stage parts are not appended twice.
    /// </summary>
    private string StageName;
    private TextAsset textAsset;

    public void SetReSetFlag()
    {
        this.ReSetFlag = true;
    }

    // Use this for initialization
    void Start()
    {
        GC = StaticGameInfor.GC;
        PC = StaticGameInfor.PC;
        TC = StaticGameInfor.TC;
        IC = StaticGameInfor.IC;
        CIC = StaticGameInfor.CIC;

        // Integer division groups four chapters per theme. For example, ChapterIndex 9 gives theme
        // 2.
        theme = StaticChapterInfor.ChapterIndex / 4;
        PosYAdd = new Vector3(0, 0.001f, 0);

        // Both clears must run before xmlLoad, because every Set* method only appends to these
        // shared static lists. Without them, tiles and enemies from a previous stage would remain.
        MapClear();
        EnemyClear();
        StageName = string.Empty;

        // Forces a 16:9 full-screen height from the current width using integer math. For example,
        // width 1280 gives 1280/16 = 80, times 9 = 720.
        Screen.SetResolution(Screen.width, ((Screen.width / 16) * 9), true);

        // When a reset was requested, the level is not reloaded from XML. The lists cleared above
        // stay empty unless something else refills them.
        if (!ReSetFlag)
        {
            xmlLoad();
        }

        BGMManager.Instance.Stop();
        BGMManager.Instance.PlayBGM("FLIPFLIP_INGAME");
    }

    private void EnemyClear()
    {
        StaticGameInfor.Tachi.Clear();
        StaticGameInfor.Mongchi.Clear();
        StaticGameInfor.Pooling.Clear();
        StaticGameInfor.Turtle.Clear();
        StaticGameInfor.Mole.Clear();
        StaticGameInfor.CooCoo.Clear();
    }


    private void MapClear()
    {
        StaticGameInfor.NorTile.Clear();
        StaticGameInfor.TeleportTile.Clear();
        StaticGameInfor.MovingWalkTile.Clear();
        StaticGameInfor.NaviList.Clear();
        StaticGameInfor.FlipTileList.Clear();
        StaticGameInfor.TripleTileList.Clear();
        StaticGameInfor.Land.Clear();
        StaticGameInfor.InItemList.Clear();
    }

    /// <summary>
    /// Loads the stage XML and applies it in a fixed order. GC.GM1 and GC.GM3 must be set before
    /// SetMap and SetGameCtrl read them. All tiles must exist before SetGame links teleports and
    /// starts navigation. Items are configured last.
    /// </summary>
    private void xmlLoad()
    {
        XmlDocument xmldoc = new XmlDocument();
        // Resolution is disabled so the document is parsed from the text alone, without fetching
        // any external DTD or entity.
        xmldoc.XmlResolver = null;

        StringBuilder stringBuilder = new StringBuilder("Xml/");
        // Builds "<chapter>/<stage>" onto the emptied StageName. For example, ChapterIndex 3 and
        // StageXML "Stage1" give the resource path "Xml/3/Stage1".
        this.StageName = StageName + StaticChapterInfor.ChapterIndex.ToString() + "/";
        this.StageName = StageName + StaticChapterInfor.StageXML;
        textAsset = (TextAsset)Resources.Load(stringBuilder.Append(this.StageName).ToString(), typeof(TextAsset));

        // Resources.Load gives null when the asset is absent, and reading .text would then throw,
        // so the stage asset must exist under Resources.
        xmldoc.LoadXml(textAsset.text);

        SetGameCtrlMode(xmldoc);
        SetMap(xmldoc);
        SetGameCtrl(xmldoc);

        SetPlayer(xmldoc);

        // These Count elements are required for CooCoo, Tachi, Mongchi, Pooling and Turtle:
        // without them nodelist[0] is null and reading InnerText throws. A count of exactly "0"
        // skips that enemy type.
        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/CooCoo/Count");
        if (nodelist[0].InnerText != "0")
            SetBoss2(xmldoc);

        nodelist = xmldoc.SelectNodes("/FlipFlip/Tachi/Count");
        if (nodelist[0].InnerText != "0")
            SetTachi(xmldoc);

        nodelist = xmldoc.SelectNodes("/FlipFlip/Mongchi/Count");
        if (nodelist[0].InnerText != "0")
            SetMongchi(xmldoc);

        nodelist = xmldoc.SelectNodes("/FlipFlip/Pooling/Count");
        if (nodelist[0].InnerText != "0")
            SetPooling(xmldoc);

        nodelist = xmldoc.SelectNodes("/FlipFlip/Turtle/Count");
        if (nodelist[0].InnerText != "0")
            SetTurtle(xmldoc);

        nodelist = xmldoc.SelectNodes("/FlipFlip/Mole/Count");
        // Mole is the only enemy block allowed to be missing entirely, because here the node
        // itself is checked for null before its text is read.
        if (nodelist[0] != null)
        {
            if (nodelist[0].InnerText != "0")
                SetMole(xmldoc);
        }

        SetItem(xmldoc);
        SetGame();

        IC.SetOBJAttribute();
    }

    /// <summary>
    /// Clears the TileController grid slot at (i, j) through SetTileArray. Land, cannon and flame
    /// tiles call this after taking their tile.
    /// </summary>
    private void SetTCArrNull(int i, int j)
    {
        TC.SetTileArray(null, i, j);
    }


    /// <summary>
    /// Parents the most recently instantiated enemy in temp under the Map object, so the enemy
    /// moves and rotates with the map.
    /// </summary>
    private void SetChild()
    {
        temp.transform.parent = Map.transform;
    }

    private void SetGame()
    {
        // The normal-tile count includes both the NorTile entries and the Triple tiles, because
        // SetTriple also adds to NorTile.
        GC.SetNorTileCount(StaticGameInfor.NorTile.Count);

        // Navi.SetStart runs only after SetMap has added every navigable tile, so each Navi sees
        // the finished grid.
        for (int i = 0; i < StaticGameInfor.NaviList.Count; i++)
            StaticGameInfor.NaviList[i].SetStart();

        for (int i = 0; i < StaticGameInfor.TeleportTile.Count; i++)
        {
            // Teleport links are resolved after all tiles exist, so a link can point to any tile
            // regardless of the order the teleports were read in.
            StaticGameInfor.TeleportTile[i].SetLinkTileCS();
        }
    }

    /// <summary>
    /// Land and the normal-tile sprites are read first. Then exactly one of the normal or boss tile
    /// layouts is built, depending on GM1, followed by the special tiles and traps. Each later call
    /// can take over a grid tile an earlier one already configured, if the XML puts both at the
    /// same position.
    /// </summary>
    private void SetMap(XmlDocument xmldoc)
    {
        SetLand(xmldoc);
        SetNTSprite(xmldoc); 


        // A GM1 value other than MissionMode or PVCMode creates no normal tiles at all.
        switch (GC.GM1)
        {
            case GameMode1.MissionMode:
                SetNorTile(xmldoc);
                break;

            case GameMode1.PVCMode:
                SetBossTile(xmldoc);
                break;
        }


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

    /// <summary>
    /// Every attribute list is indexed by the ThisPos index, so each list needs at least as many
    /// entries as there are positions. If any list is absent, no land is placed.
    /// </summary>
    private void SetLand(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Land";

        Vector3[] VArr = GetArrPos(xmldoc, Node, false);

        if (VArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        string[] typeArr = GetstringArrAttribute(xmldoc, Node, "LandState");
        if (typeArr == null)
            return;


        int[] X = GetintArrAttribute(xmldoc, Node, "X");
        if (X == null)
            return;

        int[] Y = GetintArrAttribute(xmldoc, Node, "Y");
        if (Y == null)
            return;




        for (int i = 0; i < VArr.Length; i++)
        {
            // Map coordinate to grid index: x runs from -6 to 6 and maps to 0 to 12. For example,
            // PosX -2 gives column 4 and PosZ 3 gives row 9.
            int x = (int)(VArr[i].x + 6);
            int y = (int)(VArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.transform.localPosition = VArr[i] + (PosYAdd * 2);
            temp.tag = "Brick";

            // The LandState "None" keeps the tile as a hidden placeholder. Any other state gets a
            // LandController configured with that state, its sprite and the extra X and Y values.
            if (typeArr[i] != "None")
            {
                temp.AddComponent("LandController");
                temp.GetComponent<LandController>().SetStart(this.theme, typeArr[i], spriteArr[i], X[i], Y[i]);
            }

            else
            {
                temp.SetActive(false);
            }

            // The slot is cleared only after the tile has been taken and registered in
            // StaticGameInfor.Land, so the land tile stays reachable through that list.
            SetTCArrNull(x, y);
            StaticGameInfor.Land.Add(temp);

        }
    }

    /// <summary>
    /// Reads the four checkerboard sprite names. GetstringAttribute returns string.Empty for a
    /// missing element, so a missing name leaves an empty string in the field rather than null.
    /// </summary>
    private void  SetNTSprite(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/NTSprite";

        StartTileSprite1 = GetstringAttribute(xmldoc, Node, "StartTileSprite1");
        if (StartTileSprite1 == null)    
            return;

        StartTileSprite2 = GetstringAttribute(xmldoc, Node, "StartTileSprite2");
        if (StartTileSprite2 == null)
            return;

        EndTileSprite1 = GetstringAttribute(xmldoc, Node, "EndTileSprite1");
        if (EndTileSprite1 == null)
            return;

        EndTileSprite2 = GetstringAttribute(xmldoc, Node, "EndTileSprite2");
        if (EndTileSprite2 == null)
            return;
    }

    /// <summary>
    /// Turns every NorTile position into a flippable, navigable tile. Each tile is registered in
    /// FlipTileList, NorTile, NaviList and InItemList.
    /// </summary>
    private void SetNorTile(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/NorTile";

        Vector3[] NorTileArr = GetArrPos(xmldoc, Node, false);
        if (NorTileArr == null)
           return;
        

        string Prs = string.Empty;
        for (int i = 0; i < NorTileArr.Length; i++)
        {
            int x = (int)(NorTileArr[i].x + 6);
            int y = (int)(NorTileArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("FlipTile");
            temp.AddComponent("Navi");

            temp.transform.localPosition = NorTileArr[i];
            FlipTile _temp = temp.GetComponent<FlipTile>();
            // TileTexture slot layout: 0 is the start sprite, 1 the selected sprite, 2 the
            // before-flip sprite and 3 the end sprite. Slot 4 is filled only by SetBossTile.
            _temp.TileTexture = new string[5];

            _temp.TileTexture[1] = "Tile_Normal_Selected";
            _temp.TileTexture[2] = "Tile_Normal_Beforeflip";

            temp.tag = "NorTile";

            // Checkerboard by map-coordinate parity. Tiles where x and z are both even or both odd
            // use set 1 with "GreenRotation"; mixed parity uses set 2 with "GreenRRotation". For
            // example, (2,0) and (1,1) use set 1, while (1,0) uses set 2.
            if ((NorTileArr[i].x % 2 == 0))
            {
                if (NorTileArr[i].z % 2 == 0)
                {
                    _temp.TileTexture[0] = this.StartTileSprite1;
                    _temp.TileTexture[3] = this.EndTileSprite1;
                    Prs = "GreenRotation";
                }
                else
                {
                    _temp.TileTexture[0] = this.StartTileSprite2;
                    _temp.TileTexture[3] = this.EndTileSprite2;
                    Prs = "GreenRRotation";
                }
            }
            else
            {
                if (NorTileArr[i].z % 2 == 0)
                {
                    _temp.TileTexture[0] = this.StartTileSprite2;
                    _temp.TileTexture[3] = this.EndTileSprite2;
                    Prs = "GreenRRotation";
                }
                else
                {
                    _temp.TileTexture[0] = this.StartTileSprite1;
                    _temp.TileTexture[3] = this.EndTileSprite1;
                    Prs = "GreenRotation";
                }
            }

            _temp.SetStart(theme, Prs);
            StaticGameInfor.FlipTileList.Add(_temp);
            StaticGameInfor.NorTile.Add(temp);
            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }

    /// <summary>
    /// Builds the same checkerboard tiles as SetNorTile, adds the boss sprite in TileTexture slot
    /// 4, and splits the board between boss and player sides by the tile's column.
    /// </summary>
    private void SetBossTile(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/NTSprite";

        // GetstringAttribute returns string.Empty rather than null when the element is missing, so
        // in that case the tiles are still built with an empty boss sprite.
        this.BossTileSprite = GetstringAttribute(xmldoc, Node, "BossTileSprite");
        if (BossTileSprite == null)
            return;


        Node = @"Tiles/Tile/NorTile";

        Vector3[] NorTileArr = GetArrPos(xmldoc, Node, false);
        if (NorTileArr == null)
            return;


        string Prs = string.Empty;
        for (int i = 0; i < NorTileArr.Length; i++)
        {
            int x = (int)(NorTileArr[i].x + 6);
            int y = (int)(NorTileArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("FlipTile");
            temp.AddComponent("Navi");

            temp.transform.localPosition = NorTileArr[i];
            FlipTile _temp = temp.GetComponent<FlipTile>();
            _temp.TileTexture = new string[5];

            _temp.TileTexture[1] = "Tile_Normal_Selected";
            _temp.TileTexture[2] = "Tile_Normal_Beforeflip";
            _temp.TileTexture[4] = this.BossTileSprite;

            if ((NorTileArr[i].x % 2 == 0))
            {
                if (NorTileArr[i].z % 2 == 0)
                {
                    _temp.TileTexture[0] = this.StartTileSprite1;
                    _temp.TileTexture[3] = this.EndTileSprite1;
                    Prs = "GreenRotation";
                }
                else
                {
                    _temp.TileTexture[0] = this.StartTileSprite2;
                    _temp.TileTexture[3] = this.EndTileSprite2;
                    Prs = "GreenRRotation";
                }
            }
            else
            {
                if (NorTileArr[i].z % 2 == 0)
                {
                    _temp.TileTexture[0] = this.StartTileSprite2;
                    _temp.TileTexture[3] = this.EndTileSprite2;
                    Prs = "GreenRRotation";
                }
                else
                {
                    _temp.TileTexture[0] = this.StartTileSprite1;
                    _temp.TileTexture[3] = this.EndTileSprite1;
                    Prs = "GreenRotation";
                }
            }

            // Side split on the grid column: columns right of the centre column 6 are boss tiles
            // and columns left of it are end tiles. On the centre column itself, an even row is a
            // boss tile and an odd row an end tile. For example, map (0,-6) gives row 0, so it is
            // a boss tile.
            if (x > 6)
                _temp.FS = FlipState.BossTile;

            else if (x == 6)
            {
                if (y % 2 == 0)
                    _temp.FS = FlipState.BossTile;
                else
                    _temp.FS = FlipState.EndTile;
            }

            else if (x < 6)
                _temp.FS = FlipState.EndTile;


            _temp.SetStart(theme, Prs);
            StaticGameInfor.FlipTileList.Add(_temp);
            StaticGameInfor.NorTile.Add(temp);
            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }

    /// <summary>
    /// Teleports pair each ThisPos with the LinkPos at the same index, so both lists must line up.
    /// An absent WayVector list gives each teleport a null way vector.
    /// </summary>
    private void SetTeleport(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/Teleport";

        Vector3[] TeleportArr = GetArrPos(xmldoc, Node, false);
        if (TeleportArr == null)
            return;

        Vector3[] LinkPosArr = GetArrPos(xmldoc, Node, true);
        if (LinkPosArr == null)
            return;

        string[] WayVectorArr = GetstringArrAttribute(xmldoc, Node, "WayVector");
        if (WayVectorArr == null)
        {
            WayVectorArr = new string[TeleportArr.Length];
        };


        for (int i = 0; i < TeleportArr.Length; i++)
        {
            int x = (int)(TeleportArr[i].x + 6);
            int y = (int)(TeleportArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("TeleportTile");
            temp.AddComponent("Navi");

            temp.tag = "TeleportTile";
            // Raised one PosYAdd step above normal tiles.
            temp.transform.localPosition = TeleportArr[i] + PosYAdd;

            // SetStart only stores the link position here. The link to the target tile is made
            // later in SetGame via SetLinkTileCS, once every tile exists.
            temp.GetComponent<TeleportTile>().SetStart(theme, LinkPosArr[i], WayVectorArr[i]);
            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.TeleportTile.Add(temp.GetComponent<TeleportTile>());
        }
    }

    /// <summary>
    /// MoveSpeed and MoveVector are required. An absent RotationVector gives null entries and an
    /// absent RotationTime gives 0 seconds, both sized from the MoveVector count.
    /// </summary>
    private void SetMovingWalk(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/MovingWalk";

        Vector3[] MovingArr = GetArrPos(xmldoc, Node, false);
        if (MovingArr == null)
            return;

        float[] MoveSpeedArr = GetfloatArrAttribute(xmldoc, Node, "MoveSpeed");
        if (MoveSpeedArr == null)
            return;


        string[] MoveVectorArr = GetstringArrAttribute(xmldoc, Node, "MoveVector");
        if (MoveVectorArr == null)
            return;

        string[] RotationVectorArr = GetstringArrAttribute(xmldoc, Node, "RotationVector");
        if (RotationVectorArr == null)
        {
            RotationVectorArr = new string[MoveVectorArr.Length];
        };

        float[] RotationTimeArr = GetfloatArrAttribute(xmldoc, Node, "RotationTime");
        if (RotationTimeArr == null)
        {
            RotationTimeArr = new float[MoveVectorArr.Length];
        };

        for (int i = 0; i < MovingArr.Length; i++)
        {
            int x = (int)(MovingArr[i].x + 6);
            int y = (int)(MovingArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("MovingWalkTile");
            temp.AddComponent("Navi");

            temp.tag = "MovingWalkTile";
            temp.transform.localPosition = MovingArr[i];

            MovingWalkTile _temp = temp.GetComponent<MovingWalkTile>();
            _temp.SetStart(theme, MoveVectorArr[i], RotationVectorArr[i],
                            MoveSpeedArr[i], RotationTimeArr[i]);

            // Moving walks are kept in their own list as well as the navigation list, but they are
            // not added to InItemList.
            StaticGameInfor.MovingWalkTile.Add(_temp);
            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());


        }
    }

    /// <summary>
    /// Broken tiles get their grid indices passed to SetStart, together with one sprite per
    /// position.
    /// </summary>
    private void SetBroken(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/Broken";

        Vector3[] BrokenArr = GetArrPos(xmldoc, Node, false);
        if (BrokenArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        for (int i = 0; i < BrokenArr.Length; i++)
        {
            int x = (int)(BrokenArr[i].x + 6);
            int y = (int)(BrokenArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("BrokenTile");
            temp.AddComponent("Navi");

            temp.transform.localPosition = BrokenArr[i];
            temp.GetComponent<BrokenTile>().SetStart(theme, spriteArr[i], x, y);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }

    /// <summary>
    /// Slow tiles need one Sprite per position. They are navigable and added to InItemList.
    /// </summary>
    private void SetSlowTile(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/SlowTile";


        Vector3[] SlowArr = GetArrPos(xmldoc, Node, false);
        if (SlowArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;


        for (int i = 0; i < SlowArr.Length; i++)
        {
            int x = (int)(SlowArr[i].x + 6);
            int y = (int)(SlowArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("SlowTile");
            temp.AddComponent("Navi");


            temp.transform.localPosition = SlowArr[i];
            temp.GetComponent<SlowTile>().SetStart(theme, spriteArr[i]);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }

    /// <summary>
    /// Triple tiles are FlipTiles with a three-slot texture array and no end or boss sprite,
    /// started through the single-argument SetStart overload.
    /// </summary>
    private void SetTriple(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/Triple";

        Vector3[] TripleArr = GetArrPos(xmldoc, Node, false);
        if (TripleArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        for (int i = 0; i < TripleArr.Length; i++)
        {
            int x = (int)(TripleArr[i].x + 6);
            int y = (int)(TripleArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("FlipTile");
            temp.AddComponent("Navi");

            temp.transform.localPosition = TripleArr[i];
            FlipTile FT = temp.GetComponent<FlipTile>();
            FT.TileTexture = new string[3];

            FT.TileTexture[0] = spriteArr[i];
            FT.TileTexture[1] = "Tile_Normal_Selected";
            FT.TileTexture[2] = "Tile_Normal_Beforeflip";

            FT.SetStart(theme);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
            // Added to NorTile as well, so Triple tiles count toward the normal-tile total that
            // SetGame sends to the controller.
            StaticGameInfor.NorTile.Add(temp);
            StaticGameInfor.TripleTileList.Add(FT);

        }
    }

    /// <summary>
    /// Ground tiles only get a Navi. The tile must already carry a TileParent component, because
    /// its sprite is set through it.
    /// </summary>
    private void SetGround(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/Ground";

        Vector3[] GroundArr = GetArrPos(xmldoc, Node, false);
        if (GroundArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        for (int i = 0; i < GroundArr.Length; i++)
        {
            int x = (int)(GroundArr[i].x + 6);
            int y = (int)(GroundArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("Navi");


            // Navi.SetSprite reports through its return value whether the tile is raised. If it
            // returns true, the tile sits 3 steps higher, above land and teleports; otherwise it
            // keeps the XML height.
            if (temp.GetComponent<Navi>().SetSprite(theme, spriteArr[i]))
                temp.transform.localPosition = GroundArr[i] + (PosYAdd * 3);

            else
                temp.transform.localPosition = GroundArr[i];


            temp.GetComponent<TileParent>().GetSprite(theme).SetSprite(spriteArr[i]);
            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);

        }
    }



    /// <summary>
    /// All seven attribute lists are required and indexed by position. The delete time is read from
    /// an element named "DleleteTime", so the XML has to use that spelling.
    /// </summary>
    private void SetItemTile(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Tile/ItemTile";

        Vector3[] ItemTileArr = GetArrPos(xmldoc, Node, false);
        if (ItemTileArr == null)
            return;


        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        string[] OnTileArr = GetstringArrAttribute(xmldoc, Node, "Active");
        if (OnTileArr == null)
            return;

        string[] Item1Arr = GetstringArrAttribute(xmldoc, Node, "Item1");
        if (Item1Arr == null)
            return;

        string[] Item2Arr = GetstringArrAttribute(xmldoc, Node, "Item2");
        if (Item2Arr == null)
            return;

        float[] FirstTimeArr = GetfloatArrAttribute(xmldoc, Node, "FirstTime");
        if (FirstTimeArr == null)
            return;

        float[] CreateTimeArr = GetfloatArrAttribute(xmldoc, Node, "CreateTime");
        if (CreateTimeArr == null)
            return;

        float[] DeleteTimeArr = GetfloatArrAttribute(xmldoc, Node, "DleleteTime");
        if (DeleteTimeArr == null)
            return;

        for (int i = 0; i < ItemTileArr.Length; i++)
        {
            int x = (int)(ItemTileArr[i].x + 6);
            int y = (int)(ItemTileArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("Navi");

            // Four steps up, so item tiles draw above ground tiles.
            temp.transform.localPosition = ItemTileArr[i] + (PosYAdd * 4);

            temp.GetComponent<TileParent>().GetSprite(theme).SetSprite(spriteArr[i]);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());

            // Only an exact "On" makes the tile spawn items. Any other value leaves a plain
            // navigable tile with just its sprite.
            if (OnTileArr[i] == "On")
            {
                temp.AddComponent("CreateItemTile");
                temp.GetComponent<CreateItemTile>().SetStart(theme, 
                    SetItemPrefab(Item1Arr[i]), SetItemPrefab(Item2Arr[i]),
                     FirstTimeArr[i], CreateTimeArr[i], DeleteTimeArr[i]);
            }

        }


    }

    /// <summary>
    /// Matches an XML item name against prefab names by substring, checking buffs first and then
    /// debuffs, and returns the first prefab whose name appears in the given string. For example,
    /// "SpeedUPItem_01" matches a buff prefab named "SpeedUPItem". It returns null when nothing
    /// matches.
    /// </summary>
    private GameObject SetItemPrefab(string name)
    {

        for (int i = 0; i < PFA.BuffKind.Length; i++)
        {
            string str = PFA.BuffKind[i].name;

            if(name.IndexOf(str)>=0)
            {
                return PFA.BuffKind[i];
            }
        }


        for (int i = 0; i < PFA.DeBuffKind.Length; i++)
        {
            string str = PFA.DeBuffKind[i].name;

            if (name.IndexOf(str) >= 0)
            {
                return PFA.DeBuffKind[i];
            }
        }


        return null;
    }


    /// <summary>
    /// Cannons read their bullet direction from the LinkPos list and need the sprite, speed, shot
    /// time and state lists to line up with the positions.
    /// </summary>
    private void SetCannon(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Trap/Cannon";
        string[] spriteArr;


        Vector3[] CannonArr = GetArrPos(xmldoc, Node, false);
        if (CannonArr == null)
            return;

        Vector3[] BulletVectorArr = GetArrPos(xmldoc, Node, true);
        if (BulletVectorArr == null)
            return;

        spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        float[] BulletSpeedArr = GetfloatArrAttribute(xmldoc, Node, "BulletSpeed");
        if (BulletSpeedArr == null)
            return;

        float[] ShotTimeArr = GetfloatArrAttribute(xmldoc, Node, "ShotTime");
        if (ShotTimeArr == null)
            return;

        string[] CannonState = GetstringArrAttribute(xmldoc, Node, "CannonState");
        if (CannonState == null)
            return;

        for (int i = 0; i < CannonArr.Length; i++)
        {
            int x = (int)(CannonArr[i].x + 6);
            int y = (int)(CannonArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("Cannon");

            // Lifted 15 steps so the cannon draws above every tile layer. The grid slot is cleared
            // after setup, and the cannon is not added to any navigation list.
            temp.transform.localPosition = CannonArr[i] + (PosYAdd * 15);

            temp.GetComponent<Cannon>().SetStart(theme, CannonArr[i],
                BulletVectorArr[i], ShotTimeArr[i], BulletSpeedArr[i],
                CannonState[i], spriteArr[i]);
            SetTCArrNull(x, y);
        }
    }

    /// <summary>
    /// Thorn tiles stay navigable. The UPDown text becomes the initial up or down flag through
    /// GetFlag, so only an exact "True" yields true.
    /// </summary>
    private void SetThorn(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Trap/Thorn";

        Vector3[] ThornArr = GetArrPos(xmldoc, Node, false);
        if (ThornArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        float[] ThornDownTimeArr = GetfloatArrAttribute(xmldoc, Node, "ThornDownTime");
        if (ThornDownTimeArr == null)
            return;

        float[] ThornUpTimeArr = GetfloatArrAttribute(xmldoc, Node, "ThornUpTime");
        if (ThornUpTimeArr == null)
            return;

        float[] ThornFirstTimeArr = GetfloatArrAttribute(xmldoc, Node, "ThornFirstTime");
        if (ThornFirstTimeArr == null)
            return;

        string[] UpDownArr = GetstringArrAttribute(xmldoc, Node, "UPDown");
        if (UpDownArr == null)
            return;


        for (int i = 0; i < ThornArr.Length; i++)
        {
            int x = (int)(ThornArr[i].x + 6);
            int y = (int)(ThornArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("Thorn");
            temp.AddComponent("Navi");
            

            temp.transform.localPosition = ThornArr[i];

            temp.GetComponent<Thorn>().SetStart(theme, GetFlag(UpDownArr[i]),
                         ThornFirstTimeArr[i], ThornDownTimeArr[i], ThornUpTimeArr[i], spriteArr[i]);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }

    /// <summary>
    /// Flamethrowers need the state, charge, spray, first-time and ChargeSpray lists. An absent
    /// RotationVector list is replaced with null entries sized from the FlameState count.
    /// </summary>
    private void SetFlame(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Trap/Flame";
        float[] ChargeTimeArr, SprayTimeArr, FirstTimeArr;
        string[] ChargeSprayArr;

        Vector3[] FlameArr = GetArrPos(xmldoc, Node, false);
        if (FlameArr == null)
            return;


        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;


        string[] FlameStateArr = GetstringArrAttribute(xmldoc, Node, "FlameState");
        if (FlameStateArr == null)
            return;

        string[] RotationVectorArr = GetstringArrAttribute(xmldoc, Node, "RotationVector");
        if (RotationVectorArr == null)
        {
            RotationVectorArr = new string[FlameStateArr.Length];
        };

        ChargeTimeArr = GetfloatArrAttribute(xmldoc, Node, "ChargeTime");
        if (ChargeTimeArr == null)
            return;

        SprayTimeArr = GetfloatArrAttribute(xmldoc, Node, "SprayTime");
        if (SprayTimeArr == null)
            return;


        FirstTimeArr = GetfloatArrAttribute(xmldoc, Node, "FlameFirstTime");
        if (FirstTimeArr == null)
            return;


        ChargeSprayArr = GetstringArrAttribute(xmldoc, Node, "ChargeSpray");
        if (ChargeSprayArr == null)
            return;



        for (int i = 0; i < FlameArr.Length; i++)
        {
            int x = (int)(FlameArr[i].x + 6);
            int y = (int)(FlameArr[i].z + 6);

            temp = TC.GetTile(x, y);
            temp.AddComponent("Flamethrower");
            // Same 15-step lift as cannons. Like cannons, the grid slot is cleared afterwards and
            // no Navi is added.
            temp.transform.localPosition = FlameArr[i] + (PosYAdd * 15);

            temp.GetComponent<Flamethrower>().SetStart(theme, FlameArr[i], FlameStateArr[i],
                RotationVectorArr[i], GetFlag(ChargeSprayArr[i]),
                FirstTimeArr[i], ChargeTimeArr[i], SprayTimeArr[i], spriteArr[i]);
            SetTCArrNull(x, y);
        }
    }

    /// <summary>
    /// Hide tiles carry their grid indices and a HideFlag parsed by GetFlag, plus first, hide and
    /// unhide timings, all indexed by position.
    /// </summary>
    private void SetHide(XmlDocument xmldoc)
    {
        string Node = @"Tiles/Trap/Hide";


        Vector3[] HideArr = GetArrPos(xmldoc, Node, false);
        if (HideArr == null)
            return;

        string[] spriteArr = GetstringArrAttribute(xmldoc, Node, "Sprite");
        if (spriteArr == null)
            return;

        float[] HideTimeArr = GetfloatArrAttribute(xmldoc, Node, "HideTime");
        if (HideTimeArr == null)
            return;

        float[] UnHideTimeArr = GetfloatArrAttribute(xmldoc, Node, "UnHideTime");
        if (UnHideTimeArr == null)
            return;

        float[] HideFirstTimeArr = GetfloatArrAttribute(xmldoc, Node, "FirstTime");
        if (HideFirstTimeArr == null)
            return;

        string[] HideFlagArr = GetstringArrAttribute(xmldoc, Node, "HideFlag");
        if (HideFlagArr == null)
            return;

        for (int i = 0; i < HideArr.Length; i++)
        {
            int x = (int)(HideArr[i].x + 6);
            int y = (int)(HideArr[i].z + 6);

            temp = TC.GetTile(x, y);

            temp.AddComponent("HideTile");
            temp.AddComponent("Navi");

            temp.transform.localPosition = HideArr[i];
            temp.GetComponent<HideTile>().SetStart(theme, spriteArr[i],
                GetFlag(HideFlagArr[i]), x, y, HideFirstTimeArr[i],
                HideTimeArr[i], UnHideTimeArr[i]);

            StaticGameInfor.NaviList.Add(temp.GetComponent<Navi>());
            StaticGameInfor.InItemList.Add(temp);
        }
    }




    /// <summary>
    /// Reads three mode strings and maps each to its enum. A missing element falls back to
    /// MissionMode, LimitTimeMode or AllTileFlipMode. A present but unrecognised value matches no
    /// case and leaves that GC mode unchanged.
    /// </summary>
    private void SetGameCtrlMode(XmlDocument xmldoc)
    {
        string Node = "GameController/GameMode";
        string Mode = string.Empty;

        Mode = GetstringAttribute(xmldoc, Node, "GM1");
        if (Mode == string.Empty)
            Mode = "MissionMode";

        switch (Mode)
        {
            case "PVCMode":
                GC.GM1 = GameMode1.PVCMode;
                break;

            case "MissionMode":
                GC.GM1 = GameMode1.MissionMode;
                break;
        }

        Mode = GetstringAttribute(xmldoc, Node, "GM2");
        if (Mode == string.Empty)
            Mode = "LimitTimeMode";

        switch (Mode)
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
        }

        // The bar UI receives the GM2 string itself. This is the XML text or the LimitTimeMode
        // default, even when it matched no enum case.
        GC.SetBarUI(Mode);

        Mode = GetstringAttribute(xmldoc, Node, "GM3");
        if (Mode == string.Empty)
            Mode = "AllTileFlipMode";

        switch (Mode)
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
        }


    }

    /// <summary>
    /// Fix tiles are read first, and only in FixTileFlipMode, which relies on SetGameCtrlMode
    /// having already set GM3. The remaining attributes use -100 as the "missing" sentinel, so an
    /// XML value of exactly -100 is also replaced by the default.
    /// </summary>
    private void SetGameCtrl(XmlDocument xmldoc)
    {
        string Node = string.Empty;

        if (GC.GM3 == GameMode3.FixTileFlipMode)
        {
            SetFixTile(xmldoc);
        }

        int MapSize, ButtonCount;
        float LimitTime;
        int AOCount, FOCount;
        float O3Time, O3Speed, O3Hold;

        Node = "GameController/Attribute";

        MapSize = GetintAttribute(xmldoc, Node, "MapSize");
        // Both a missing size and an explicit 0 become 13. This matches the 13x13 grid reached by
        // the +6 offset on coordinates -6 to 6.
        if (MapSize == -100)
            MapSize = 13;

        else if (MapSize == 0)
            MapSize = 13;

        ButtonCount = GetintAttribute(xmldoc, Node, "ButtonCount");
        if (ButtonCount == -100)
            ButtonCount = 0;

        LimitTime = GetfloatAttribute(xmldoc, Node, "LimitTime");
        if (LimitTime == -100)
            LimitTime = 60;

        AOCount = GetintAttribute(xmldoc, Node, "AOCount");
        if (AOCount == -100)
            AOCount = 0;

        FOCount = GetintAttribute(xmldoc, Node, "FOCount");
        if (FOCount == -100)
            FOCount = 0;

        O3Time = GetfloatAttribute(xmldoc, Node, "O3Time");
        if (O3Time == -100)
            O3Time = 30;

        O3Speed = GetfloatAttribute(xmldoc, Node, "O3Speed");
        if (O3Speed == -100)
            O3Speed = 8;

        O3Hold = GetfloatAttribute(xmldoc, Node, "O3Hold");
        if (O3Hold == -100)
            O3Hold = 5;


        // Timers, counts and grid settings are sent in this order after all defaults have been
        // applied.
        GC.SetStartTime(LimitTime, O3Time, O3Speed, O3Hold);
        GC.SetStartCount(AOCount, FOCount);
        GC.SetStartGS(MapSize, ButtonCount);
    }

    /// <summary>
    /// Stores the grid tiles at the listed positions in GC.FixTile, reading TC.tiles directly
    /// rather than through GetTile. Nothing is stored when there are no positions.
    /// </summary>
    private void SetFixTile(XmlDocument xmldoc)
    {
        string Node = "GameController/Attribute/FixTile";

        Vector3[] FixArr = GetArrPos(xmldoc, Node, false);
        if (FixArr == null)
            return;

        GC.FixTile = new GameObject[FixArr.Length];

        for (int i = 0; i < FixArr.Length; i++)
        {
            int x = (int)(FixArr[i].x + 6);
            int y = (int)(FixArr[i].z + 6);

            GC.FixTile[i] = TC.tiles[x].tile[y];
        }

    }

    /// <summary>
    /// Items are enabled only when State is exactly the lowercase "true", and only then are the
    /// buff and debuff lists and timings read. A missing State becomes "Off", which matches neither
    /// branch, so SetItemState is not called. CIC.SetStart runs in every case.
    /// </summary>
    private void SetItem(XmlDocument xmldoc)
    {
        string Node = "ItemController";

        string Flag = string.Empty;
        Flag = GetstringAttribute(xmldoc, Node, "State");
        if (Flag == string.Empty)
            Flag = "Off";



        if (Flag.Equals("true"))
        {
            IC.SetItemState(true);

            string[] BuffArr = GetstringArrAttribute(xmldoc, Node, "Buff");
            if (BuffArr != null)
            {
                // The array is sized to the XML list. A tag that SetBuff does not recognise leaves
                // its slot null.
                IC.BuffItems = new GameObject[BuffArr.Length];
                for (int i = 0; i < BuffArr.Length; i++)
                {
                    SetBuff(BuffArr[i], i);
                }
            }


            string[] DeBuffArr = GetstringArrAttribute(xmldoc, Node, "DeBuff");
            if (DeBuffArr != null)
            {
                IC.DeBuffItems = new GameObject[DeBuffArr.Length];
                for (int i = 0; i < DeBuffArr.Length; i++)
                {
                    SetDeBuff(DeBuffArr[i], i);
                }
            }


            Node = "ItemController/Attribute";

            // A missing timing gives -100 and is replaced by its default: 3 s in, 10 s out, 70
            // buff probability, 3 s keep time.
            IC.InItemTime = GetfloatAttribute(xmldoc, Node, "InItemTime");
            if (IC.InItemTime == -100)
                IC.InItemTime = 3.0f;

            IC.OutItemTime = GetfloatAttribute(xmldoc, Node, "OutItemTime");
            if (IC.OutItemTime == -100)
                IC.OutItemTime = 10.0f;

            IC.Buffprobable = GetfloatAttribute(xmldoc, Node, "BuffProbable");
            if (IC.Buffprobable == -100)
                IC.Buffprobable = 70.0f;

            IC.KeepTime = GetfloatAttribute(xmldoc, Node, "KeepTime");
            if (IC.KeepTime == -100)
                IC.KeepTime = 3.0f;

            // Called after all four values are final, so it sees the defaults rather than the -100
            // sentinel.
            IC.SetInItemTime();
        }
        else if (Flag.Equals("false"))
        {
            IC.SetItemState(false);
        }

        CIC.SetStart();
    }

    /// <summary>
    /// Maps an exact tag to a fixed BuffKind index, so the prefab array must keep SpeedUP, Slow,
    /// Hide, Banana at indices 0 to 3. An unknown tag writes nothing.
    /// </summary>
    private void SetBuff(string tag, int ItemIndex)
    {
        //SpeedUPItem
        //SlowItem
        //HideItem
        //BananaItem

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
        }
    }

    /// <summary>
    /// Maps an exact tag to DeBuffKind indices 0 to 5 in the order listed in the comments below.
    /// PFA.DeBuffKind must follow that order and hold at least six entries.
    /// </summary>
    private void SetDeBuff(string tag, int ItemIndex)
    {
        //DpadReversalItem
        //TileMixItem
        //MapRotationItem
        //HoldItem
        //SpeedDownItem
        //TileReversal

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


        }
    }

    /// <summary>
    /// The player's start positions may be null when the Player element has no ThisPos, and that
    /// null is passed on to PlayerController as is. The speed defaults to 5.
    /// </summary>
    private void SetPlayer(XmlDocument xmldoc)
    {
        string Node = "Player";

        Vector3[] PV3;

        PV3 = GetArrPos(xmldoc, Node, false);

        float P_Speed = GetfloatAttribute(xmldoc, Node, "Speed");
        if (P_Speed == -100)
            P_Speed = 5.0f;

        PC.SetStart(PV3, P_Speed);
    }

    /// <summary>
    /// Spawns one CooCoo boss per position from the first boss prefab. The Speed list is indexed
    /// alongside the positions and is not null-checked, so it must be present and at least as long.
    /// </summary>
    private void SetBoss2(XmlDocument xmldoc)
    {
        string Node = "CooCoo/CooCoo_Attribute";

        Vector3[] Pos = GetArrPos(xmldoc, Node, false);

        float[] Speed = GetfloatArrAttribute(xmldoc, Node, "Speed");


        for (int i = 0; i < Pos.Length; i++)
        { 
            // Instantiated at the map position, then reparented under Map by SetChild.
            temp = (GameObject)Instantiate(PFA.Enony_Boss[0], Pos[i], Quaternion.identity);
            SetChild();

            temp.GetComponent<CooCoo>().SetStart(Pos[i], Speed[i]);
            StaticGameInfor.CooCoo.Add(temp);
        }
    }

    /// <summary>
    /// Each Tachi has its own path under Load_0, Load_1 and so on, and spawns at that path's first
    /// point. The number of Tachi comes from the count of State entries.
    /// </summary>
    private void SetTachi(XmlDocument xmldoc)
    {
        string Node = "Tachi/Tachi_Attribute";
        bool TachiDir = false;

        string[] Arr = GetstringArrAttribute(xmldoc, Node, "State");

        float[] WalkSpeedArr = GetfloatArrAttribute(xmldoc, Node, "WalkSpeed");

        float[] RunSpeedArr = GetfloatArrAttribute(xmldoc, Node, "RunSpeed");

        float[] HoldTimeArr = GetfloatArrAttribute(xmldoc, Node, "HoldTime");

        float[] WarkingTimeArr = GetfloatArrAttribute(xmldoc, Node, "WarkingTime");

        float[] RunTimeArr = GetfloatArrAttribute(xmldoc, Node, "RunTime");
        

        for(int i=0;i<Arr.Length;i++)
        {
            string _node = Node + "/Load_" + i.ToString();

            Vector3[] LoadArr = GetArrPos(xmldoc, _node, false);

            temp = (GameObject)Instantiate(PFA.Enony_Normal[0], LoadArr[0], Quaternion.identity);
            SetChild();

            temp.GetComponent<Tachi>().SetStart(TachiDir, LoadArr, Arr[i], WarkingTimeArr[i],
                 HoldTimeArr[i], RunTimeArr[i], WalkSpeedArr[i], RunSpeedArr[i]);
            StaticGameInfor.Tachi.Add(temp);

            // Starting directions alternate: the first Tachi gets false, the second true, the
            // third false.
            TachiDir = !TachiDir;
        }
    }

    /// <summary>
    /// One Mongchi per position from Enony_Normal[1]. The speed, hold time and CountMax lists are
    /// indexed by position and must be present.
    /// </summary>
    private void SetMongchi(XmlDocument xmldoc)
    {
        string Node = "Mongchi/Mongchi_Attribute";
        

        Vector3[] Arr = GetArrPos(xmldoc, Node, false);

        float[] SpeedArr = GetfloatArrAttribute(xmldoc, Node, "Speed");


        float[] HoldTimeArr = GetfloatArrAttribute(xmldoc, Node, "HoldTime");

        int[] CountMax = GetintArrAttribute(xmldoc, Node, "CountMax");

        for (int i = 0; i < Arr.Length; i++)
        {
            temp = (GameObject)Instantiate(PFA.Enony_Normal[1], Arr[i], Quaternion.identity);
            SetChild();

            temp.GetComponent<Mongchi>().SetStart(Arr[i], CountMax[i], SpeedArr[i], HoldTimeArr[i]);
            StaticGameInfor.Mongchi.Add(temp);
        }
    }

    /// <summary>
    /// The Pooling count comes from the number of Speed entries, not from positions. Each one
    /// spawns at this loader's own transform position and is configured before being reparented.
    /// </summary>
    private void SetPooling(XmlDocument xmldoc)
    {
        string Node = "Pooling/Pooling_Attribute";


        float[] SpeedArr = GetfloatArrAttribute(xmldoc, Node, "Speed");


        float[] HoldTimeArr = GetfloatArrAttribute(xmldoc, Node, "HoldTime");

        int[] minTile = GetintArrAttribute(xmldoc, Node, "MinTile");


        for (int i = 0; i < SpeedArr.Length; i++)
        {
            temp = (GameObject)Instantiate(PFA.Enony_Normal[2], transform.position, Quaternion.identity);

            temp.GetComponent<Pooling>().SetStart(SpeedArr[i], HoldTimeArr[i], minTile[i]);
            SetChild();
            StaticGameInfor.Pooling.Add(temp);
        }
    }

    /// <summary>
    /// Like Tachi, each Turtle follows its own Load_i path and starts at that path's first point.
    /// No alternating direction is passed.
    /// </summary>
    private void SetTurtle(XmlDocument xmldoc)
    {
        string Node = "Turtle/Turtle_Attribute";

        string[] Arr = GetstringArrAttribute(xmldoc, Node, "State");

        float[] WalkSpeedArr = GetfloatArrAttribute(xmldoc, Node, "WalkSpeed");


        float[] HoldTimeArr = GetfloatArrAttribute(xmldoc, Node, "HoldTime");

        float[] WarkingTimeArr = GetfloatArrAttribute(xmldoc, Node, "WarkingTime");

        for (int i = 0; i < Arr.Length; i++)
        {
            string _node = Node + "/Load_" + i.ToString();

            Vector3[] LoadArr = GetArrPos(xmldoc, _node, false);

            temp = (GameObject)Instantiate(PFA.Enony_Normal[3], LoadArr[0], Quaternion.identity);
            SetChild();

            temp.GetComponent<Turtle>().SetStart(LoadArr, Arr[i], WarkingTimeArr[i],
                 HoldTimeArr[i], WalkSpeedArr[i]);
            StaticGameInfor.Turtle.Add(temp);
        }
    }

    /// <summary>
    /// Spawns Moles from Enony_Normal[4], one per position. All four attribute lists are indexed by
    /// position without null checks.
    /// </summary>
    private void SetMole(XmlDocument xmldoc)
    {
        string Node = "Mole/Mole_Attribute";

        Vector3[] PosArr = GetArrPos(xmldoc, Node, false);

        float[] DownTimeArr = GetfloatArrAttribute(xmldoc, Node, "MoleDownTime");


        float[] UpTimeArr = GetfloatArrAttribute(xmldoc, Node, "MoleUpTime");

        float[] GameTimeArr = GetfloatArrAttribute(xmldoc, Node, "GameTime");


        string[] MoleStateArr = GetstringArrAttribute(xmldoc, Node, "MoleState");


        for (int i = 0; i < PosArr.Length; i++)
        {
            temp = (GameObject)Instantiate(PFA.Enony_Normal[4], PosArr[i], Quaternion.identity);
            SetChild();

            temp.GetComponent<Mole>().SetStart(PosArr[i], MoleStateArr[i],
                 GameTimeArr[i], DownTimeArr[i], UpTimeArr[i]);
            StaticGameInfor.Mole.Add(temp);
        }
    }



    /// <summary>
    /// Case-sensitive: only "True" gives true. "False", "true", an empty string or any other text
    /// gives false.
    /// </summary>
    private bool GetFlag(string flag)
    {
        switch (flag)
        {
            case "True":
                return true;

            case "False":
                return false;
        }

        return false;
    }

    /// <summary>
    /// Reads one position from the first PosX, PosY and PosZ under ThisPos, or under LinkPos when
    /// the flag is set. Unlike GetArrPos, it has no missing-element check, so a missing element
    /// makes the InnerText access throw.
    /// </summary>
    private Vector3 GetPos(XmlDocument xmldoc, string Node, bool linkFalg)
    {
        Vector3 Pos;
        XmlNodeList X, Y, Z;

        if (linkFalg == false)
        {
            X = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
            Y = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
            Z = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");
        }
        else
        {
            X = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
            Y = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
            Z = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");
        }

        Pos = new Vector3(float.Parse(X[0].InnerText, CultureInfo.InvariantCulture), float.Parse(Y[0].InnerText, CultureInfo.InvariantCulture), float.Parse(Z[0].InnerText, CultureInfo.InvariantCulture));

        return Pos;

    }

    /// <summary>
    /// Returns null when there is no PosX. Otherwise PosY and PosZ must have at least as many
    /// entries as PosX, because they are indexed by the PosX count. float.Parse reads the
    /// invariant culture's decimal point.
    /// </summary>
    private Vector3[] GetArrPos(XmlDocument xmldoc, string Node, bool linkFalg)
    {
        Vector3[] Pos;
        XmlNodeList X, Y, Z;

        if (linkFalg == false)
        {
            // For example, Node "Tiles/Tile/NorTile" selects every PosX under every ThisPos of
            // every NorTile element, in document order. Entry i of the three lists forms position
            // i.
            X = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
            Y = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
            Z = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");
        }
        else
        {
            X = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
            Y = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
            Z = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");
        }

        if (X[0] == null)
            return null;

        Pos = new Vector3[X.Count];
        for (int i = 0; i < X.Count; i++)
        {
            Pos[i] = new Vector3(float.Parse(X[i].InnerText, CultureInfo.InvariantCulture), float.Parse(Y[i].InnerText, CultureInfo.InvariantCulture), float.Parse(Z[i].InnerText, CultureInfo.InvariantCulture));
        }

        return Pos;
    }

    /// <summary>
    /// Returns the first matching element's integer value, or -100 when none exists. Callers treat
    /// -100 as "use the default". int.Parse throws on text that is not an integer.
    /// </summary>
    private int GetintAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        int value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if(null != nodelist[0])
        { 
            value = int.Parse(nodelist[0].InnerText);
            return value;
        }

        return (-100);
    }

    /// <summary>
    /// Parses every matching element in document order. Returns null only when there is no match at
    /// all, never an empty array.
    /// </summary>
    private int[] GetintArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        int[] value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if (null != nodelist[0])
        { 
            value = new int[nodelist.Count];

            for (int i = 0; i < nodelist.Count; i++)
                value[i] = int.Parse(nodelist[i].InnerText);

            return value;
        }

        return null;
    }

    /// <summary>
    /// Same -100 sentinel as GetintAttribute. Parsing uses the invariant culture, so decimals must
    /// use a point, as in "2.5".
    /// </summary>
    private float GetfloatAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        float value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if (null != nodelist[0])
        {
            value = float.Parse(nodelist[0].InnerText, CultureInfo.InvariantCulture);
            return value;
        }

        
        return (-100);
    }

    /// <summary>
    /// Invariant-culture float list in document order. Returns null when no element matches, which
    /// most callers treat as "skip this tile type".
    /// </summary>
    private float[] GetfloatArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        float[] value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if (null != nodelist[0])
        {
            value = new float[nodelist.Count];

            for (int i = 0; i < nodelist.Count; i++)
                value[i] = float.Parse(nodelist[i].InnerText, CultureInfo.InvariantCulture);

            return value;
        }

        return null;
    }

    /// <summary>
    /// Returns string.Empty for a missing element, never null. SetGameCtrlMode and SetItem compare
    /// against string.Empty to apply their defaults.
    /// </summary>
    private string GetstringAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        string value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if (null != nodelist[0])
        {
            value = nodelist[0].InnerText.ToString();
            return value;
        }

        return string.Empty;
    }


    /// <summary>
    /// Returns every matching element's text in document order, or null when none exist. Callers
    /// index it in parallel with the position arrays.
    /// </summary>
    private string[] GetstringArrAttribute(XmlDocument xmldoc, string Node, string Attribute)
    {
        string[] value;

        XmlNodeList nodelist = xmldoc.SelectNodes("/FlipFlip/" + Node + "/" + Attribute);

        if (null != nodelist[0])
        { 
            value = new string[nodelist.Count];

            for (int i = 0; i < nodelist.Count; i++)
                value[i] = nodelist[i].InnerText.ToString();

            return value;
        }

        return null;
    }
}
