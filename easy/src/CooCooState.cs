/// <summary>
/// Three values; None is zero, the default, then Choice and Moving.
/// </summary>
public enum CooCooState { None, Choice, Moving }
