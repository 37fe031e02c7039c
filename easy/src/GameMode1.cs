/// <summary>
/// Three values; the zero default is MissionMode.
/// </summary>
public enum GameMode1 { MissionMode, PVCMode, BossMode }
