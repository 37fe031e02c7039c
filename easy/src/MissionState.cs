/// <summary>
/// Three values; ReSetMission matches Day or Week, and None is the default.
/// </summary>
public enum MissionState { None, Day, Week }
