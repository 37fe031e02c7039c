/// <summary>
/// Nine values; the zero default is NorTile.
/// </summary>
public enum TileType { NorTile, Teleport, MovingWalk, BrokenTile, SlowTile, TripleTile, Ground, CreateItemTile, LadderTile }
