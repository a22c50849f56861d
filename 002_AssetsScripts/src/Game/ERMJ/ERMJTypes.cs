/*
 * Each member name is also an asset name. ToString gives the prefab or audio file name under the
 * folder its summary names, so renaming a member breaks that lookup.
 */
namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// 操作动画，名字即预设名（Game/ERMJ/Prefab/Anim/名字）
    /// </summary>
    public enum OperateType
    {
        dice,
        ting,
        jiabei,
        draw,
        zimo,
        fangqiang,
        peng,
        chi,
        gang
    }

    /// <summary>
    /// 公共音效，名字即音频名（Game/ERMJ/Audio/sound/名字）
    /// </summary>
    public enum AudioCommon
    {
        bg,
        dice,
        countdown,
        send_tile,
        get_tile,
        ting_bg,
        doubles,
        draw,
        zimo,
        hu,
        fangqiang,
        win,
        lose
    }

    /// <summary>
    /// 自己的语音，名字即音频名（Game/ERMJ/Audio/me/名字），card后接牌值
    /// </summary>
    public enum AnudioMine
    {
        /// <summary>
        /// The digits after card are the tile value. Only 1-9, 31-34 and 41-43 have members.
        /// </summary>
        card1, card2, card3, card4, card5, card6, card7, card8, card9,
        card31, card32, card33, card34,
        card41, card42, card43,
        peng,
        chi,
        gang,
        ting
    }

    /// <summary>
    /// 对家的语音，名字即音频名（Game/ERMJ/Audio/player/名字），card后接牌值
    /// </summary>
    public enum AudioOther
    {
        /// <summary>
        /// The member list is the same as AnudioMine; only the audio folder differs.
        /// </summary>
        card1, card2, card3, card4, card5, card6, card7, card8, card9,
        card31, card32, card33, card34,
        card41, card42, card43,
        peng,
        chi,
        gang,
        ting
    }
}
