namespace Assets.Scripts.Game.Common
{
    /// <summary>
    /// Round state of the hundred-player tables (LHD/HH, BRNN).
    /// </summary>
    public enum GameState
    {
        None,
        Gamestart,
        WaitBet,
        GameConduct,
        GameSettlement,
    }
}
