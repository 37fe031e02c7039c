/// <summary>
/// Six values; None is the zero default.
/// </summary>
public enum PoolingState { None, Choice, GoMove, Moving, Change, BackMove }
