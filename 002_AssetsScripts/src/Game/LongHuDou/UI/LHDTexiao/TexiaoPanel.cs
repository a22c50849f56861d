/*
 * Plays round-stage animations and sounds in response to four LHDManger events: start, clash,
 * waiting and stop. The start, clash and stop handlers first cancel any running wait coroutine,
 * which hides WaitPanel. The waiting handler runs a coroutine that cycles WaitIcon every half
 * second until its time runs out.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;
using foundation;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDTexiao
{
    public class TexiaoPanel : NBasePanel
    {
        /// <summary>
        /// Fetched in OnStart, which also registers the handlers that use it.
        /// </summary>
        private Animator m_Animation;

        public GameObject WaitPanel;
        public GameObject[] WaitIcon;

        /// <summary>
        /// Holds the latest wait coroutine so StopOnRefreshIng_IE can cancel it.
        /// </summary>
        private Coroutine _Coroutine;
        protected override void OnStart()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            m_Animation = this.transform.GetComponent<Animator>();
            GameSingle<LHDManger>.Instance.addEventListener("RefreshStartTexiao", OnRefreshStartTexiao);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshLongHuColliding", OnRefreshLongHuColliding);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshIng_", OnRefreshIng_);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshStopTexiao", OnGameOver);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        private void OnRefreshStartTexiao(EventX x)
        {
            // The event data must be a boxed bool, and only true plays the start effect.
            if ((bool)x.mData)
            {
                StopOnRefreshIng_IE();
                m_Animation.SetTrigger("playTheGame");
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.start.ToString());
            }
        }

        private void OnRefreshLongHuColliding(EventX x)
        {
            StopOnRefreshIng_IE();
            // A type other than LHD or HH fires no trigger but still plays the alert sound.
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                m_Animation.SetTrigger("gameBegins");
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                m_Animation.SetTrigger("hhgameBegins");
            }
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.alert.ToString());
        }

        private void OnGameOver(EventX x)
        {
            StopOnRefreshIng_IE();
            m_Animation.SetTrigger("gameStop");
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.stop.ToString());
        }

        private void OnRefreshIng_(EventX x)
        {
            // The data must be a boxed int, which becomes a duration in seconds.
            float time = (int)x.mData;
            _Coroutine = StartCoroutine(OnRefreshIng_IE(time));
        }
        private IEnumerator OnRefreshIng_IE(float _time)
        {
            WaitPanel.SetActive(true);
            int i = 0;

            // For a time of 1.2 the loop runs three 0.5s passes (1.2, 0.7, 0.2), so it waits 1.5s
            // in total.
            while (_time > 0)
            {
                for(int k=0;k< WaitIcon.Length;k++)
                {
                    // Icon k is lit when i > k, so i is the count of lit icons. i wraps from 4 to
                    // 0, so the cycle goes 0, 1, 2, 3 lit icons and never lights more than three.
                    WaitIcon[k].SetActive(i > k);
                }

                yield return new WaitForSeconds(0.5f);
                ++i;
                if(i == 4)
                {
                    i = 0;
                }
                _time -= 0.5f;
            }

            WaitPanel.SetActive(false);

            yield break;
        }

        private void StopOnRefreshIng_IE()
        {
            // _Coroutine is null until a wait has started, so stop events before then leave
            // WaitPanel untouched.
            if(_Coroutine != null)
            {
                StopCoroutine(_Coroutine);
                WaitPanel.SetActive(false);
            }
        }
    }
}
