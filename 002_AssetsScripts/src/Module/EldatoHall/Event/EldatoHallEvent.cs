/*
 * Event type for the hall module that carries a string type and optional data. It also holds the
 * string names that hall listeners and dispatchers match on.
 */
using foundation;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoHall.Event
{
    public class EldatoHallEvent:EventX
    {
        public EldatoHallEvent(string type, object data = null, bool bubbles = false): base(type, data, bubbles)
        {
            
        }

        /// <summary>
        /// Each constant's value equals its own name. Dispatchers and listeners must use the same
        /// string for an event to be delivered.
        /// </summary>
        public const string SetMoney = "SetMoney";
       public const string MoveTarget = "MoveTarget";
        public const string MoveTargetBack = "MoveTargetBack";
       public const string HeadAndFreamUpdata = "HeadAndFreamUpdata";
       public const string SetUserName = "SetUserName";
       public const string SetHallMoveLeft = "SetHallMoveLeft";
       public const string MailDot = "MailDot";
    }
}
