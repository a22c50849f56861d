/*
 * Defines the event-type names used by the DDZ game and an event class that carries one of them
 * with an optional payload. Each constant's value is the same text as its name, so senders and
 * listeners match on identical strings.
 */
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.DDZ.Event
{
    public class DDZEvent : EventX
    {
        public const string RefreshRoomData = "RefreshRoomData";
        public const string RefreshPlayerGold = "RefreshPlayerGold";
        public const string RefreshDDZResult = "RefreshDDZResult";
        public const string RefreshPlayer = "RefreshPlayer";
        public const string PlayerInformation = "PlayerInformation";
        public const string RefreshHairCard = "RefreshHairCard";
        public const string RefreshNmJiabei = "RefreshNmJiabei";
        public const string Refreshjiaofen = "Refreshjiaofen";
        public const string RefreshJiabei = "RefreshJiabei";
        public const string RefreshLiuju = "RefreshLiuju";
        public const string PlayerGetIn = "PlayerGetIn";
        public const string PlayerGetOut = "PlayerGetOut";
        public const string IdentityChange = "IdentityChange";
        public const string LandlordPlayCard = "LandlordPlayCard";

        /// <summary>
        /// With data defaulting to null and bubbles to false, an event can be raised from a type
        /// name alone; all three values go straight to EventX.
        /// </summary>
        public DDZEvent(string type, object data = null, bool bubbles = false)
            : base(type, data, bubbles)
        {
        }
    }
}
