/*
 * Event for the dragon-tiger history that passes its type, optional payload and bubbling flag
 * straight to EventX; LHDHistroyInfo names the order history event.
 */
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using foundation;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;



namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    public class LHDHistroyEvent : EventX
    {
        //订单历史记录
        public const string LHDHistroyInfo = "LHDHistroyInfo";

        public LHDHistroyEvent(string type, object data = null, bool bubbles = false): base(type, data, bubbles)
        {

        }

    }
}
