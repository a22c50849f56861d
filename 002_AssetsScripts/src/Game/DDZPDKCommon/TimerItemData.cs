/*
 * Holds a button state paired with an integer timer value, as plain data with no behaviour of its
 * own.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DDZ;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.DDZPDKCommon
{
    public class TimerItemData
    {
        public BtnType state;
        public int timer;
    }
}
