/*
 * Event type for the BaoXianXiang module; RefreshData is the event name its manager dispatches
 * when its state changes.
 */
using foundation;

namespace Assets.Scripts.Module.BaoXianXiang.Event
{
    public class BaoXianXiangEvent : EventX
    {
        //刷新数据
        public const string RefreshData = "RefreshData";

        public BaoXianXiangEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
            
        }
      
    }
}
