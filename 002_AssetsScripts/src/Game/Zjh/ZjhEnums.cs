namespace Assets.Scripts.Game.Zjh
{
    /// <summary>
    /// A seat's action. 1-7 are the operation keys sent with 351 and read back from the server;
    /// TaoTai (eliminated by a compare) is set only by the client.
    /// </summary>
    public enum HeadState
    {
        Null = 0,
        QiPai = 1,
        KanPai = 2,
        BiPai = 3,
        QuanYa = 4,
        GenZu = 5,
        JiaZu = 6,
        GenDaoDi = 7,
        TaoTai = 8,
    }

    /// <summary>
    /// Action buttons. The raise buttons are cast from the server's raise amount, so DzN is
    /// N * 1000. FallowChips shows the follow-to-end button and DaoDi its cancel button.
    /// </summary>
    public enum SelectState
    {
        QiPai = 1,
        KanPai = 2,
        BiPai = 3,
        QuanYa = 4,
        GenZhu = 5,
        CanelGenZu = 6,
        GenDaoDi = 7,
        FallowChips = GenDaoDi,
        DaoDi = CanelGenZu,
        Dz1 = 1000,
        Dz2 = 2000,
        Dz5 = 5000,
        Dz10 = 10000,
        Dz20 = 20000,
        Dz50 = 50000,
        Dz100 = 100000,
        Dz200 = 200000,
    }

    /// <summary>
    /// Chip denominations; the value is the amount in thousandths.
    /// </summary>
    public enum MoneyTppe
    {
        Money = 0,
        Money1 = 1000,
        Money2 = 2000,
        Money5 = 5000,
        Money10 = 10000,
        Money20 = 20000,
        Money50 = 50000,
        Money100 = 100000,
        Money200 = 200000,
    }

    /// <summary>
    /// The server's desk state. 0 is none of them: a reset desk shows no banner.
    /// </summary>
    public enum DeskState
    {
        WaitReady = 1,
        Timer = 2,
        SendCard = 3,
        Gaming = 4,
        Ending = 5,
    }

    /// <summary>
    /// ZjhTxPanel modes. Win and LoseGame are the end-of-hand names for the win and lose
    /// animations.
    /// </summary>
    public enum TxEnum
    {
        LoseTimer,
        WinTimer,
        Timer,
        LeaveTime,
        Win = WinTimer,
        LoseGame = LoseTimer,
    }

    public enum ZjhBgStateEnum
    {
        Close,
        WaitNext,
        WaitOther,
    }

    /// <summary>
    /// ZjhMoneyPanel's event names (ToString is the name GameLogicMananger dispatches).
    /// </summary>
    public enum EventEnum
    {
        SetMoneyOutPos,
        SetClearAllMoney,
        SetZjhHeadState,
        SetBiPaiState,
    }
}
