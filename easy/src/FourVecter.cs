/// <summary>
/// Four values, Right, Left, UP, Down; Right is the zero default.
/// </summary>
public enum FourVecter { Right, Left, UP, Down }
