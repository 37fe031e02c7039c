/// <summary>
/// Two values, in the opposite order to ActiveType; Off is the default.
/// </summary>
public enum ItemState { Off, On }
