namespace Assets.Scripts.Game.TGPD.View
{
    /// <summary>
    /// 设置彩金池上的彩池
    /// </summary>
    public class TgSetLanmelinFu
    {

        public float Value;///< 值

        /// <summary>
        /// Whether the change is animated.
        /// </summary>
        public bool Anim;///< 是否动画
    }
}
