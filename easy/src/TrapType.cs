/// <summary>
/// Four values; the zero default is Cannon.
/// </summary>
public enum TrapType { Cannon, Thorn, Flame, Hide }
