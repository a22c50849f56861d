/*
 * Event type for the Luckdraw flow: each constant names an event that ZhuanPanMananger dispatches
 * when one of its requests completes, and the constructor forwards everything to EventX.
 */
using foundation;

namespace Assets.Scripts.Module.Share.Event
{
    public class ZhuanPanEvent : EventX
    {
        /// <summary>
        /// 抽到牌
        /// </summary>
        public const string ZhuanPanChouJiang = "ZhuanPanChouJiang";
        /// <summary>
        /// 刷新转盘牌
        /// </summary>
        public const string RefreshInit = "RefreshInit";
        /// <summary>
        /// 刷新次数
        /// </summary>
        public const string RefreshNumber = "RefreshNumber";
        /// <summary>
        /// 刷新获奖记录
        /// </summary>
        public const string RefreshWinning = "RefreshWinning";
        public ZhuanPanEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
