/*
 * Event type for hall notice updates; its two string constants name the refresh events, and the
 * constructor passes through to EventX.
 */
using foundation;

namespace Assets.Scripts.Module.Hall.Event
{
    public class HallNoticeEvent : EventX
    {
        public const string RefreshNotice = "RefreshNotice";
        
        public const string RefreshNoticeCount = "RefreshNoticeCount";
        
        
        public HallNoticeEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
