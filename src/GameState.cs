using BRIREVAN.Events;

/// <summary>
/// Application global states
/// </summary>
public enum GameState
{
    /// <summary>
    /// Lowercase members are used as they stand; renaming one changes every reference to it.
    /// </summary>
    gameMenu,
    gamePlay,
    gamePause,
    gameOver,
    gameAfterPlay
}
