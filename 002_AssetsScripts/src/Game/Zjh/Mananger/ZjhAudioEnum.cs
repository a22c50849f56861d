/*
 * The values count from 0 in declaration order, so JiaZhu is 0 and ShanSuo is 10.
 */
namespace Assets.Scripts.Game.Zjh.Mananger
{
    /// <summary>
    /// Sounds played by ZjhAudioMananger.ZjhAudio.
    /// </summary>
    public enum ZjhAudioEnum
    {
        JiaZhu,
        BiPai,
        Boom,
        FaPai,
        GenZhu,
        JinBiFly,
        KanPai,
        QiPai,
        QuanYa,
        ShuLe,
        ShanSuo,
    }
}
