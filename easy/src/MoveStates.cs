/// <summary>
/// Five values; NONE is zero, then UP, DOWN, LEFT, RIGHT.
/// </summary>
public enum MoveStates { NONE, UP, DOWN, LEFT, RIGHT }
