/// <summary>
/// Two values, in the same order as TachiState; Forward is the default.
/// </summary>
public enum TurtleState { Forward, Reverse }
