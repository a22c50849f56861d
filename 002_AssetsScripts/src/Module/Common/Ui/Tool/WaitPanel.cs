/*
 * Displays a waiting indicator with a message and a spinning icon. FixedUpdate turns
 * RotRectTransform continuously. InitTimerAction schedules TimerAction, which runs the stored
 * callback and then removes the panel.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.Tween;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 动画控制
    /// </summary>
    public class WaitPanel : NBasePanel
    {
        public RectTransform RotRectTransform;

        public Text WaitText;

        private TweenPanel _tweenPanel;

        private System.Action _actionCompleted;

        private float _rotZ;

        public void InitWaitPanel(string text)
        {
            WaitText.text = text;
        }

        public void InitTimerAction(float timer, System.Action action)
        {
            // Cancels any earlier pending Invoke, so only the most recent timer fires and only its
            // callback runs.
            CancelInvoke();
            Invoke(nameof(TimerAction), timer);
            // Stored after scheduling; this is fine, because Invoke fires on a later frame, after
            // this assignment.
            _actionCompleted = action;
        }

        protected override void OnStart()
        {
            // Adds a fresh TweenPanel every time OnStart runs, bound only to the rotating
            // transform.
            _tweenPanel = RotRectTransform.gameObject.AddComponent<TweenPanel>();
            _tweenPanel.SetInit(RotRectTransform);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        { 
        }

        private void FixedUpdate()
        {
            // Advances 360° per second of fixed-step time, one full turn each second. _rotZ keeps
            // growing without wrapping.
            _rotZ += Time.fixedDeltaTime * 360;

            RotRectTransform.transform.localEulerAngles = new Vector3(0, 0, _rotZ);
        }

        /// <summary>
        /// 回调
        /// </summary>
        private void TimerAction()
        {
            // The callback runs before the panel is removed.
            _actionCompleted?.Invoke();
            RemoveStaticPanel(null, 0);
        }
    }
}
