/*
 * Event type with three names the record managers dispatch: RefreshZhanJi when a summary page is
 * ready, RefreshZhanJiDetail when all detail rows have arrived, and RefreshRecordZhanJi carrying a
 * score reply.
 */
namespace Assets.Scripts.Module.ZhanJi.Event
{
    public class ZhanJiEvent : foundation.EventX
    {
        public const string RefreshZhanJi = "RefreshZhanJi";
        public const string RefreshZhanJiDetail = "RefreshZhanJiDetail";
        public const string RefreshRecordZhanJi = "RefreshRecordZhanJi";

        public ZhanJiEvent(string type, object data = null, bool bubbles = false): base(type, data, bubbles)
        {
        }
    }
}
