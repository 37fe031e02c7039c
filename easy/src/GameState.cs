/// <summary>
/// Six values; None is the zero default, followed by Ready.
/// </summary>
public enum GameState { None, Ready, GamePlaying, GamePause, GameResult, ItemInvoke }
