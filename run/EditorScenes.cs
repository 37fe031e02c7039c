// The host's part: the level editors' scenes, a grid of "Maping" cells under an IMGUI window.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The sprites the stage and ladder files name, by the families SpriteArr sorts them into.</summary>
    static SpriteArr Sprites(GameObject on)
    {
        var sa = Add<SpriteArr>(on);
        sa.Tile_Normal = Named("Tile_Normal_0", "Tile_Normal_1", "Tile_Normal_E0", "Tile_Normal_E1", "Tile_Normal_Boss");
        sa.Tile_Special = Named("Tile_Special_MovingWalk", "Tile_Special_Teleport", "Tile_Special_Broken", "Tile_Special_Slow",
            "Tile_Special_Triple", "Tile_Special_Ground", "Tile_Special_Item");
        sa.Land_Natural1 = Named("Land_Natural1_0", "Land_Natural1_Tree", "Land_Natural1_Tree_A1");
        sa.Land_Natural2 = Named();
        sa.Land_NonNatural1 = Named("Land_NonNatural1_House");
        sa.Land_NonNatural2 = Named();
        sa.Land_Fence_Px1 = Named("Land_Fence_Px1");
        sa.Land_Fence_Px2 = Named();
        sa.Land_Fence_Px3 = Named();
        sa.Trap_Damage = Named("Trap_Damage_Cannon", "Trap_Damage_Thorn", "Trap_Damage_Flame");
        sa.Trap_Disturb = Named("Trap_Disturb_Hide");
        sa.Enony_Normal = Named();
        sa.Enony_Boss = Named();
        sa.Player = Named();
        return sa;
    }

    static Sprite[] Named(params string[] names)
    {
        var sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = new Sprite { name = names[i] };
        return sprites;
    }

    /// <summary>The editor's grid: a cell a board position, each blank until a file fills it.</summary>
    static void Grid(int columns, int rows)
    {
        var tc = Make<TileController>("TileController");
        tc.tiles = new TileController.dTileClass[columns];
        for (int i = 0; i < columns; i++) tc.tiles[i] = new TileController.dTileClass { tile = new GameObject[rows] };
        Sprite blank = Named("Land_Natural1_0")[0];
        for (int x = -columns / 2; x <= columns / 2; x++)
            for (int z = -rows / 2; z <= rows / 2; z++)
            {
                var cell = Obj("Maping_" + x + "_" + z);
                cell.tag = "Maping";
                cell.transform.position = new Vector3(x, 0, z);
                Add<SpriteRenderer>(cell).sprite = blank;
                Add<MapSetting>(cell);
            }
    }

    /// <summary>The stage editor: MapingSet's window, MapingReSet to read a file back, and the controllers they read.</summary>
    static void StageEditor()
    {
        Grid(13, 13);
        var gc = Make<GameController>("GameController");
        gc.FixTile = new GameObject[0];
        var player = Make<PlayerController>("5_Player");
        player.StartPoint = new GameObject[0];
        var item = Make<Item>("ItemController");
        item.BuffItems = item.DeBuffItems = new GameObject[0];

        var set = Make<MapingSet>("MapingSet");
        Sprite[] normal = Sprites(set.gameObject).Tile_Normal;
        set.StartTileSprite1 = normal[0];
        set.StartTileSprite2 = normal[1];
        set.EndTileSprite1 = normal[2];
        set.EndTileSprite2 = normal[3];
        set.BossTileSprite = normal[4];
        set.LoadGame = Obj("LoadGame", null, false);
        Add<MapingReSet>(set.LoadGame).MPS = set;
        Sprites(set.LoadGame);
        Prefabs(Add<PrefabArr>(set.LoadGame), Enemy<Pooling>("Pooling"));
    }

    /// <summary>The ladder editor: LadderMapSave's window and LadderMapReset on the ladder's 9 x 21 grid.</summary>
    static void LadderEditor()
    {
        Grid(9, 21);
        var save = Make<LadderMapSave>("LadderMapSave");
        Sprite[] normal = Sprites(save.gameObject).Tile_Normal;
        save.StartTileSprite1 = normal[0];
        save.StartTileSprite2 = normal[1];
        save.EndTileSprite1 = normal[2];
        save.EndTileSprite2 = normal[3];
        save.LoadGame = Obj("LoadGame", null, false);
        Add<LadderMapReset>(save.LoadGame);
        Sprites(save.LoadGame);
    }
}
