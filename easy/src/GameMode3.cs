/// <summary>
/// Seven values; None is zero, the default.
/// </summary>
public enum GameMode3 { None, GetScoreMode, AllTileFlipMode, FixTileFlipMode, AllOBJDeleteMode, FixOBJDeleteMode, GetItemMode }
