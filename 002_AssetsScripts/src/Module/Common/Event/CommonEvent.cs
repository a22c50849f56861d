/*
 * Event type shared across modules; each constant is an event name whose value equals its
 * identifier, covering refreshes of money, the piggy bank, the avatar, LiQuan, real-name data and
 * draw results.
 */
using foundation;

namespace Assets.Scripts.Module.Common.Event
{
    public class CommonEvent : EventX
    {
        //金额
        public const string RefreshMoney = "RefreshMoney";

        //存钱罐
        public const string RefreshMasonry = "RefreshMasonry";

        //头像
        public const string RefreshHead = "RefreshHead";

        public const string RefreshLiQuan = "RefreshLiQuan";

        //刷新实名信息
        public const string RefreshSmrz = "RefreshSmrz";

        // 刷新开奖数据
        public const string RefreshOpen = "RefreshOpen";

        public CommonEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
            
        }
    }
}
