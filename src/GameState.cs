/// <summary>
/// Match states: none, playing, paused and showing the result.
/// </summary>
public enum GameState
{
    None,
    Play,
    Pause,
    Result
}
