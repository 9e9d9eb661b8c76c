/// <summary>
/// 游戏状态与模式：当前状态、上一个状态、能否暂停
/// </summary>
public static class Master
{
    private static GameState gameState = GameState.None;
    public static GameState preGameState = GameState.None;
    public static GameMode gameMode = GameMode.None;
    public static bool canPause = true;

    /// <summary>
    /// Assigning through this property does not record the previous state; use SetState to keep
    /// preGameState.
    /// </summary>
    public static GameState GameState
    {
        get { return gameState; }
        set { gameState = value; }
    }

    public static bool IsGameRun
    {
        // Only Running counts, so Update methods that check this stop in every other state.
        get { return gameState == GameState.Running; }
    }

    public static void SetState(GameState state)
    {
        preGameState = gameState;
        gameState = state;
    }

    /// <summary>
    /// 记录暂停前的状态，恢复时回到它
    /// </summary>
    public static void SetPreState(GameState state)
    {
        // Overwrites the recorded previous state without changing the current one.
        preGameState = state;
    }

    public static void SetGameMode(GameMode mode)
    {
        gameMode = mode;
    }
}
