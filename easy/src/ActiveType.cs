/// <summary>
/// Two values, On and Off; On is zero, the default.
/// </summary>
public enum ActiveType { On, Off }
