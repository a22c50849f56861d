/*
 * Event type for game-level messages that passes its type, optional data and bubbling flag
 * straight to the EventX base.
 */
using foundation;

namespace Assets.Scripts.Game.Event
{
    public class GameEvent : EventX
    {
        /// <summary>
        /// 选择筹码
        /// </summary>
        public const string ChooseChip = "ChooseChip";

        public GameEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }
    }
}
