/// <summary>
/// Seven values; None is the zero default.
/// </summary>
public enum MongchiState { None, LoadIndexSet, LoadIndexSetting, LoadSearch, Move, Moving, Delaying }
