/*
 * Result and countdown overlay. It pops up a win or lose graphic and runs a per-frame countdown
 * coroutine that writes the remaining whole seconds to TextTimer. When the countdown ends, the
 * panel either removes itself or sends an exit-game request. SetDaoJiShi and SetOpenBtn both stop
 * all coroutines before starting theirs, so at most one countdown runs at a time.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI ;

namespace Assets.Scripts.Game.Zjh.View
{
    public class ZjhTxPanel : NBasePanel
    {
        /// <summary>
        /// 获胜动画
        /// </summary>
        public GameObject WinBg;

        /// <summary>
        /// 失败动画
        /// </summary>
        public GameObject LoseBg;

        /// <summary>
        /// 倒计时物体
        /// </summary>
        public GameObject TimeNext;

        /// <summary>
        /// 倒计时字段
        /// </summary>
        public Text TextTimer;

        /// <summary>
        /// 退出按钮
        /// </summary>
        public GameObject BtnLeave;

        /// <summary>
        /// 继续游戏按钮
        /// </summary>
        public GameObject BtnContinue;

        protected override void OnAwake()
        {
            base.OnAwake();
            // All three overlays start hidden until a Set method turns one on.
            WinBg.SetActive(false);
            LoseBg.SetActive(false);
            TimeNext.SetActive(false);
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnLeave).onClick += OnBtnLeave;
            UGUIEventTriggerListener.Get(BtnContinue).onClick += OnBtnContinue;
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnLeave(GameObject obj)
        {
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }

        private void OnBtnContinue(GameObject obj)
        {
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            RemoveStaticPanel();
        }

        public void SetOpenBtn(float time)
        {
            // Slides the leave and continue buttons into place over 0.75 s before starting the
            // exit countdown.
            BtnLeave.transform.DOLocalMove(new Vector3(-160, -149), 0.75f);
            BtnContinue.transform.DOLocalMove(new Vector3(160, -149), 0.75f);
            StopAllCoroutines();
            // This countdown starts 0.1 s short, so 10 becomes 9.9, and it sends an exit-game
            // request when it ends.
            StartCoroutine(ShengYuTimer(time-0.1f, () =>
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            }));
        }

        /// <summary>
        /// 设置动画
        /// </summary>
        public void SetWinAnimation()
        {
            WinBg.SetActive(true);
            WinBg.transform.localScale = Vector3.zero;
            // Pops WinBg in from scale zero over 0.5 s; OutBack overshoots past full size before
            // settling, and a chained one-second tween then ends by hiding WinBg.
            var tween = WinBg.transform.DOScale(Vector3.one, 0.5f);
            tween.SetEase(Ease.OutBack);
            tween.onComplete = () =>
            {
                tween = LoseBg.transform.DOScale(Vector3.one, 1);
                tween.onComplete = () =>
                {
                    WinBg.SetActive(false);
                };
            };
            tween.onKill = () =>
            {
                WinBg.transform.localScale = new Vector3(1, 1, 1);
            };
        }

        /// <summary>
        /// 设置失败动画
        /// </summary>
        public void SetLoseAnimation()
        {
            LoseBg.SetActive(true);
            LoseBg.transform.localScale = Vector3.zero;
            // Same pop-in on LoseBg, which the chained tween then hides.
            var tween = LoseBg.transform.DOScale(Vector3.one, 0.5f);
            tween.SetEase(Ease.OutBack);
            tween.onComplete = () =>
            {
                tween = LoseBg.transform.DOScale(Vector3.one, 1);
                tween.onComplete = () =>
                {
                    LoseBg.SetActive(false);
                };
            };
            tween.onKill = () =>
            {
                WinBg.transform.localScale = new Vector3(1, 1, 1);
            };
        }


        /// <summary>
        /// 设置倒计时
        /// </summary>
        /// <param name="time"></param>
        /// <param name="showTime"></param>
        public void SetDaoJiShi(float time, bool showTime = true)
        {
            // Any earlier countdown, including an exit timer from SetOpenBtn, is stopped; showTime
            // false leaves TimeNext as it was.
            StopAllCoroutines();
            if (showTime)
            {
                TimeNext.SetActive(true);
            }
            StartCoroutine(ShengYuTimer(time,RemoveDestroyPanel));
        }

        private IEnumerator ShengYuTimer(float time, Action action)
        {
            // As a do-while, the loop runs at least once, so time 0 or less still waits one frame
            // before the action. Each frame subtracts deltaTime and shows truncated seconds: 3.0
            // minus 0.016 gives 2.984, shown as 2.
            do
            {
                time -= Time.deltaTime;
                TextTimer.text = ((int)(time)).ToString();
                yield return new WaitForEndOfFrame();
            }
            while (time > 0);
            if (action!=null)
            {
                action();
            }
        }
    }
}
