/*
 * Event type for network state notifications, whose string constants serve as event type names.
 * The constructor only passes its type, data and bubbling flag through to EventX.
 */
using foundation;

namespace Assets.Scripts.Manager.NetWork.Event
{
    public class NetWorkEvent : EventX
    {
        /// <summary>
        /// NetWorkManager dispatches this with true after a Login, Lobby or Room connection
        /// succeeds. A Center connection dispatches ConcatenonSeverStait instead.
        /// </summary>
        public const string MSeverStait = "MSeverStait";
        public const string LoginGameSeverStait = "LoginGameSeverStait";
        public const string LoginHallSeverStait = "LoginHallSeverStait";
        public const string ConcatenonSeverStait = "ConcatenonSeverStait";
        public const string RoomDisConnected = "RoomDisConnected";
        public const string ReconnectionGame = "ReconnectionGame";

        public NetWorkEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
