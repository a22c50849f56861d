namespace Assets.Scripts.Game.TGPD.Mananger
{
    /// <summary>
    /// Candy type as the server sends it in PBFourInt.param2; the integer value also names the
    /// prefab Game/TGPD/Prefabs/Tg/&lt;n&gt; and the sprite TGImage/&lt;n&gt;. Ordinary candies (1 to 4
    /// on the debug board) have no member; the special candies follow them. Clearing a TGTS_4
    /// opens the free rounds.
    /// </summary>
    public enum TGTypeEnum
    {
        TGTS_1 = 5,
        TGTS_2 = 6,
        TGTS_3 = 7,
        TGTS_4 = 8
    }

    /// <summary>
    /// Sounds played through TGAudioMananger.TgAudio.
    /// </summary>
    public enum TgAudioEnum
    {
        Bg,
        LvClear,
        Free,
        ClearJiaQian,
        Start,
        Win,
        LieBu
    }

    /// <summary>
    /// Neighbour direction of a candy on the board.
    /// </summary>
    public enum TgViewDirect
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// Level artwork numbers: TopLine is the first level (101); each further 15 steps add one,
    /// up to 104.
    /// </summary>
    public static class TgNumberType
    {
        public const int TopLine = 101;
    }
}
