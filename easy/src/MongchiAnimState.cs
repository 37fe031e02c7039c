/// <summary>
/// Six values, spelled as shown; None is the zero default.
/// </summary>
public enum MongchiAnimState { None, Wiat, Right, Left, Up, Down }
