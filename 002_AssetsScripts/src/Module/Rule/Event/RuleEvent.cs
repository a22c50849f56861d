/*
 * EventX subclass whose RefreshRule constant names the type string for rule-refresh events.
 */
namespace Assets.Scripts.Module.Rule.Event
{
    using foundation;
    using XLua;

    [LuaCallCSharp]
    public class RuleEvent : EventX
    {
        public const string RefreshRule = "RefreshRule";

        public RuleEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
