namespace Assets.Scripts.Game.BlackJack
{
    /// <summary>
    /// 界面类型，作为 AddStaticPanel 的 index 传入（Normal 即 0 号静态界面）
    /// </summary>
    public class UIType
    {
        public const int Normal = 0;
    }

    /// <summary>
    /// 界面遮挡，作为 AddStaticPanel 的 depth 传入（None 即默认层级）
    /// </summary>
    public class UICollider
    {
        public const int None = 0;
    }
}
