namespace Assets.Scripts.Game.LongHuDou.Manger
{
    /// <summary>
    /// Bet area. The value is sent as the 401 key and indexes BetsRegion, so it matches the
    /// result codes: 1 dragon, 2 tie, 3 tiger.
    /// </summary>
    public enum ChipType
    {
        None = 0,
        Long = 1,
        He = 2,
        Hu = 3,
    }

    public enum LHDType
    {
        DefaultPanel,
        HistroyRecord,
        OnLine,
        Rules,
        Setting,
        ChongZhi,
    }

    /// <summary>
    /// Each name is a file name under LHDManger.AudioPath.
    /// </summary>
    public enum LHDAudioType
    {
        alert,
        bet,
        countdown,
        he,
        hu_win,
        long_win,
        start,
        stop,
        win_bet,
        win_game,
        lhb_p_1,
        lhb_p_2,
        lhb_p_3,
        lhb_p_4,
        lhb_p_5,
        lhb_p_6,
        lhb_p_7,
        lhb_p_8,
        lhb_p_9,
        lhb_p_10,
        lhb_p_11,
        lhb_p_12,
        lhb_p_13,
    }

    /// <summary>
    /// Red-black hand type, cast from the last digit of the card type (LHDManger.GetAudioType,
    /// 0 read as 6).
    /// </summary>
    public enum HHAudioType
    {
        single = 6,
    }
}
