namespace Assets.Scripts.Module.EldatoHall
{
    /// <summary>
    /// Hall category, cast from the category gameId of get_game_list_big.
    /// LiveVideo (0) also stands for "no category remembered".
    /// </summary>
    public enum EHallSelectType
    {
        LiveVideo = 0,
        QiLanmelin = 5, //棋牌: the server's own games
    }
}
