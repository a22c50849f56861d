/*
 * Game event type that adds nothing to EventX but its constructor.
 */
using foundation;

namespace Assets.Scripts.Game.LongHuDou.UI.ShowCard
{
    public class ShowCardEvent:EventX
    {

        public ShowCardEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles) { }
    }
}
