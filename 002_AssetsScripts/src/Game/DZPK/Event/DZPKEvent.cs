using Assets.Scripts.Core.foundation;
using foundation;
namespace Assets.Scripts.Game.DZPK.Event
{
    /// <summary>
    /// 德州扑克事件分发
    /// </summary>
    public class DZPKEvent : EventX
    {
        /// <summary>
        /// 德州扑克房间信息(开始游戏读取)
        /// </summary>
        public const string RoomInfo = "RoomInfo";
        /// <summary>
        /// 玩家当前操作
        /// </summary>
        public const string NowOperation = "NowOperation";
        /// <summary>
        /// 玩家操作回调
        /// </summary>
        public const string SynOperation = "SynOperation";
        /// <summary>
        /// 发牌
        /// </summary>
        public const string SyndealRoleCard = "SyndealRoleCard";
        /// <summary>
        /// 同步公共牌
        /// </summary>
        public const string SynPublicCard = "SynPublicCard";
        /// <summary>
        ///比牌结算 
        /// </summary>
        public const string SyncaclResult = "SyncaclResult";
        /// <summary>
        /// 用户进入
        /// </summary>
        public const string UserEnter = "UserEnter";
        /// <summary>
        /// 用户离开
        /// </summary>
        public const string UserLeft = "UserLeft";
        /// <summary>
        /// 定时退出
        /// </summary>
        public const string QuieGameByServer = "QuieGameByServer";
        /// <summary>
        /// 赢家数据分发
        /// </summary>
        public const string WinPlayersDatas = "WinPlayersDatas";

        /// <summary>
        /// 结束筹码飞向玩家
        /// </summary>
        public const string ChipToPlyaerEnd = "ChipToPlyaerEnd";
        /// <summary>
        /// 德州扑克消息分发器构造函数
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <param name="data">消息数据</param>
        /// <param name="bubbles">冒泡</param>
        public DZPKEvent(string type, object data = null, bool bubbles = false) 
            : base(type, data, bubbles)
        {
        }
    }
}
