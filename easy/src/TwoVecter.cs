/// <summary>
/// Nine values; None is the zero default.
/// </summary>
public enum TwoVecter { None, RightRot, LeftRot, UpDown, LeftRight, UpLeft, UpRight, DownLeft, DownRight }
