/// <summary>
/// Two values; the zero default is One.
/// </summary>
public enum WayVecter { One, Two }
