/*
 * An event type whose two constants name the events the mail manager dispatches. The detail panel
 * subscribes to LingQuChengGong by the same literal string.
 */
namespace Assets.Scripts.Module.EldatoGongGao.Event
{
    using foundation;

    public class EldatoGongGaoEvent : EventX
    {
        public const string RefreshMail = "RefreshMail";
        public const string LingQuChengGong = "LingQuChengGong";

        public EldatoGongGaoEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
