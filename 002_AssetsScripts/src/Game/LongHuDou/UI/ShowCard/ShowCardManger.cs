/*
 * Delays the "RefreshCardAmt" signal sent after the card reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;

namespace Assets.Scripts.Game.LongHuDou.UI.ShowCard
{
    public class ShowCardManger : GameSingle<ShowCardManger>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// 动画播放完毕
        /// </summary>
        public void AnimationPlayCompleted(float _time = 3f)
        {
            StartCoroutine(AnimationPlayCompletedIE(_time));
        }

        private IEnumerator AnimationPlayCompletedIE(float _time)
        {
            yield return new WaitForSeconds(_time);
            // Dispatched on LHDManger with no data, not on this manager.
            LHDManger.Instance.simpleDispatch("RefreshCardAmt", null);
        }

    }
}
