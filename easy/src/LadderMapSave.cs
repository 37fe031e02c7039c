/*
 * An in-game editor window that takes a stage name and either triggers a reset for that stage or
 * writes every tagged map object in the scene to an XML file. Start caches the tagged objects
 * once, and OnGUI draws the window on every GUI pass. The Save button runs xmlSave, which creates
 * a new document with a FlipFlip root. MapingSetting then builds a fixed tree of category nodes
 * and appends each object's data under the node that matches its map and tile type. SetPos and the
 * SetAttribute overloads all write into the shared xmlFile field, so they are only meaningful
 * while xmlSave is building that document.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class LadderMapSave : MonoBehaviour
{
	public GameObject LoadGame;
    /// <summary>
    /// Filled once in Start, so objects tagged later, or destroyed after Start, are not reflected
    /// in what a save writes.
    /// </summary>
    private GameObject[] MapSetting;
    public Sprite StartTileSprite1, StartTileSprite2, EndTileSprite1, EndTileSprite2;
    /// <summary>
    /// The shared document that every write helper appends to; xmlSave replaces it so nodes from an
    /// earlier save do not carry over.
    /// </summary>
    private XmlDocument xmlFile = new XmlDocument();
    /// <summary>
    /// The same text is passed to the reset call and is used as the saved file's name.
    /// </summary>
    private string StageName = string.Empty;


    // Use this for initialization
    void Start()
    {
        MapSetting = GameObject.FindGameObjectsWithTag("Maping");
    }
   
    void OnGUI()
    {
        // Window id 0, 400 by 100 pixels, centred horizontally and placed 250 pixels below the
        // screen's centre; GUI.Window invokes Set to draw its contents.
        GUI.Window(0, new Rect(Screen.width / 2 - 200, Screen.height / 2 + 250, 400, 100), Set, "SET");
    }

    /// <summary>
    /// The parameter receives the window id that GUI.Window passes to its draw callback.
    /// </summary>
    private void Set(int stageNum)
    {
        GUI.Label(new Rect(20, 20, 100, 20), "StageName :");
        // TextField returns the edited text on each pass, and assigning it back is what keeps
        // typed input from one frame to the next.
        StageName = GUI.TextField(new Rect(150, 20, 200, 20), StageName);
        if (GUI.Button(new Rect(70, 60, 80, 30), "RESET"))
        {
			// The name is handed over before LoadGame is activated, so it is already set when that
			// object becomes active.
			LoadGame.GetComponent<LadderMapReset>().SetMapSet(StageName);
			LoadGame.SetActive(true);
        }
        if (GUI.Button(new Rect(240, 60, 80, 30), "Save"))
        {
            xmlSave();
        }
    }

    void xmlSave()
    {
        xmlFile = new XmlDocument();

        xmlFile.AppendChild(xmlFile.CreateXmlDeclaration("1.0", "utf-8", "yes"));

        XmlNode OBJNode = xmlFile.CreateNode(XmlNodeType.Element, "FlipFlip", string.Empty);
        xmlFile.AppendChild(OBJNode);

        MapingSetting(OBJNode);
       // The file is written under Application.dataPath in Resources/LadderXml, and Save
       // overwrites any existing file with the same stage name.
       xmlFile.Save(Application.dataPath + "/Resources/LadderXml/" + StageName + ".xml");
    }

    /// <summary>
    /// Builds the skeleton first: Tiles holds Land, Tile and Trap; Tile holds NTSprite and one node
    /// per tile kind; Trap holds Cannon. Every object then appends directly into its category node,
    /// so several tiles of one kind become repeated ThisPos/Sprite runs inside a single element,
    /// and a reader must split them by order.
    /// </summary>
    void MapingSetting(XmlNode FlipFlipNode)
    {
        
        Vector3 OBJvector;
        string OBJSprite;
        //Maping Top Tree-------------------------------------
        XmlNode MapTopTree = xmlFile.CreateNode(XmlNodeType.Element, "Tiles", string.Empty);
        FlipFlipNode.AppendChild(MapTopTree);

        XmlNode Landmark = xmlFile.CreateNode(XmlNodeType.Element, "Land", string.Empty);
        MapTopTree.AppendChild(Landmark);

        XmlNode LadderTile = xmlFile.CreateNode(XmlNodeType.Element, "Tile", string.Empty);
        MapTopTree.AppendChild(LadderTile);

        XmlNode SpriteTree = xmlFile.CreateNode(XmlNodeType.Element, "NTSprite", string.Empty);
            LadderTile.AppendChild(SpriteTree);

        XmlNode NorTile = xmlFile.CreateNode(XmlNodeType.Element, "NorTile", string.Empty);
            LadderTile.AppendChild(NorTile);
            
        XmlNode Teleport = xmlFile.CreateNode(XmlNodeType.Element, "Teleport", string.Empty);
            LadderTile.AppendChild(Teleport);

        XmlNode MovingWalk = xmlFile.CreateNode(XmlNodeType.Element, "MovingWalk", string.Empty);
          LadderTile.AppendChild(MovingWalk);
            
        XmlNode BrokenTile = xmlFile.CreateNode(XmlNodeType.Element, "Broken", string.Empty);
        LadderTile.AppendChild(BrokenTile);

        XmlNode GroundTile = xmlFile.CreateNode(XmlNodeType.Element, "Ground", string.Empty);
        LadderTile.AppendChild(GroundTile);

        XmlNode LadderTilela = xmlFile.CreateNode(XmlNodeType.Element, "LadderGame", string.Empty);
        LadderTile.AppendChild(LadderTilela);

        XmlNode Trap = xmlFile.CreateNode(XmlNodeType.Element, "Trap", string.Empty);
        MapTopTree.AppendChild(Trap);

        XmlNode Cannon = xmlFile.CreateNode(XmlNodeType.Element, "Cannon", string.Empty);
        Trap.AppendChild(Cannon);

        // Only sprite names are stored, so a loader has to find the sprites again by name.
        SetAttribute(SpriteTree, "StartTileSprite1", StartTileSprite1.name);
        SetAttribute(SpriteTree, "EndTileSprite1", EndTileSprite1.name);

        SetAttribute(SpriteTree, "StartTileSprite2", StartTileSprite2.name);
        SetAttribute(SpriteTree, "EndTileSprite2", EndTileSprite2.name);
        //---------------------------------------------------------------------
        for (int i = 0; i < MapSetting.Length; i++)
        {
            // Each object with the Maping tag is expected to carry a MapSetting component.
            MapSetting TempTile = MapSetting[i].GetComponent<MapSetting>();
            OBJvector = TempTile.GetTilePos();
            OBJSprite = TempTile.GetThisSprite();

            if (TempTile.MT == MapType.Landmark)
            {
                // Land entries are written in the order ThisPos, Sprite, LandState, X, Y.
                SetPos(Landmark, OBJvector, false);
                SetAttribute(Landmark, "Sprite", OBJSprite);
                SetAttribute(Landmark, "LandState", TempTile.land.ToString());
                SetAttribute(Landmark, "X", TempTile.X);
                SetAttribute(Landmark, "Y", TempTile.Y);
            }
            else if (TempTile.MT == MapType.Tile)
            {
                if (TempTile.tile == TileType.NorTile)
                {
                    // Normal tiles record only their position and no sprite.
                    SetPos(NorTile, OBJvector, false);
                }
                else if (TempTile.tile == TileType.Teleport)
                {

                    // A teleport writes its own position as ThisPos and then its linked object's
                    // world position as LinkPos.
                    Vector3 LinkTelPos = TempTile.GetLink().transform.position;
                    SetPos(Teleport, OBJvector, false);
                    SetPos(Teleport, LinkTelPos, true);
                    SetAttribute(Teleport, "Sprite", OBJSprite);
                }
                else if (TempTile.tile == TileType.MovingWalk)
                {
                    float SetSpeedOut = TempTile.GetSpeed();
                    // The FV value is stored as its ToString text.
                    string SetFVOut = TempTile.FV.ToString();

                    SetPos(MovingWalk, OBJvector, false);
                    SetAttribute(MovingWalk, "MoveSpeed", SetSpeedOut);
                    SetAttribute(MovingWalk, "MoveVector", SetFVOut);
                    SetAttribute(MovingWalk, "Sprite", OBJSprite);
                }
                else if (TempTile.tile == TileType.BrokenTile)
                {
                    SetPos(BrokenTile, OBJvector, false);
                    SetAttribute(BrokenTile, "Sprite", OBJSprite);
                }
                else if (TempTile.tile == TileType.Ground)
                {
                    SetPos(GroundTile, OBJvector, false);
                    SetAttribute(GroundTile, "Sprite", OBJSprite);
                }
                else if (TempTile.tile == TileType.LadderTile)
                {
                    // The ladder kind is stored as its ToString text.
                    string LadderOut = TempTile.LadderEnum.ToString();
                    SetPos(LadderTilela, OBJvector, false);
                    SetAttribute(LadderTilela, "LadderType", LadderOut);
                    SetAttribute(LadderTilela, "Sprite", OBJSprite);
                }
            }
            else if (TempTile.MT == MapType.Trap)
            {
                if(TempTile.trap == TrapType.Cannon)
                {
                    // A cannon writes ThisPos, LinkPos, Sprite, BulletSpeed, ShotTime and
                    // CannonState, in that order, so any reader that relies on order depends on
                    // this sequence.
                    Vector3 LinkTelPos = TempTile.GetLink().transform.position;

                    float SetSpeedOut = TempTile.GetSpeed();
                    float SetTimeOut = TempTile.GetTimeValue();
                    string SetFVOut = TempTile.FV.ToString();

                    SetPos(Cannon, OBJvector, false);
                    SetPos(Cannon, LinkTelPos, true);
                    SetAttribute(Cannon, "Sprite", OBJSprite);
                    SetAttribute(Cannon, "BulletSpeed", SetSpeedOut);
                    SetAttribute(Cannon, "ShotTime", SetTimeOut);
                    SetAttribute(Cannon, "CannonState", SetFVOut);
                }
            }
        }
    }

    /// <summary>
    /// linkFalg only chooses the wrapper name: false gives ThisPos and true gives LinkPos. For
    /// example, the position (1.5, 0, -2) becomes a ThisPos element containing PosX 1.5, PosY 0 and
    /// PosZ -2.
    /// </summary>
    void SetPos(XmlNode OBJNode, Vector3 OBJPos, bool linkFalg)
    {
        if (!linkFalg)
        {
            XmlNode XmlThisPos = xmlFile.CreateNode(XmlNodeType.Element, "ThisPos", string.Empty);
            OBJNode.AppendChild(XmlThisPos);

            XmlElement dataX = xmlFile.CreateElement("PosX");
            // Floats are written with the invariant culture's decimal point, as the readers parse them.
            dataX.InnerText = OBJPos.x.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataX);

            XmlElement dataY = xmlFile.CreateElement("PosY");
            dataY.InnerText = OBJPos.y.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataY);

            XmlElement dataZ = xmlFile.CreateElement("PosZ");
            dataZ.InnerText = OBJPos.z.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataZ);
        }
        else
        {
            XmlNode XmlThisPos = xmlFile.CreateNode(XmlNodeType.Element, "LinkPos", string.Empty);
            OBJNode.AppendChild(XmlThisPos);

            XmlElement dataX = xmlFile.CreateElement("PosX");
            dataX.InnerText = OBJPos.x.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataX);

            XmlElement dataY = xmlFile.CreateElement("PosY");
            dataY.InnerText = OBJPos.y.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataY);

            XmlElement dataZ = xmlFile.CreateElement("PosZ");
            dataZ.InnerText = OBJPos.z.ToString(CultureInfo.InvariantCulture);
            XmlThisPos.AppendChild(dataZ);
        }
    }

    /// <summary>
    /// Each overload appends a child element named after the Attribute argument, with the value as
    /// its text, rather than an XML attribute.
    /// </summary>
    void SetAttribute(XmlNode OBJNode, string Attribute, int Value)
    {
        XmlElement dataAttribute = xmlFile.CreateElement(Attribute);
        dataAttribute.InnerText = Value.ToString();
        OBJNode.AppendChild(dataAttribute);
    }

    void SetAttribute(XmlNode OBJNode, string Attribute, float Value)
    {
        XmlElement dataAttribute = xmlFile.CreateElement(Attribute);
        dataAttribute.InnerText = Value.ToString(CultureInfo.InvariantCulture);
        OBJNode.AppendChild(dataAttribute);
    }

    void SetAttribute(XmlNode OBJNode, string Attribute, string Value)
    {
        XmlElement dataAttribute = xmlFile.CreateElement(Attribute);
        dataAttribute.InnerText = Value;
        OBJNode.AppendChild(dataAttribute);
    }
}
