using foundation;

namespace Assets.Scripts.Game.TGPD.Event
{
    /// <summary>
    /// Event names shared by the candy game; each constant's string equals its field name, so
    /// listeners can match either one.
    /// </summary>
    public class TGEvent:EventX
    {
        /// <summary>
        /// 返回开始的表现
        /// </summary>
        public const string BackStart = "BackStart";
        /// <summary>
        /// 要下个糖果编号 data为编号
        /// </summary>
        public const string SetNextTgNumber = "SetNextTgNumber";
        /// <summary>
        /// 要下个糖果编号 data为编号
        /// </summary>
        public const string SetNextTgNumberWall = "SetNextTgNumberWall";
        /// <summary>
        /// 结束一轮 
        /// 糖果重置
        /// </summary>
        public const string RestJieSuYiLun = "RestJieSuYiLun";
        /// <summary>
        /// 次数
        /// </summary>
        public const string SetZiDongHuiHeNumber = "SetZiDongHuiHeNumber";
        /// <summary>
        /// 糖果的积分上升
        /// </summary>
        public const string SetTgUpJiFen = "SetTgUpJiFen";
        /// <summary>
        /// 自动回合更新龙王财富
        /// </summary>
        public const string SetLanmelinFu = "SetLanmelinFu";

        /// <summary>
        /// 赢取的财富
        /// </summary>
        public const string SetYingQuLanmelinFu = "SetYingQuLanmelinFu";

        public const string SetLeftYingText = "SetLeftYingText";
        /// <summary>
        /// 免费
        /// </summary>
        public const string SetFreeGameNumber= "SetFreeGameNumber";
        /// <summary>
        /// Sits next to SetFreeGameNumber among the free-game events.
        /// </summary>
        public const string SetFreeGameLostNumber = "SetFreeGameLostNumber";
        /// <summary>
        /// 免费游戏开始或结束
        /// </summary>
        public const string SetFreeStartOrClose = "SetFreeStartOrClose";
        /// <summary>
        /// Data defaults to null, and events do not bubble unless asked.
        /// </summary>
        public TGEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
