/*
 * Event type for the demo module that passes a type string, optional payload and bubble flag
 * straight to the EventX base.
 */
using foundation;

namespace Assets.Scripts.Module.Demo.Event
{
    public class DemoEvent : EventX
    {
        /// <summary>
        /// 刷新消息
        /// </summary>
        public const string Demo2RefreshText = "Demo2RefreshText";
        
        public DemoEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
