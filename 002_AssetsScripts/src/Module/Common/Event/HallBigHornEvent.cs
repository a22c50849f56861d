/*
 * Event names for the scrolling horn banner; HallBigHornManager dispatches the same strings as
 * literals when a message starts and when it ends.
 */
using foundation;

namespace Assets.Scripts.Module.Common.Event
{
    public class HallBigHornEvent : EventX
    {
        public const string HornStart = "HornStart";

        public const string HornEnding = "HornEnding";

        public HallBigHornEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
            
        }
    }

   
}
