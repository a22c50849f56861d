/*
 * Event type for the ranking module; PaihangbangManager dispatches RefreshList once the rank data
 * has loaded.
 */
using foundation;

namespace Assets.Scripts.Module.Paihangbang.Event
{
    public class PaihangbangEvent : EventX
    {
        public const string RefreshList = "RefreshList";

        public PaihangbangEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
