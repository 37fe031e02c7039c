// The host's part: scenes 3_LoadGame and 4_Tutorial, built as their scene files would hold them:
// the 13x13 board, the player, the controllers and the prefabs that LoadGame spawns.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Layer 5 splits the two cameras: the main camera draws every layer but this one, and the UI
    /// camera draws only this one; the stick's parts are placed on it.
    /// </summary>
    const int UILayer = 5;

    /// <summary>
    /// Fill only sets fields that are still empty. So anything set before a Fill call, such as the
    /// score labels under the boss popup, stays where it was put. A project-script field resolves
    /// only to an instance registered earlier, which is why gc and ui are filled again at the end.
    /// </summary>
    static void Game()
    {
        var (lb, ui) = Popups();
        // The four AnimSprite objects that Popups created under PopUpOnOff move into the clear
        // popup, keeping their local transforms.
        foreach (var s in ui.AnimSprite) s.transform.SetParent(ui.ClearPopup.transform, false);
        lb.MyScoreLB = Label("MyScoreLB", ui.BossPopup.transform);
        lb.AdversaryScoreLB = Label("AdversaryScoreLB", ui.BossPopup.transform);
        Fill(lb);
        lb.ButtonCountLB.name = "ButtonCountLB";
        Make<TJDisplayAd>("TJDisplayAd");
        Make<LandAnimController>("LandAnimController");

        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 20, 0);
        // 1 << 5 is 32, so this mask is every bit except 32, and the UI camera below uses exactly
        // 32.
        cam.cullingMask = ~(1 << UILayer);
        var uiCam = Make<Camera>("UI Camera");
        uiCam.cullingMask = 1 << UILayer;

        // The board: tiles at (i-6, 0, j-6) under Map, which turns with the map-rotation item.
        var map = Obj("Map");
        // The 13x13 tiles are indexed [i][j] and placed at x = i-6, z = j-6. Tile_0_0 sits at
        // (-6,0,-6), Tile_12_12 at (6,0,6), and Tile_6_6 at the Map's origin.
        var tc = Make<TileController>("TileController");
        tc.tiles = new TileController.dTileClass[13];
        for (int i = 0; i < 13; i++)
        {
            tc.tiles[i] = new TileController.dTileClass { tile = new GameObject[13] };
            for (int j = 0; j < 13; j++) tc.tiles[i].tile[j] = Tile("Tile_" + i + "_" + j, map.transform, new Vector3(i - 6, 0, j - 6));
        }
        // Size 4 gives TREffect and MWRotEffect four new children each, named TREffect_0 to
        // TREffect_3 and so on.
        Fill(tc, null, ("TREffect", 4), ("MWRotEffect", 4));

        var gc = Make<GameController>("GameController");
        gc.CAMERA = cam;
        gc.Map = map;
        // The same Pooling prefab is also slot 2 of PrefabArr.Enony_Normal (see Prefabs).
        gc.PoolingPrefab = Enemy<Pooling>("Pooling");
        // Size 0 leaves FixTile as an empty array. Fill creates GameObject fields inactive, so
        // ClockUI must be switched on afterwards.
        Fill(gc, null, ("FixTile", 0), ("ReJenIcon", 3), ("CashItemSlot", 3), ("GGUEffect", 4));
        gc.ClockUI.SetActive(true);
        gc.ReadyText.name = "ReadyText";

        // The player, "5_Player" as the teleport tiles expect; it walks in world space, off the map,
        // towards the tiles' world positions.
        var player = Make<PlayerController>("5_Player");
        player.tag = "Player";
        // The trigger box is 0.5 wide and deep and 1 high.
        Add<Rigidbody>(player.gameObject);
        player.PlayerBC = Add<BoxCollider>(player.gameObject);
        player.PlayerBC.isTrigger = true;
        player.PlayerBC.size = new Vector3(0.5f, 1f, 0.5f);
        player.CI = Add<GameCharacter>(player.gameObject);
        player.PlayerChild = Make<tk2dSprite>("PlayerChild", player.transform);
        player.TileAnim = Add<tk2dSpriteAnimator>(player.PlayerChild.gameObject);
        // Size 0 makes StartPoint an empty array rather than one placeholder.
        Fill(player, null, ("ItemEffect", 6), ("StartPoint", 0));

        // The stick, its bars on the UI layer that the UI camera draws.
        var stick = Make<Dir4JoyStick>("Dir4JoyStick");
        // Each name must be a public GameObject field of Dir4JoyStick, because GetField looks it
        // up by name. An 'R' prefix puts the part at x=3 and an 'L' prefix at x=-3. Backgrounds
        // get radius 1 and bars get 0.3.
        foreach (string n in new[] { "RJSBG", "RJSBar", "LJSBG", "LJSBar" })
        {
            var part = Obj(n, stick.transform);
            part.layer = UILayer;
            part.transform.position = new Vector3(n[0] == 'R' ? 3 : -3, -2, 0);
            Add<SphereCollider>(part).radius = n.EndsWith("BG") ? 1f : 0.3f;
            typeof(Dir4JoyStick).GetField(n).SetValue(stick, part);
        }
        // This runs after the loop, so the four stick parts are already set and Fill leaves them
        // alone.
        Fill(stick);
        player.TJ = stick;

        var button = Make<Button>("Button");
        Add<BoxCollider>(button.gameObject);
        Fill(button);

        var bl = Make<BuffList>("BuffList");
        Fill(bl, null, ("BuffListArr", 6));
        // Each of the six BuffListArr widgets gets its right anchor offset set to 100.
        foreach (var s in bl.BuffListArr) s.rightAnchor.absolute = 100;
        gc.BL = bl;

        // The items: pickups that Item spawns, and the cash items of "3_ItemController".
        var item = Make<Item>("ItemController");
        Add<UIPlayTween>(item.gameObject);
        item.Map = map;
        item.UITextureSprite = Make<UISprite>("ItemBanner", item.transform).gameObject;
        item.TJ = stick;
        item.KeepItem = new[] { Keep("Banana"), Keep("Hold") };
        item.SpeedUP = 2f;
        item.SpeedDown = 2f;
        item.SlowTime = 5f;
        item.HideTime = 5f;
        item.DpadTime = 5f;
        item.HoldTime = 3f;
        item.KeepTime = 3f; // the stage file's values replace these four when its items are on
        item.InItemTime = 3f;
        item.OutItemTime = 10f;
        item.Buffprobable = 70f;
        // The four sizes make one get-effect, one knockback effect and two empty item arrays.
        Fill(item, null, ("ItemGetEffect", 1), ("ItemKBEffect", 1), ("BuffItems", 0), ("DeBuffItems", 0));
        var cash = Make<CashItem>("3_ItemController");
        Fill(cash);
        // This needs gc's three CashItemSlot entries from the Fill at the top. Each slot gets a
        // GetCashItem whose My points back at that slot.
        for (int i = 0; i < 3; i++)
        {
            var slot = Add<GetCashItem>(gc.CashItemSlot[i].gameObject);
            slot.My = gc.CashItemSlot[i];
        }

        var loader = Make<LoadGame>("LoadGame");
        loader.Map = map;
        loader.Player = player.gameObject;
        loader.PFA = Prefabs(Make<PrefabArr>("PrefabArr"), gc.PoolingPrefab);
        // Filling last lets project-script fields pick up the instances built above, such as Item
        // and LoadGame. Fill returns null for a script that is not yet registered.
        Fill(gc);
        Fill(ui);
    }

    /// <summary>The tutorial stage: the game scene with InTutorial's tips over it.</summary>
    static void Tutorial()
    {
        Game();
        var tutorial = Make<InTutorial>("InTutorial");
        // Uses the static UI reference if set, otherwise whichever PopUpOnOff the scene holds.
        tutorial.UI = StaticUIInfor.UI ?? Object.FindObjectOfType<PopUpOnOff>();
        tutorial.TJ = Object.FindObjectOfType<Dir4JoyStick>();
        tutorial.joystickCol = tutorial.TJ.RJSBG.GetComponent<SphereCollider>();
        tutorial.Player = GameObject.Find("5_Player");
        // mpatile is first made empty here, then replaced below with all 169 tiles in row order.
        // Tile i,j lands at index i*13+j, so Tile_1_0 is at 13.
        Fill(tutorial, null, ("mpatile", 0));
        tutorial.TipLabel.transform.SetParent(tutorial.tip.transform, false);
        tutorial.tipRLabel.transform.SetParent(tutorial.tipR.transform, false);
        tutorial.TipLabel5.transform.SetParent(tutorial.Tip5Obj.transform, false);
        var tc = Object.FindObjectOfType<TileController>();
        tutorial.mpatile = tc.tiles.SelectMany(t => t.tile).ToArray();
    }

    /// <summary>The enemy and pickup prefabs, in the order the loaders index them.</summary>
    static PrefabArr Prefabs(PrefabArr pfa, GameObject pooling)
    {
        // The loaders index these arrays by position: Tachi 0, Mongchi 1, Pooling 2, Turtle 3,
        // Mole 4.
        pfa.Enony_Normal = new[] { Enemy<Tachi>("Tachi"), Enemy<Mongchi>("Mongchi"), pooling, Enemy<Turtle>("Turtle"), Enemy<Mole>("Mole") };
        pfa.Enony_Boss = new[] { Enemy<CooCoo>("CooCoo") };
        pfa.BuffKind = new[] { Pickup("SpeedUPItem"), Pickup("SlowItem"), Pickup("HideItem"), Pickup("BananaItem") };
        pfa.DeBuffKind = new[] { Pickup("DpadReversalItem"), Pickup("TileMixItem"), Pickup("MapRotationItem"), Pickup("HoldItem"), Pickup("SpeedDownItem"), Pickup("TileReversal") };
        pfa.Trap = new GameObject[0];
        pfa.Player = new GameObject[0];
        return pfa;
    }

    // ---- the board's pieces ----

    static GameObject Tile(string name, Transform map, Vector3 local)
    {
        var go = Obj(name, map);
        go.transform.localPosition = local;
        var box = Add<BoxCollider>(go);
        box.isTrigger = true;
        // Every tile shares the same two shot prefabs, which are created once on first use.
        TileParts(go).Prefab = new[] { Bullet, Fire };
        return go;
    }

    /// <summary>What every tile script reads: the sprite child, its animator and a theme's atlas and clips.</summary>
    static TileParent TileParts(GameObject go)
    {
        var tp = Add<TileParent>(go);
        tp.Child = Obj("Child", go.transform);
        tp.ChildSprite = Add<tk2dSprite>(tp.Child);
        tp.AC = Add<AniMatorController>(tp.Child);
        tp.AC.parent = go;
        // Three animation slots on the controller, matching the three atlas slots below.
        tp.AC.AnimArr = new tk2dSpriteAnimation[3];
        tp.Atlas = new tk2dSpriteCollectionData[3];
        return tp;
    }

    static GameObject bullet, fire;
    /// <summary>
    /// The UnityEngine.Object truth test is false for null and for destroyed objects, so a
    /// destroyed prefab is rebuilt on the next read.
    /// </summary>
    static GameObject Bullet { get { return bullet ? bullet : bullet = Shot<Bullet>("Bullet", 0.3f); } }
    static GameObject Fire { get { return fire ? fire : fire = Shot<FireTrap>("Fire", 0.8f); } }

    /// <summary>A trap's shot prefab (the cannon's bullet, the flamethrower's fire): it hurts as a "Trap".</summary>
    static GameObject Shot<T>(string name, float size) where T : MonoBehaviour
    {
        using (Engine.PrefabScope())
        {
            var go = Obj(name);
            go.tag = "Trap";
            Fill(Add<T>(go));
            Add<Rigidbody>(go);
            Trigger(go, size);
            return go;
        }
    }

    static void Trigger(GameObject go, float size)
    {
        var box = Add<BoxCollider>(go);
        box.isTrigger = true;
        // The box is square across x and z with height 1. Size 0.3 gives 0.3x1x0.3.
        box.size = new Vector3(size, 1, size);
    }

    /// <summary>An enemy prefab: its script, tag, trigger collider, rigidbody and the effects it shows.</summary>
    static GameObject Enemy<T>(string tag) where T : MonoBehaviour
    {
        using (Engine.PrefabScope())
        {
            var go = Obj(tag);
            go.tag = tag;
            var c = Add<T>(go);
            Add<Rigidbody>(go);
            Trigger(go, 0.5f);
            var child = Obj("Child", go.transform);
            var sprite = Add<tk2dSprite>(child);
            var anim = Add<tk2dSpriteAnimator>(child);
            // Every public field typed as tk2dSpriteAnimator or tk2dSprite receives the one
            // child's components. The Fill that follows skips these fields because they are now
            // set.
            foreach (var f in typeof(T).GetFields())
            {
                if (f.FieldType == typeof(tk2dSpriteAnimator)) f.SetValue(c, anim);
                else if (f.FieldType == typeof(tk2dSprite)) f.SetValue(c, sprite);
            }
            Fill(c);
            return go;
        }
    }

    /// <summary>A pickup prefab: its tag, trigger collider and timed removal.</summary>
    static GameObject Pickup(string tag)
    {
        using (Engine.PrefabScope())
        {
            var go = Obj(tag);
            go.tag = tag;
            Trigger(go, 0.5f);
            // The pickup's removal plays the "DeleteItem" clip through the controller on its
            // sprite child.
            var d = Add<DeleteItem>(go);
            d.ClipName = "DeleteItem";
            d.AC = Animated(go);
            return go;
        }
    }

    /// <summary>
    /// Built like a pickup but untagged, with a KeepItem that plays "KeepItem".
    /// </summary>
    static GameObject Keep(string name)
    {
        using (Engine.PrefabScope())
        {
            var go = Obj(name);
            Trigger(go, 0.5f);
            var k = Add<KeepItem>(go);
            k.ClipName = "KeepItem";
            k.AC = Animated(go);
            return go;
        }
    }

    /// <summary>
    /// This gives a prefab a "Child" carrying a sprite, an animator and a controller with three
    /// animation slots. The controller's parent is the prefab, not the child.
    /// </summary>
    static AniMatorController Animated(GameObject go)
    {
        var child = Obj("Child", go.transform);
        Add<tk2dSprite>(child);
        Add<tk2dSpriteAnimator>(child);
        var ac = Add<AniMatorController>(child);
        ac.parent = go;
        ac.AnimArr = new tk2dSpriteAnimation[3];
        return ac;
    }
}
