/*
 * Runs a countdown panel that sends a default choice to the server when time runs out and then
 * closes itself. OnInit turns off the base mask's collider and colour and starts Timer.
 */
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.NNCommon
{
    public class XiaZhuPanel : NBasePanel
    {
        public Text stateText;
        public Text timer;
        public float t = 5;

        public BaseScrollView MultipleView;

        public int state;

        public int minMultiple = 5;
        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            StartCoroutine(Timer());
        }

        protected override void OnRemove()
        {
            
        }

        protected override void OnStart()
        {
            
        }

        /// <summary>
        /// With t = 5 the text shows 4, 3, 2, 1, 0 at one second intervals; state 0 then sends cmd
        /// 601 with value 0, any other state sends cmd 602 with minMultiple, and the panel removes
        /// itself.
        /// </summary>
        IEnumerator Timer()
        {
            while (t > 0)
            {
                yield return new WaitForSeconds(1);
                timer.text = (--t).ToString();
            }

            if (state == 0)
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt { cmd = 601, value = 0 });
            }
            else
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt {cmd = 602, value=minMultiple});
            }
            RemoveStaticPanel();
        }
    }
}
