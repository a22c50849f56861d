/*
 * Shows a button after a delay, runs a countdown, and sends a Liang packet when the player clicks
 * or the countdown ends, then removes the panel. OnInit hides the button and OnStart wires its
 * click and hides the countdown label's parent. The public ShowLiang coroutine then reveals both
 * and drives the countdown.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.MPQZNN;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.NNCommon
{
    public class LiangPanel : NBasePanel
    {       
        public GameObject LiangButton;
        public Text timerText;
        /// <summary>
        /// Seconds to wait before the button and countdown appear.
        /// </summary>
        public float timer = 2f;
        /// <summary>
        /// Countdown length in seconds; ShowLiang lowers it in place, one step per second.
        /// </summary>
        public float t = 5f;

        protected override void OnInit()
        {
            this.BaseNMaskCollider.IsCollider = false;
            this.BaseNMaskCollider.IsColor = false;
            this.LiangButton.SetActive(false);
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(LiangButton).onClick += this.OnLiang;
            timerText.transform.parent.setActive(false);
        }

        public IEnumerator ShowLiang()
        {            
            yield return new WaitForSeconds(timer);
            timerText.transform.parent.setActive(true);
            LiangButton.SetActive(true);
            while (t > 0f)
            {
                yield return new WaitForSeconds(1f);
                if (timerText != null)
                {
                    // The value is lowered before it is shown, so starting from 5 the label reads
                    // 4, 3, 2, 1, 0 and the loop ends after about five seconds.
                    timerText.text = (t -= 1).ToString();
                }
            }
            // The packet is sent and the panel removed only if the label still exists when the
            // countdown ends.
            if (timerText != null)
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new LiangNil
                {
                    cmd = (ushort)PB302CMD.Liang
                }, false);
                RemoveStaticPanel(null, 0);
            }
        }

        private void OnLiang(GameObject button)
        {
            StopCoroutine(ShowLiang());
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new LiangNil
            {
                cmd = (ushort)PB302CMD.Liang
            }, false);
            RemoveStaticPanel(null, 0);
        }
    
    }
}
