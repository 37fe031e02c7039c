/// <summary>
/// Six values, in the same order as MongchiAnimState; None is the default.
/// </summary>
public enum TachiAnimState { None, Wiat, Right, Left, Up, Down }
