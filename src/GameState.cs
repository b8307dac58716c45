/// <summary>
/// Flight phases: before launch, from the countdown on, and after the flight has ended.
/// </summary>
public enum GameState { PreLaunch, Launch, GameOver }
