/*
 * Declares the event type raised by the gift-exchange module, with string keys for refreshing the
 * gift list and the share button; the constructor only forwards to EventX.
 */
using foundation;

namespace Assets.Scripts.Module.GoodManners.Event
{
    public class GoodMannersEvent : EventX
    {
        /// <summary>
        /// 刷新礼品
        /// </summary>
        public const string RefreshGoodManners = "RefreshGoodManners";

        /// <summary>
        /// 刷新分享按钮
        /// </summary>
        public const string RefreshShareBtn = "RefreshShareBtn";

        public GoodMannersEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }

}
