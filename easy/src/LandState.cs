/// <summary>
/// Four values; None is the zero default.
/// </summary>
public enum LandState { None, Single, Multi, Fence }
