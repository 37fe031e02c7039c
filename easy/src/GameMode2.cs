/// <summary>
/// Three values; the zero default is LimitTimeMode.
/// </summary>
public enum GameMode2 { LimitTimeMode, PoolingRegen, GetScoreMode }
