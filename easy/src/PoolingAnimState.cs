/// <summary>
/// Five values, spelled as shown; None is the zero default.
/// </summary>
public enum PoolingAnimState { None, Wiat, UP, Down, Run }
