/// <summary>
/// Two values; the zero default is Forward.
/// </summary>
public enum TachiState { Forward, Reverse }
