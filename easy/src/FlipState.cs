/// <summary>
/// Seven values; the zero default is NorTile, not None.
/// </summary>
public enum FlipState { NorTile, None, EndTile, BossTile, TripleTile, ChoTile, StnTile }
