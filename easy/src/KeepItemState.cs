/// <summary>
/// Two values; the zero default is Banana.
/// </summary>
public enum KeepItemState { Banana, Hold }
