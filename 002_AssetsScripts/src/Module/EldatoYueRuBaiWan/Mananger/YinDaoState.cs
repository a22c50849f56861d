namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger
{
    /// <summary>
    /// Steps of the new-player guide stored under MyYinDaoStateKey; YinDaoPanel, GameItem and
    /// RoomItem store 1, 2 and 3, and the guide calls the register step "单步5".
    /// </summary>
    public enum YinDaoState
    {
        Splite = 1,
        Zhuan = 2,
        Hong = 3,
        Zhuce = 5,
        GoReg = 6,
    }
}
