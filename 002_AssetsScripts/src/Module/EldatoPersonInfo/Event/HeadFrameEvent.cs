/*
 * Event type raised when an avatar or an avatar frame is selected; the two string constants are
 * the type names passed with an optional data payload to the base EventX constructor.
 */
using foundation;

namespace Assets.Scripts.Module.EldatoPersonInfo.Event
{
    public class HeadFrameEvent:EventX
    {
        /// <summary>
        /// 头像选择
        /// </summary>
        public const string HeadSelect = "HeadSelect";

        /// <summary>
        /// 头像框选择
        /// </summary>
        public const string FrameSelect = "FreamSelect";

        public HeadFrameEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
