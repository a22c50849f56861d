namespace Assets.Scripts.Game.Common.Card
{
    /// <summary>
    /// Each name is a file name: game effects (lose, win, s_*) under PokerAudioManager.AudioPath,
    /// voice lines (from _double on) under the male or female folder. Keep the spelling.
    /// </summary>
    public enum CardAudioType
    {
        lose,
        win,
        s_alert,
        s_countdown,
        s_playcard,
        s_selectcard,
        s_sendcard,
        s_spring,
        s_bg,
        s_bomb,
        s_rocket,
        s_plane,
        s_planewings,
        s_straight,
        s_doublestraight,
        _double,
        no_double,
        left1_1,
        left1_2,
        left2_1,
        left2_2,
        pass_0,
        pass_1,
        rate_0,
        rate_1,
        rate_2,
        rate_3,
        triple,
        bomb,
        _3and1,
        _3and2,
        _4and1,
        _4and2,
        straight,
        doubelstraight,
        plane,
        planewings,
        rocket,
    }
}
