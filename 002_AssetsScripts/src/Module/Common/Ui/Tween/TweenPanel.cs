/*
 * Plays entry, exit and rotation animations for a UI panel with DOTween. SetInit must be called
 * first. The NBasePanel overload fills both _basePanel and its RectTransform, which scale and
 * position entry need. The RectTransform overload fills only the transform, which is enough for
 * rotation. Entry methods record _lastAnimationType, and Playback reads it to play the matching
 * exit. All tweens use unscaled time, so they still run while Time.timeScale is 0.
 */
using Assets.Scripts.Core.UI;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Scripts.Module.Common.Ui.Tween
{
    /// <summary>
    /// 动画样式
    /// </summary>
    public class TweenPanel : MonoBehaviour
    {
        #region =======Private - 变量

        /// <summary>
        /// 界面对象
        /// </summary>
        private NBasePanel _basePanel;

        /// <summary>
        /// 当前界面的位置组件
        /// </summary>
        private RectTransform _baseRectTransform;

        /// <summary>
        /// 目标位置
        /// </summary>
        private Vector3 _endPosition = Vector3.zero;

        /// <summary>
        /// 上一次动画类型
        /// </summary>
        private TweenAnimationType _lastAnimationType;
         
        /// <summary>
        /// Off-screen offsets for entry are ±2000 in x or ±1000 in y. The End values give the
        /// overshoot past centre, ±200 in x or ±100 in y.
        /// </summary>
        private const float DistanceX = 2000f;

        private const float EndDistanceX = 200f;

        private const float DistanceY = 1000f;

        private const float EndDistanceY = 100f;

        #endregion

        #region =======Public - 方法

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetInit(NBasePanel basePanel)
        {
             
            _basePanel = basePanel;
            _baseRectTransform = _basePanel.GetComponent<RectTransform>();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetInit(RectTransform trans)
        {
            _baseRectTransform = trans;
        }

        /// <summary>
        /// 播放反向动画
        /// </summary>
        /// <param name="action"></param>
        public void Playback(Action action)
        {
            
            var endVector3 = new Vector3(1.2f, 1.2f, 1.2f);

            // Reverses the last recorded entry: a small move one way, then a longer move
            // off-screen, with action called at the end. When no recorded type matches, action
            // runs at once with no animation.
            switch (_lastAnimationType)
            {
                case TweenAnimationType.Scale:
                    // Scale exit: 1 to 1.2 in 0.075 s, then 1.2 to 0.3 in 0.15 s.
                    ScaleAnimaton(Vector3.one, endVector3, 0.075f,
                        () => { ScaleAnimaton(endVector3, new Vector3(0.3f, 0.3f, 0.3f), 0.15f, action); });
                    break;
                case TweenAnimationType.Postion_UpInDown:
                    PositionPosition(new Vector3(0, -100, 0), 0.15f,
                        () => { PositionPosition(new Vector3(0, DistanceY, 0), 0.25f, action); });
                    break;
                case TweenAnimationType.Position_RightInLeft:
                    // Right-in-left exit: nudges to x -200 in 0.15 s, then flies out to x 2000 in
                    // 0.25 s.
                    PositionPosition(new Vector3(-200, 0, 0), 0.15f,
                        () => { PositionPosition(new Vector3(DistanceX, 0, 0), 0.25f, action); });
                    break;
                default:
                    action?.Invoke();
                    break; 
            } 
        }

        /// <summary>
        /// 开启缩放动画
        /// </summary>
        /// <param name="completed">回调</param>
        /// <param name="_Horizontal">缩放比</param>
        public void StartScaleAnimaton(Action completed = null, bool _Horizontal = false)
        {
            var endVector3 = new Vector3(1.2f, 1.2f, 1.2f);
            var size = Vector3.one;
            // Horizontal mode settles at 0.8 instead of 1.
            if (_Horizontal)
                size = new Vector3(0.8f, 0.8f, 0.8f); 

            // Pops from 0.1 to 1.2 in 0.15 s, then settles to the final size in 0.075 s before
            // calling completed.
            ScaleAnimaton(new Vector3(0.1f, 0.1f, 0.1f), endVector3, 0.15f,
                () => { ScaleAnimaton(endVector3, size, 0.075f, completed); });
             
            _lastAnimationType = TweenAnimationType.Scale;
        }

        /// <summary>
        /// 方向和线型
        /// </summary>
        public enum StartPositionEnum
        {
            LeftInRight = 0,

            RightInLeft = 1,

            UpInDown = 2,

            DownInUp = 3
        }

        /// <summary>
        /// 开启动画
        /// </summary>
        /// <param name="positionEnum">方向和线型</param>
        /// <param name="completed">回调事件</param>
        public void StartPositionAnimaton(StartPositionEnum positionEnum, Action completed = null)
        {
             
            // The start position is set at once, and the panel then overshoots to the opposite
            // side. For RightInLeft it goes from x 2000 to x -200, then eases back to 0. Only
            // RightInLeft and UpInDown record _lastAnimationType; the other two keep the previous
            // value, which later decides what Playback does.
            switch (positionEnum)
            {
                case StartPositionEnum.LeftInRight:
                    _basePanel.transform.localPosition = new Vector3(-DistanceX, 0, 0);
                    _endPosition = new Vector3(EndDistanceX, 0, 0);
                    break;
                case StartPositionEnum.RightInLeft:
                    _basePanel.transform.localPosition = new Vector3(DistanceX, 0, 0);
                    _endPosition = new Vector3(-EndDistanceX, 0, 0);
                    _lastAnimationType = TweenAnimationType.Position_RightInLeft;
                    break;
                case StartPositionEnum.UpInDown:
                    _basePanel.transform.localPosition = new Vector3(0, DistanceY, 0);
                    _endPosition = new Vector3(0, -EndDistanceY, 0);
                    _lastAnimationType = TweenAnimationType.Postion_UpInDown;
                    break;
                case StartPositionEnum.DownInUp:
                    _basePanel.transform.localPosition = new Vector3(0, -DistanceY, 0);
                    _endPosition = new Vector3(0, EndDistanceY, 0);
                    break; 
            }

            // Total entry takes 0.25 s plus 0.15 s, with OutBack easing on both legs.
            PositionPosition(_endPosition, 0.25f, () =>
            {
                PositionPosition(Vector3.zero, 0.15f, completed);
            });
        }

        /// <summary>
        /// 隐藏动画
        /// </summary>
        /// <param name="completed"></param>
        private void StartPositionAnimatonEnd(Action completed)
        {
            // Moves the panel back to the origin in 0.15 s with linear easing, then calls
            // completed.
            var twe = ShortcutExtensions.DOLocalMove(_baseRectTransform, Vector3.zero, 0.15f);
            twe.SetUpdate(true);
            twe.SetEase(Ease.Linear);
            twe.onComplete = () => { completed?.Invoke(); };
        }

        /// <summary>
        /// 开始转动
        /// </summary>
        /// <param name="number">执行循环次数</param>
        /// <param name="completed">完成回调</param>
        public void StartRotationAnimation(int number, Action completed = null)
        {
            
            // Each loop rotates to z 180° over 0.5 s.
            var rot = _baseRectTransform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f);
            rot.SetLoops(-1);
            // This later call sets the loop count, overriding the -1 above. A number of -1 would
            // loop forever, and completed would never run.
            rot.SetLoops(number);
            rot.SetUpdate(true);
            rot.SetEase(Ease.Linear);
            rot.onComplete = () => { completed?.Invoke(); };
        }

        #endregion

        #region =======Private - 方法

        /// <summary>
        /// 执行缩放动画
        /// </summary>
        /// <param name="start">开始比例</param>
        /// <param name="end">结束比例</param>
        /// <param name="time">时间</param>
        /// <param name="completed">回调</param>
        private void ScaleAnimaton(Vector3 start, Vector3 end, float time, Action completed = null)
        {
            // Snaps the scale to start before tweening, so each call begins from a known size
            // whatever the current scale is.
            _basePanel.transform.localScale = start;
            var endScale = end;
            var scale = _baseRectTransform.DOScale(endScale, time);
            scale.SetUpdate(true);
            scale.SetEase(Ease.Linear);
            scale.onComplete = () => { completed?.Invoke(); };
        }

        /// <summary>
        /// 执行移动动画
        /// </summary>
        /// <param name="target">目标位置</param>
        /// <param name="time">执行时间</param>
        /// <param name="action">回调</param>
        private void PositionPosition(Vector3 target, float time, Action action)
        {
            var move = ShortcutExtensions.DOLocalMove(_baseRectTransform, target, time);
            move.SetUpdate(true);
            // OutBack overshoots the target slightly before settling, which adds to the built-in
            // overshoot of the entry paths.
            move.SetEase(Ease.OutBack);
            move.onComplete = () => { action?.Invoke(); };
        }

        #endregion
    }
}
