namespace Assets.Scripts.Manager.Audio
{
    /// <summary>
    /// 音乐类别; AudioManager.GetAudilClip maps each one to a clip path.
    /// </summary>
    public enum AudioEnum
    {
        LoginBgm,
        Bgm,
        FishGameBgm1,
        FishGameBgm2,
        FishGameBgm3,
        FishGameBgm4,
        CSDBGM,
        CSDFreeGameBgm,
        Click,
        LHDBG,
        MPQZGameBgm,
        SendCard,
        DDZBG,
        ZjhBg,
        PDKBG,
        ERMJ,
        QHB,
        DZPK,
        TGPDBG,
        TGPDBG_FREEE,
        BlackJack
    }
}
