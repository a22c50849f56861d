/*
 * Event type for the record-detail view; ReplayEnd is dispatched when a replay runs past its last
 * packet.
 */
namespace Assets.Scripts.Module.ZhanJi.Event
{
    public class ZhanJiDetailEvent : foundation.EventX
    {
        public const string ReplayEnd = "ReplayEnd";
        public ZhanJiDetailEvent(string type, object data = null, bool bubbles = false): base(type, data, bubbles)
        {
        }
    }
}
