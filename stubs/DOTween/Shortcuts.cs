// Stand-in for DOTween's shortcut extensions (Transform, RectTransform, UI graphics): each builds a tween over
// the engine stand-in's property.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }

        /// <summary>
        /// The snapping argument is ignored here and in every other overload that takes it, so
        /// values are never rounded to whole numbers, as DOTween does when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position, v => t.position = v, endValue, duration), t); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position.x, v => { var p = t.position; p.x = v; t.position = p; }, endValue, duration), t); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position.y, v => { var p = t.position; p.y = v; t.position = p; }, endValue, duration), t); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration), t); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, endValue, duration), t); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, endValue, duration), t); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return On(DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration), t); }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return On(DOTween.To(() => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, endValue, duration), t); }
        /// <summary>
        /// The mode argument is ignored here and in DOLocalRotate: the Euler angles are
        /// interpolated component by component, so a turn from 350 to 10 degrees runs back through
        /// 180 instead of taking the short 20-degree way that DOTween's Fast mode takes.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return On(DOTween.To(() => t.eulerAngles, v => t.eulerAngles = v, endValue, duration), t); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return On(DOTween.To(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration), t); }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOPlay(this Component c) { return DOTween.Play(c); }
        public static int DOPause(this Component c) { return DOTween.Pause(c); }
    }

    public static class DOTweenModuleUI
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }
        public static Tweener DOColor(this Image g, Color endValue, float duration) { return On(DOTween.To(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFade(this Image g, float endValue, float duration) { return On(DOTween.ToAlpha(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFillAmount(this Image g, float endValue, float duration) { return On(DOTween.To(() => g.fillAmount, v => g.fillAmount = v, endValue, duration), g); }
        public static Tweener DOColor(this Text g, Color endValue, float duration) { return On(DOTween.To(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOAnchorPosY(this RectTransform r, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => r.anchoredPosition.y, v => r.anchoredPosition = new Vector2(r.anchoredPosition.x, v), endValue, duration), r); }
    }
}
