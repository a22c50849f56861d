/*
 * Event type for recharge notifications; each constant is an event name, and the constructor
 * passes type, optional data and the bubbling flag straight to EventX.
 */
using foundation;

namespace Assets.Scripts.Module.Recharge.Event
{
    public class RechargeEvent : EventX
    {
        public const string RefreshPaymentMoneyList = "RefreshPaymentMoneyList";
        public const string RefreshPaymentMasryList = "RefreshPaymentMasryList";

        public const string RefreshRecord = "RefreshRecord";

        public const string NotRecord = "NotRecord";

        public const string NotBind = "NotBind";

        public RechargeEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
