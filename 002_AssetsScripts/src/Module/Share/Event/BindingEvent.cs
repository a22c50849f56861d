/*
 * Event type for binding messages; the constructor hands type, data and bubbles straight to
 * EventX.
 */
using foundation;

namespace Assets.Scripts.Module.Share.Event
{
    /// <summary>
    /// 绑定Event
    /// </summary>
    public class BindingEvent : EventX
    {
        /// <summary>
        /// 绑定刷新
        /// </summary>
        public const string BindingRefresh = "BindingRefresh";

        public BindingEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
