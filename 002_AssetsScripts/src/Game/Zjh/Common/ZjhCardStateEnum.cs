namespace Assets.Scripts.Game.Zjh.Common
{
    /// <summary>
    /// Face of a card. kaiPai (turn over with animation) and dao (show at once) are the names the
    /// reveal uses for CloseToOpen and Open.
    /// </summary>
    public enum ZjhCardStateEnum
    {
        Open,
        Close,
        CloseToOpen,
        kaiPai = CloseToOpen,
        dao = Open,
    }
}
