/// <summary>
/// Six values, spelled as shown; NONE is the zero default.
/// </summary>
public enum LadderTileType { NONE, LEFT, RIGTH, DOWN, EMPTY, ARRIVAL }
