/// <summary>
/// Three values; the zero default is Landmark.
/// </summary>
public enum MapType { Landmark, Tile, Trap }
