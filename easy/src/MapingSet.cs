/*
 * Saves the current stage layout to an XML file from an in-game GUI window. In the window the user
 * types a stage name and presses Save, or presses RESET to pass the name to MapingReSet on
 * LoadGame and activate that object. xmlSave clears the shared XmlDocument, adds the declaration
 * and the FlipFlip root, and then calls one writer per section in a fixed order. Each writer
 * appends its own subtree, reading objects from StaticGameInfor and from tag searches. GMSetting
 * must run before MapingSetting because it sets the GC field that MapingSetting reads. Every value
 * is stored as a child element through SetPos and the SetAttribute overloads, never as an XML
 * attribute.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;


public class MapingSet : MonoBehaviour {
    public GameObject LoadGame;
    /// <summary>
    /// Assigned by GMSetting on each save and read again by MapingSetting for the PVC-mode check.
    /// It stays null until the first save.
    /// </summary>
    private GameController GC;
    /// <summary>
    /// Objects tagged "Maping" are found once, in Start, so tiles created or tagged later are not
    /// saved.
    /// </summary>
    private GameObject[] MapSetting;
    public Sprite StartTileSprite1, StartTileSprite2;
    public Sprite EndTileSprite1, EndTileSprite2;
    public Sprite BossTileSprite;
    private Item IC;

    /// <summary>
    /// These are written as-is into the GameController Attribute section and come from this
    /// component's inspector, not from the game controller.
    /// </summary>
    public int MapSize;
    public int ButtonCount;
    
    /// <summary>
    /// One document is reused by every save, and xmlSave empties it first so each file holds only
    /// the latest layout.
    /// </summary>
    private XmlDocument xmlFile = new XmlDocument ();
    
    /// <summary>
    /// Edited through the text field in Set. It is used both as the saved file name and as the name
    /// passed on RESET.
    /// </summary>
    private string StageName = string.Empty;
    
    void Start(){
        MapSetting = GameObject.FindGameObjectsWithTag ("Maping");
    }
    
    void OnGUI(){
        // Draws window id 0 on every GUI pass, 400 by 100 pixels, centred horizontally with its
        // top 250 pixels below the screen's middle. On a 1920 by 1080 screen the rect is (760,
        // 790, 400, 100).
        GUI.Window (0, new Rect (Screen.width / 2 - 200, Screen.height / 2 + 250, 400, 100), Set, "SET");
    }
    
    /// <summary>
    /// Window body. Its int parameter receives the window id from GUI.Window (0 here), not a stage
    /// number.
    /// </summary>
    void Set( int stageNum ){
        GUI.Label (new Rect (20, 20, 100, 20), "StageName :");
        // TextField returns the edited text on each pass, and assigning it back is what keeps the
        // user's typing from one frame to the next.
        StageName = GUI.TextField (new Rect (150, 20, 200, 20), StageName);
        if(GUI.Button(new Rect(70,60,80,30), "RESET")){
            // The name is handed over before LoadGame is activated, so it is already set when that
            // object's activation callbacks run.
            LoadGame.GetComponent<MapingReSet>().SetMapSet(StageName);
            LoadGame.SetActive(true);
        }
        if(GUI.Button(new Rect(240,60,80,30), "Save")){
            xmlSave();
        }
    }
    
    void xmlSave(){
        // Clearing first matters because the document is reused. Without it, a second save would
        // append another declaration and a second root, and XmlDocument allows only one root
        // element.
        xmlFile.RemoveAll ();
        xmlFile.AppendChild (xmlFile.CreateXmlDeclaration ("1.0", "utf-8", "yes"));
        
        XmlNode FlipFlipNode = xmlFile.CreateNode (XmlNodeType.Element, "FlipFlip", string.Empty);
        xmlFile.AppendChild (FlipFlipNode);
        // The file's sections appear in the order of these calls, one child of FlipFlip each.
        // GMSetting must stay before MapingSetting because it assigns GC.
        GMSetting(FlipFlipNode);
        MapingSetting (FlipFlipNode);
        ItemControllerSetting (FlipFlipNode);
        PlayerSetting (FlipFlipNode);
        Boss2Setting (FlipFlipNode);
        TachiSetting (FlipFlipNode);
        MongchiSetting (FlipFlipNode);
        PoolingSetting (FlipFlipNode);
        TurtleSetting (FlipFlipNode);
        MoleSetting (FlipFlipNode);
        // Application.dataPath is the Assets folder in the editor, so the file lands in
        // Assets/Resources/Xml under the typed name.
        xmlFile.Save (Application.dataPath + "/Resources/Xml/"+StageName+".xml");
        Debug.Log ("SaveEnd");
    }
    
    void GMSetting(XmlNode FlipFlipNode){
        GC = StaticGameInfor.GC;
        XmlNode GameControllerNode = xmlFile.CreateNode (XmlNodeType.Element, "GameController", string.Empty);
        FlipFlipNode.AppendChild (GameControllerNode);
        
        XmlNode GameModeNode = xmlFile.CreateNode (XmlNodeType.Element, "GameMode", string.Empty);
        GameControllerNode.AppendChild (GameModeNode);
        
        // Game modes are stored by their enum names through ToString.
        SetAttribute (GameModeNode, "GM1", GC.GM1.ToString());
        SetAttribute (GameModeNode, "GM2", GC.GM2.ToString());
        SetAttribute (GameModeNode, "GM3", GC.GM3.ToString());
        
        XmlNode AttributeNode = xmlFile.CreateNode (XmlNodeType.Element, "Attribute", string.Empty);
        GameControllerNode.AppendChild (AttributeNode);
        // FixTile is written only when the controller has fixed tiles. Each fixed tile adds its
        // own ThisPos inside a single FixTile element.
        if(GC.FixTile.Length > 0){
            SetFixTile(AttributeNode, GC.FixTile.Length);
        }
        SetAttribute (AttributeNode, "MapSize", MapSize);
        SetAttribute (AttributeNode, "ButtonCount", ButtonCount);
        SetAttribute (AttributeNode, "LimitTime", GC.LimitTime);
        SetAttribute (AttributeNode, "AOCount", GC.AllOBJCount);
        SetAttribute (AttributeNode, "FOCount", GC.FixOBJCount);
        SetAttribute (AttributeNode, "O3Time", GC.PoolingRegenTime); //생성OBJ
        SetAttribute (AttributeNode, "O3Speed", GC.RegenPoolingSpeed); //생성OBJ
        SetAttribute (AttributeNode, "O3Hold", GC.RegenPoolingHoldTime); //생성OBJ
    }
    /// <summary>
    /// Writes the world positions of the first count fixed tiles. GMSetting passes the full length,
    /// so all of them are saved.
    /// </summary>
    void SetFixTile(XmlNode AttributeNode, int count){
        XmlNode FixTileNode = xmlFile.CreateNode (XmlNodeType.Element, "FixTile", string.Empty);
        AttributeNode.AppendChild (FixTileNode);
        for(int i=0;i<count;i++){
            Vector3 fix = GC.FixTile[i].transform.position;
            SetPos(FixTileNode, fix, false);
        }
    }
    
    /// <summary>
    /// Builds the whole Tiles skeleton first, so every category element exists even when the scene
    /// has no tile of that kind, then fills it from each object in MapSetting. Objects of one kind
    /// share a category element, so each object's record is a run of consecutive children starting
    /// at its ThisPos. Two teleports give Teleport: ThisPos, LinkPos, Sprite, WayVector, ThisPos,
    /// LinkPos, Sprite, WayVector.
    /// </summary>
    void MapingSetting(XmlNode FlipFlipNode){
        XmlNode TilesNode = xmlFile.CreateNode (XmlNodeType.Element, "Tiles", string.Empty);
        FlipFlipNode.AppendChild (TilesNode);
        XmlNode LandNode = xmlFile.CreateNode (XmlNodeType.Element, "Land", string.Empty);
        TilesNode.AppendChild (LandNode);
        XmlNode TileNode = xmlFile.CreateNode (XmlNodeType.Element, "Tile", string.Empty);
        TilesNode.AppendChild (TileNode);
        XmlNode NT_SpriteNode = xmlFile.CreateNode (XmlNodeType.Element, "NTSprite", string.Empty);
        TileNode.AppendChild (NT_SpriteNode);
        XmlNode NorTileNode = xmlFile.CreateNode (XmlNodeType.Element, "NorTile", string.Empty);
        TileNode.AppendChild (NorTileNode);
        XmlNode TeleportNode = xmlFile.CreateNode (XmlNodeType.Element, "Teleport", string.Empty);
        TileNode.AppendChild (TeleportNode);
        XmlNode MWNode = xmlFile.CreateNode (XmlNodeType.Element, "MovingWalk", string.Empty);
        TileNode.AppendChild (MWNode);
        XmlNode BNode = xmlFile.CreateNode (XmlNodeType.Element, "Broken", string.Empty); //유형4
        TileNode.AppendChild (BNode);
        XmlNode SNode = xmlFile.CreateNode (XmlNodeType.Element, "SlowTile", string.Empty); //유형5
        TileNode.AppendChild (SNode);
        XmlNode TGNode = xmlFile.CreateNode (XmlNodeType.Element, "Triple", string.Empty); //유형6
        TileNode.AppendChild (TGNode);
        XmlNode GNode = xmlFile.CreateNode (XmlNodeType.Element, "Ground", string.Empty); 
        TileNode.AppendChild (GNode);
        XmlNode SINode = xmlFile.CreateNode (XmlNodeType.Element, "ItemTile", string.Empty); 
        TileNode.AppendChild (SINode);
        XmlNode trapTileNode = xmlFile.CreateNode (XmlNodeType.Element, "Trap", string.Empty);
        TilesNode.AppendChild (trapTileNode);
        XmlNode CNode = xmlFile.CreateNode (XmlNodeType.Element, "Cannon", string.Empty); //유형7
        trapTileNode.AppendChild (CNode);
        XmlNode SKNode = xmlFile.CreateNode (XmlNodeType.Element, "Thorn", string.Empty); //유형8
        trapTileNode.AppendChild (SKNode);
        XmlNode FNode = xmlFile.CreateNode (XmlNodeType.Element, "Flame", string.Empty);
        trapTileNode.AppendChild (FNode);
        XmlNode HNode = xmlFile.CreateNode (XmlNodeType.Element, "Hide", string.Empty);
        trapTileNode.AppendChild (HNode);
        
        SetAttribute (NT_SpriteNode, "StartTileSprite1", StartTileSprite1.name);
        SetAttribute (NT_SpriteNode, "EndTileSprite1", EndTileSprite1.name);
        SetAttribute (NT_SpriteNode, "StartTileSprite2", StartTileSprite2.name);
        SetAttribute (NT_SpriteNode, "EndTileSprite2", EndTileSprite2.name);
        // Boss sprite is written only in PVC mode, so readers must allow it to be missing in
        // other modes.
        if(GC.GM1 == GameMode1.PVCMode){
            SetAttribute (NT_SpriteNode, "BossTileSprite", BossTileSprite.name);
        }
        // Each object is sorted first by MapType and then by its tile or trap type. A combination
        // that no branch matches writes nothing.
        for(int i=0;i<MapSetting.Length;i++){
            MapSetting MS = MapSetting [i].GetComponent<MapSetting> ();
            Vector3 Pos = MS.GetTilePos ();
            string thisSprite = MS.GetThisSprite ();
            // Landmark records carry the sprite, the land state as text, and the X and Y fields
            // after the position.
            if (MS.MT == MapType.Landmark) { //기믹 유표 저장
                SetPos (LandNode, Pos, false);
                SetAttribute (LandNode, "Sprite", thisSprite);
                SetAttribute (LandNode, "LandState", MS.land.ToString ());
                SetAttribute (LandNode, "X", MS.X);
                SetAttribute (LandNode, "Y", MS.Y);
            } else if (MS.MT == MapType.Tile) { //타일 타입 타일 타입별 조건에 따른 세팅값 추출
                if (MS.tile == TileType.NorTile) {
                    // Plain tiles store only their position, with no sprite.
                    SetPos (NorTileNode, Pos, false);
                } else if (MS.tile == TileType.Teleport) {
                    // The linked object's position becomes LinkPos, written right after the tile's
                    // own ThisPos.
                    Vector3 Pos2 = MS.GetLink ().transform.position;
                    SetPos (TeleportNode, Pos, false);
                    SetPos (TeleportNode, Pos2, true);
                    SetAttribute (TeleportNode, "Sprite", thisSprite);
                    SetAttribute (TeleportNode, "WayVector", MS.WV.ToString ());
                } else if (MS.tile == TileType.MovingWalk) {
                    // Moving-walk records hold speed, the move and rotation vectors as ToString
                    // text, the rotation time from GetTimeValue, and then the sprite.
                    float sp = MS.GetSpeed ();
                    string fv = MS.FV.ToString ();
                    SetPos (MWNode, Pos, false);
                    SetAttribute (MWNode, "MoveSpeed", sp);
                    SetAttribute (MWNode, "MoveVector", fv);
                    SetAttribute (MWNode, "RotationVector", MS.TV.ToString ());
                    SetAttribute (MWNode, "RotationTime", MS.GetTimeValue ());
                    SetAttribute(MWNode, "Sprite", thisSprite);
                } else if (MS.tile == TileType.BrokenTile) {
                    SetPos (BNode, Pos, false);
                    SetAttribute(BNode, "Sprite", thisSprite);
                } else if (MS.tile == TileType.SlowTile) {
                    SetPos (SNode, Pos, false);
                    SetAttribute(SNode, "Sprite", thisSprite);
                } else if (MS.tile == TileType.TripleTile) {
                    SetPos (TGNode, Pos, false);
                    SetAttribute(TGNode, "Sprite", thisSprite);
                } else if(MS.tile == TileType.Ground){
                    SetPos (GNode, Pos, false);
                    SetAttribute(GNode, "Sprite", thisSprite);
                } else if(MS.tile == TileType.CreateItemTile){
                    // A missing start or link object is saved as the literal text "null", so a
                    // reader gets a string in either case.
                    string item1 = string.Empty;
                    string item2 = string.Empty;
                    string active = MS.ActiveFlag.ToString();
                    if(MS.GetStart() != null){
                        item1 = MS.GetStart().ToString();
                    } else {
                        item1 = "null";
                    }
                    if(MS.GetLink() != null){
                        item2 = MS.GetLink().ToString();
                    } else {
                        item2 = "null";
                    }
                    // The three timers do not follow getter order: FirstTime comes from
                    // GetTimeValue3, CreateTime from GetTimeValue, and DleleteTime (the element
                    // name as spelled) from GetTimeValue2.
                    float Firsttime = MS.GetTimeValue3();
                    float Delay = MS.GetTimeValue();
                    float Exit = MS.GetTimeValue2();
                    SetPos(SINode, Pos, false);
                    SetAttribute(SINode, "Sprite", thisSprite);
                    SetAttribute(SINode, "Active", active);
                    SetAttribute(SINode, "Item1", item1);
                    SetAttribute(SINode, "Item2", item2);
                    SetAttribute(SINode, "FirstTime", Firsttime);
                    SetAttribute(SINode, "CreateTime", Delay);
                    SetAttribute(SINode, "DleleteTime", Exit);
                }
            } else if (MS.MT == MapType.Trap) { //함정타일 타입 타입별 조건에 따른 세팅값 추출
                // The trap checks are separate ifs, but MS.trap holds one value, so at most one of
                // them writes for a given tile.
                if (MS.trap == TrapType.Cannon) {
                    // A cannon stores its linked object's position as LinkPos, then bullet speed,
                    // the shot time from GetTimeValue, and FV as CannonState.
                    Vector3 Pos2 = MS.GetLink ().transform.position;
                    float bs = MS.GetSpeed ();
                    float st = MS.GetTimeValue ();
                    string fw = MS.FV.ToString ();
                    
                    SetPos (CNode, Pos, false);
                    SetPos (CNode, Pos2, true);
                    SetAttribute (CNode, "Sprite", thisSprite);
                    SetAttribute (CNode, "BulletSpeed", bs);
                    SetAttribute (CNode, "ShotTime", st);
                    SetAttribute (CNode, "CannonState", fw);
                } 
                if(MS.trap == TrapType.Thorn){
                    SetPos(SKNode, Pos, false);
                    SetAttribute(SKNode, "Sprite", thisSprite);
                    // Thorn timing: down time from GetTimeValue, up time from GetTimeValue2, first
                    // time from GetTimeValue3, then the flag as text.
                    SetAttribute(SKNode, "ThornDownTime", MS.GetTimeValue());
                    SetAttribute(SKNode, "ThornUpTime", MS.GetTimeValue2());
                    SetAttribute(SKNode, "ThornFirstTime", MS.GetTimeValue3());
                    SetAttribute(SKNode, "UPDown", MS.GetFlag().ToString());
                }
                if(MS.trap == TrapType.Flame){
                    SetPos(FNode, Pos ,false);
                    // Flame uses the same getter mapping: charge, spray and first time come from
                    // GetTimeValue, GetTimeValue2 and GetTimeValue3.
                    SetAttribute(FNode, "Sprite", thisSprite);
                    SetAttribute(FNode, "FlameState", MS.FV.ToString());
                    SetAttribute(FNode, "RotationVector", MS.TV.ToString());
                    SetAttribute(FNode, "ChargeTime", MS.GetTimeValue());
                    SetAttribute(FNode, "SprayTime", MS.GetTimeValue2());
                    SetAttribute(FNode, "FlameFirstTime", MS.GetTimeValue3());
                    SetAttribute(FNode, "ChargeSpray", MS.GetFlag().ToString());
                }
                if(MS.trap == TrapType.Hide){
                    SetPos(HNode, Pos, false);
                    // Hide follows the same order: hide, unhide and first time, then the flag.
                    SetAttribute(HNode, "Sprite", thisSprite);
                    SetAttribute(HNode, "HideTime", MS.GetTimeValue());
                    SetAttribute(HNode, "UnHideTime", MS.GetTimeValue2());
                    SetAttribute(HNode, "FirstTime", MS.GetTimeValue3());
                    SetAttribute(HNode, "HideFlag", MS.GetFlag().ToString());
                }
            }
        }
    }
    
    /// <summary>
    /// Records item settings from StaticGameInfor.IC. With items on, it writes one repeated Buff
    /// element per buff item and one DeBuff element per debuff item, each holding that object's
    /// tag, then an Attribute block of timings and buff probability. With items off only State
    /// false is written, and any other state leaves ItemController empty.
    /// </summary>
    void ItemControllerSetting(XmlNode FlipFlipNode){
        IC = StaticGameInfor.IC;
        XmlNode ItemNode = xmlFile.CreateNode (XmlNodeType.Element, "ItemController", string.Empty);
        FlipFlipNode.AppendChild (ItemNode);
        if(IC.IS == ItemState.On){
            SetAttribute(ItemNode, "State", "true");
            for(int i=0;i<IC.BuffItems.Length;i++){
                SetAttribute(ItemNode, "Buff", IC.BuffItems[i].tag);
            }
            for(int i=0;i<IC.DeBuffItems.Length;i++){
                SetAttribute(ItemNode, "DeBuff", IC.DeBuffItems[i].tag);
            }
            XmlNode AttributeNode = xmlFile.CreateNode (XmlNodeType.Element, "Attribute", string.Empty);
            ItemNode.AppendChild (AttributeNode);
            SetAttribute(AttributeNode, "InItemTime", IC.InItemTime);
            SetAttribute(AttributeNode, "OutItemTime", IC.OutItemTime);
            SetAttribute(AttributeNode, "BuffProbable", IC.Buffprobable);
            SetAttribute(AttributeNode, "KeepTime", IC.KeepTime);
        } else if(IC.IS == ItemState.Off){
            SetAttribute(ItemNode, "State", "false");
        }
    }
    
    /// <summary>
    /// Writes one ThisPos per player start point in array order, followed by a single Speed.
    /// </summary>
    void PlayerSetting(XmlNode FlipFlipNode){
        GameObject[] StartPoint;
        float PlayerSpeed;
        PlayerController PC = StaticGameInfor.PC;
        
        StartPoint = PC.StartPoint;
        PlayerSpeed = PC.Speed;
        
        XmlNode Player = xmlFile.CreateNode (XmlNodeType.Element, "Player", string.Empty);
        FlipFlipNode.AppendChild (Player);
        
        for (int i=0; i<StartPoint.Length; i++) {
            SetPos(Player, StartPoint[i].transform.position, false);
        }
        SetAttribute (Player, "Speed", PlayerSpeed);
    }

    /// <summary>
    /// Count is always written, even when it is zero, but the attribute child exists only when at
    /// least one CooCoo is tagged. Each boss adds its start tile's position, not its own, followed
    /// by its Speed.
    /// </summary>
    void Boss2Setting(XmlNode FlipFlipNode){
        GameObject[] CooCoo = GameObject.FindGameObjectsWithTag ("CooCoo");
        Vector3 CooCooPos;
        float CooCooSpeed;
        CooCoo cooC;
        
        XmlNode Boss2Node = xmlFile.CreateNode (XmlNodeType.Element, "CooCoo", string.Empty);
        FlipFlipNode.AppendChild (Boss2Node);
        
        SetAttribute (Boss2Node, "Count", CooCoo.Length);
        if (CooCoo.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "CooCoo_Attribute", string.Empty);
            Boss2Node.AppendChild (Attribute);
            for (int i=0; i<CooCoo.Length; i++) {
                cooC = CooCoo[i].GetComponent<CooCoo>();
                CooCooPos = cooC.StartTile.transform.position;
                SetPos(Attribute, CooCooPos, false);
                CooCooSpeed = cooC.Speed; 
                SetAttribute(Attribute, "Speed", CooCooSpeed);
            }
        }
    }
    
    /// <summary>
    /// Each Tachi gets a Load_i element holding its path points, where i is its index in the search
    /// result. Its State, speeds and times are appended to Tachi_Attribute itself, so Load_0 is
    /// followed by the first Tachi's values, then Load_1, and so on.
    /// </summary>
    void TachiSetting(XmlNode FlipFlipNode){
        GameObject[] Tachi = GameObject.FindGameObjectsWithTag ("Tachi");
        string state;
        GameObject[] Loads;
        // Each of these starting values is replaced from the Tachi before it is written, so none
        // of them reaches the file.
        float WalkSpeed = 6;
        float RunSpeed = 9;
        float RunTime = 1;
        float HoldTime = 0;
        float WakingTime = 0;
        Tachi tachi;
        
        XmlNode TachiNode = xmlFile.CreateNode (XmlNodeType.Element, "Tachi", string.Empty);
        FlipFlipNode.AppendChild (TachiNode);
        
        SetAttribute (TachiNode, "Count", Tachi.Length);
        if (Tachi.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "Tachi_Attribute", string.Empty);
            TachiNode.AppendChild (Attribute);
            for(int i=0; i<Tachi.Length; i++){
                tachi = Tachi[i].GetComponent<Tachi>();
                XmlNode Load = xmlFile.CreateNode (XmlNodeType.Element, "Load_"+i, string.Empty);
                Attribute.AppendChild (Load);
                Loads = tachi.Load;
                for(int j=0; j<tachi.Load.Length; j++){
                    SetPos(Load, Loads[j].transform.position, false);
                }
                state = tachi.TS.ToString();
                SetAttribute(Attribute,"State", state);
                WalkSpeed = tachi.WalkSpeed;
                SetAttribute(Attribute, "WalkSpeed", WalkSpeed);
                RunSpeed = tachi.RunSpeed;
                SetAttribute(Attribute, "RunSpeed", RunSpeed);
                WakingTime = tachi.WarkingTime;
                SetAttribute(Attribute, "WarkingTime", WakingTime);
                HoldTime = tachi.HoldTime;
                SetAttribute(Attribute, "HoldTime", HoldTime);
                RunTime = tachi.RunTime;
                SetAttribute(Attribute, "RunTime", RunTime);
            }
        }
    }
    
    /// <summary>
    /// Each Mongchi record is its start tile's position followed by Speed, CountMax and HoldTime.
    /// </summary>
    void MongchiSetting(XmlNode FlipFlipNode){
        GameObject[] Mongchi = GameObject.FindGameObjectsWithTag ("Mongchi");
        Vector3 Pos;
        Mongchi mongchi;
        float MongchiSpeed;
        int countMAX;
        float HoldTime;
        
        XmlNode MongchiNode = xmlFile.CreateNode (XmlNodeType.Element, "Mongchi", string.Empty);
        FlipFlipNode.AppendChild (MongchiNode);
        
        SetAttribute (MongchiNode, "Count", Mongchi.Length);
        if (Mongchi.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "Mongchi_Attribute", string.Empty);
            MongchiNode.AppendChild (Attribute);
            for (int i=0; i<Mongchi.Length; i++) {
                mongchi = Mongchi[i].GetComponent<Mongchi>();
                Pos = mongchi.StartTile.transform.position;
                SetPos(Attribute, Pos, false);
                MongchiSpeed = mongchi.Speed; 
                SetAttribute(Attribute, "Speed", MongchiSpeed);
                countMAX = mongchi.countMAX;
                SetAttribute(Attribute, "CountMax", countMAX);
                HoldTime = mongchi.HoldTime;
                SetAttribute(Attribute, "HoldTime", HoldTime);
            }
        }
    }
    
    /// <summary>
    /// Pooling records have no position. Each object contributes only Speed, HoldTime and MinTile,
    /// in search order.
    /// </summary>
    void PoolingSetting(XmlNode FlipFlipNode){
        GameObject[] Pooling = GameObject.FindGameObjectsWithTag ("Pooling");
        float speed;
        float HoldTime;
        int minTile;
        Pooling pooling;
        
        XmlNode PoolingNode = xmlFile.CreateNode (XmlNodeType.Element, "Pooling", string.Empty);
        FlipFlipNode.AppendChild (PoolingNode);
        
        SetAttribute (PoolingNode, "Count", Pooling.Length);
        if (Pooling.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "Pooling_Attribute", string.Empty);
            PoolingNode.AppendChild (Attribute);
            for(int i=0; i<Pooling.Length; i++){
                pooling = Pooling[i].GetComponent<Pooling>();
                speed = pooling.Speed;
                SetAttribute(Attribute, "Speed", speed);
                HoldTime = pooling.HoldTime;
                SetAttribute(Attribute, "HoldTime", HoldTime);
                minTile = pooling.MinTile;
                SetAttribute(Attribute, "MinTile", minTile);
            }
        }
    }
    
    /// <summary>
    /// Same layout as TachiSetting but without RunSpeed and RunTime. The local defaults are
    /// likewise overwritten before any write.
    /// </summary>
    void TurtleSetting(XmlNode FlipFlipNode){
        GameObject[] Turtle = GameObject.FindGameObjectsWithTag ("Turtle");
        string state;
        GameObject[] Loads;
        float WalkSpeed = 3.5f;
        float HoldTime = 0;
        float WakingTime = 0;
        
        XmlNode TurtleNode = xmlFile.CreateNode (XmlNodeType.Element, "Turtle", string.Empty);
        FlipFlipNode.AppendChild (TurtleNode);
        
        SetAttribute (TurtleNode, "Count", Turtle.Length);
        if (Turtle.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "Turtle_Attribute", string.Empty);
            TurtleNode.AppendChild (Attribute);
            for(int i=0; i<Turtle.Length; i++){
                Turtle tur = Turtle[i].GetComponent<Turtle>();
                XmlNode Load = xmlFile.CreateNode (XmlNodeType.Element, "Load_"+i, string.Empty);
                Attribute.AppendChild (Load);
                Loads = tur.Load;
                for(int j=0; j<tur.Load.Length; j++){
                    SetPos(Load, Loads[j].transform.position, false);
                }
                state = tur.TS.ToString();
                SetAttribute(Attribute,"State", state);
                WalkSpeed = tur.WalkSpeed;
                SetAttribute(Attribute, "WalkSpeed", WalkSpeed);
                WakingTime = tur.WarkingTime;
                SetAttribute(Attribute, "WarkingTime", WakingTime);
                HoldTime = tur.HoldTime;
                SetAttribute(Attribute, "HoldTime", HoldTime);
            }
        }
    }
    
    /// <summary>
    /// Each mole's position comes from its ThisPos object, followed by the down, up and game times
    /// and MAS as MoleState.
    /// </summary>
    void MoleSetting(XmlNode FlipFlipNode){
        GameObject[] Mole = GameObject.FindGameObjectsWithTag ("Mole");
        Vector3 Pos;
        float MoleDownTime;
        float MoleUpTime;
        float GameTime;
        string MoleState;
        Mole mole;
        
        XmlNode MoleNode = xmlFile.CreateNode (XmlNodeType.Element, "Mole", string.Empty);
        FlipFlipNode.AppendChild (MoleNode);
        
        SetAttribute (MoleNode, "Count", Mole.Length);
        if (Mole.Length > 0) {
            XmlNode Attribute = xmlFile.CreateNode (XmlNodeType.Element, "Mole_Attribute", string.Empty);
            MoleNode.AppendChild (Attribute);
            for (int i=0; i<Mole.Length; i++) {
                mole = Mole[i].GetComponent<Mole>();
                Pos = mole.ThisPos.transform.position;
                SetPos(Attribute, Pos, false);
                MoleDownTime = mole.MoleDownTime; 
                SetAttribute(Attribute, "MoleDownTime", MoleDownTime);
                MoleUpTime = mole.MoleUpTime; 
                SetAttribute(Attribute, "MoleUpTime", MoleUpTime);
                GameTime = mole.GameTime; 
                SetAttribute(Attribute, "GameTime", GameTime);
                MoleState = mole.MAS.ToString();
                SetAttribute(Attribute, "MoleState", MoleState);
            }
        }
    }
    
    /// <summary>
    /// Appends a ThisPos element, or a LinkPos element when linkFalg is true, holding PosX, PosY
    /// and PosZ text children. A position of (1.5, -2, 0) becomes 1.5, -2 and 0.
    /// </summary>
    void SetPos(XmlNode OBJNode, Vector3 OBJPos, bool linkFalg){
        if (!linkFalg) {
            XmlNode ThisnPosNode = xmlFile.CreateNode (XmlNodeType.Element, "ThisPos", string.Empty);
            OBJNode.AppendChild (ThisnPosNode);
    
            XmlElement PosX = xmlFile.CreateElement ("PosX");
            // Floats are written with the invariant culture's decimal point, as the readers parse them.
            PosX.InnerText = OBJPos.x.ToString (CultureInfo.InvariantCulture);
            ThisnPosNode.AppendChild (PosX);
            XmlElement PosY = xmlFile.CreateElement ("PosY");
            PosY.InnerText = OBJPos.y.ToString (CultureInfo.InvariantCulture);
            ThisnPosNode.AppendChild (PosY);
            XmlElement PosZ = xmlFile.CreateElement ("PosZ");
            PosZ.InnerText = OBJPos.z.ToString (CultureInfo.InvariantCulture);
            ThisnPosNode.AppendChild (PosZ);
        } else {
            XmlNode LinkPosNode = xmlFile.CreateNode (XmlNodeType.Element, "LinkPos", string.Empty);
            OBJNode.AppendChild (LinkPosNode);
    
            XmlElement PosX = xmlFile.CreateElement ("PosX");
            PosX.InnerText = OBJPos.x.ToString (CultureInfo.InvariantCulture);
            LinkPosNode.AppendChild (PosX);
            XmlElement PosY = xmlFile.CreateElement ("PosY");
            PosY.InnerText = OBJPos.y.ToString (CultureInfo.InvariantCulture);
            LinkPosNode.AppendChild (PosY);
            XmlElement PosZ = xmlFile.CreateElement ("PosZ");
            PosZ.InnerText = OBJPos.z.ToString (CultureInfo.InvariantCulture);
            LinkPosNode.AppendChild (PosZ);
        }
    }
    
    /// <summary>
    /// Despite the name, each overload adds a child element named by Attribute with the value as
    /// its text, not an XML attribute. Ints use the default ToString.
    /// </summary>
    void SetAttribute(XmlNode OBJNode, string Attribute, int Value){
        XmlElement attribute = xmlFile.CreateElement (Attribute);
        attribute.InnerText = Value.ToString ();
        OBJNode.AppendChild (attribute);
    }
    
    void SetAttribute(XmlNode OBJNode, string Attribute, float Value){
        XmlElement attribute = xmlFile.CreateElement (Attribute);
        // 0.25f is written as 0.25 whatever the device's culture, the same form SetPos uses.
        attribute.InnerText = Value.ToString (CultureInfo.InvariantCulture);
        OBJNode.AppendChild (attribute);
    }
    
    /// <summary>
    /// Strings go in unchanged. XmlDocument escapes characters such as &lt; and &amp; when it
    /// saves.
    /// </summary>
    void SetAttribute(XmlNode OBJNode, string Attribute, string Value){
        XmlElement attribute = xmlFile.CreateElement (Attribute);
        attribute.InnerText = Value;
        OBJNode.AppendChild (attribute);
    }
}
