using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// Event name constants for the two-player tile game; listeners match by these exact strings.
    /// </summary>
    public class ERMJEvent
    {
        /// <summary>
        /// 出牌
        /// </summary>
        public const string UpCard = "UpCard";

        /// <summary>
        /// 桌子上出的牌 - 可和
        /// </summary>
        public const string OutCard_Mine = "OutCard_Mine";

        /// <summary>
        /// 桌子上出的牌 - 可其他操作
        /// </summary>
        public const string OperateCard_Mine = "OperateCard_Mine";

        /// <summary>
        /// 别人出的牌 - 可和
        /// </summary>
        public const string OutCard_Other = "OutCard_Other";

        /// <summary>
        /// 别人出的牌 - 可其他操作
        /// </summary>
        public const string OperateCard_Other = "OperateCard_Other";
    }
}
