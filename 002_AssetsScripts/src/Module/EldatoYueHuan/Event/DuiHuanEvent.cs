/*
 * Defines an event type whose ChaXunBd name matches the event string YueHuanMananger dispatches
 * after bound accounts are queried or changed.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Tools;
using UnityEngine;
using foundation;

namespace Assets.Scripts.Module.EldatoYueHuan.Event
{
    public class DuiHuanEvent : EventX
    {
        public const string ChaXunBd = "ChaXunBd";

        public DuiHuanEvent(string type, object data = null, bool bubbles = false)
          : base(type, data, bubbles)
        {

        }
    }
}
