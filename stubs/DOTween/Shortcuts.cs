// Stand-in for DOTween's shortcut extensions (Transform, RectTransform, UI graphics, CanvasGroup, Material,
// SpriteRenderer, Camera, AudioSource): each builds a tween over the engine stand-in's property.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position, v => t.position = v, endValue, duration), t); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position.x, v => { var p = t.position; p.x = v; t.position = p; }, endValue, duration), t); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position.y, v => { var p = t.position; p.y = v; t.position = p; }, endValue, duration), t); }
        public static Tweener DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.position.z, v => { var p = t.position; p.z = v; t.position = p; }, endValue, duration), t); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration), t); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, endValue, duration), t); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, endValue, duration), t); }
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => t.localPosition.z, v => { var p = t.localPosition; p.z = v; t.localPosition = p; }, endValue, duration), t); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return On(DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration), t); }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) { return On(DOTween.To(() => t.localScale.x, v => { var s = t.localScale; s.x = v; t.localScale = s; }, endValue, duration), t); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return On(DOTween.To(() => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, endValue, duration), t); }
        public static Tweener DOScaleZ(this Transform t, float endValue, float duration) { return On(DOTween.To(() => t.localScale.z, v => { var s = t.localScale; s.z = v; t.localScale = s; }, endValue, duration), t); }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return On(DOTween.To(() => t.eulerAngles, v => t.eulerAngles = v, endValue, duration), t); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return On(DOTween.To(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration), t); }
        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration) { return t.DORotate(endValue.eulerAngles, duration); }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var s0 = t.localScale;
            return On(DOTween.To(() => 0f, v => t.localScale = s0 + punch * (float)System.Math.Sin(v * System.Math.PI), 1f, duration), t);
        }
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            var p0 = t.localPosition;
            return On(DOTween.To(() => 0f, v => t.localPosition = p0 + punch * (float)System.Math.Sin(v * System.Math.PI), 1f, duration), t);
        }
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var r0 = t.localEulerAngles;
            return On(DOTween.To(() => 0f, v => t.localEulerAngles = r0 + punch * (float)System.Math.Sin(v * System.Math.PI), 1f, duration), t);
        }
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var p0 = t.localPosition;
            return On(DOTween.To(() => 0f, v => t.localPosition = v >= 1 ? p0 : p0 + (Vector3)Random.insideUnitCircle * strength * (1 - v), 1f, duration), t);
        }
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var s0 = t.localScale;
            return On(DOTween.To(() => 0f, v => t.localScale = v >= 1 ? s0 : s0 + Vector3.one * Random.Range(-strength, strength) * (1 - v), 1f, duration), t);
        }
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var r0 = t.localEulerAngles;
            return On(DOTween.To(() => 0f, v => t.localEulerAngles = v >= 1 ? r0 : r0 + new Vector3(0, 0, Random.Range(-strength, strength) * (1 - v)), 1f, duration), t);
        }
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var s = DOTween.Sequence();
            var start = t.position;
            s.Append(DOTween.To(() => 0f, v => t.position = Vector3.Lerp(start, endValue, v) + Vector3.up * jumpPower * (float)System.Math.Abs(System.Math.Sin(v * System.Math.PI * numJumps)), 1f, duration).SetEase(Ease.Linear));
            s.target = t;
            return s;
        }
        public static Sequence DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var s = DOTween.Sequence();
            var start = t.localPosition;
            s.Append(DOTween.To(() => 0f, v => t.localPosition = Vector3.Lerp(start, endValue, v) + Vector3.up * jumpPower * (float)System.Math.Abs(System.Math.Sin(v * System.Math.PI * numJumps)), 1f, duration).SetEase(Ease.Linear));
            s.target = t;
            return s;
        }
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var start = t.position;
            return On(DOTween.To(() => 0f, v => t.position = PathPoint(start, path, v), 1f, duration), t);
        }
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var start = t.localPosition;
            return On(DOTween.To(() => 0f, v => t.localPosition = PathPoint(start, path, v), 1f, duration), t);
        }
        static Vector3 PathPoint(Vector3 start, Vector3[] path, float v)
        {
            if (path == null || path.Length == 0) return start;
            float f = v * path.Length; int i = System.Math.Min((int)f, path.Length - 1);
            var a = i == 0 ? start : path[i - 1];
            return Vector3.Lerp(a, path[i], f - i);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration) { return On(DOTween.To(() => m.color, v => m.color = v, endValue, duration), m); }
        public static Tweener DOFade(this Material m, float endValue, float duration) { return On(DOTween.ToAlpha(() => m.color, v => m.color = v, endValue, duration), m); }
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) { return On(DOTween.To(() => r.color, v => r.color = v, endValue, duration), r); }
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) { return On(DOTween.ToAlpha(() => r.color, v => r.color = v, endValue, duration), r); }
        public static Tweener DOFade(this AudioSource a, float endValue, float duration) { return On(DOTween.To(() => a.volume, v => a.volume = v, endValue, duration), a); }
        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration) { return On(DOTween.To(() => c.orthographicSize, v => c.orthographicSize = v, endValue, duration), c); }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOKill(this Material m, bool complete = false) { return DOTween.Kill(m, complete); }
        public static int DOPlay(this Component c) { return DOTween.Play(c); }
        public static int DOPause(this Component c) { return DOTween.Pause(c); }
        public static int DORestart(this Component c, bool includeDelay = true) { return DOTween.Restart(c); }
        public static int DOComplete(this Component c, bool withCallbacks = false) { return DOTween.Complete(c); }
    }
    public enum PathType { Linear, CatmullRom, CubicBezier }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTweenModuleUI
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) { return On(DOTween.To(() => g.alpha, v => g.alpha = v, endValue, duration), g); }
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) { return On(DOTween.To(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFade(this Graphic g, float endValue, float duration) { return On(DOTween.ToAlpha(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOColor(this Image g, Color endValue, float duration) { return On(DOTween.To(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFade(this Image g, float endValue, float duration) { return On(DOTween.ToAlpha(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFillAmount(this Image g, float endValue, float duration) { return On(DOTween.To(() => g.fillAmount, v => g.fillAmount = v, endValue, duration), g); }
        public static Tweener DOColor(this Text g, Color endValue, float duration) { return On(DOTween.To(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOFade(this Text g, float endValue, float duration) { return On(DOTween.ToAlpha(() => g.color, v => g.color = v, endValue, duration), g); }
        public static Tweener DOText(this Text g, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            var s = endValue ?? "";
            return On(DOTween.To(() => 0f, v => g.text = s.Substring(0, (int)System.Math.Round(s.Length * v)), 1f, duration), g);
        }
        public static Tweener DOValue(this Slider s, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => s.value, v => s.value = v, endValue, duration), s); }
        public static Tweener DOAnchorPos(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => r.anchoredPosition, v => r.anchoredPosition = v, endValue, duration), r); }
        public static Tweener DOAnchorPosX(this RectTransform r, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => r.anchoredPosition.x, v => r.anchoredPosition = new Vector2(v, r.anchoredPosition.y), endValue, duration), r); }
        public static Tweener DOAnchorPosY(this RectTransform r, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => r.anchoredPosition.y, v => r.anchoredPosition = new Vector2(r.anchoredPosition.x, v), endValue, duration), r); }
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => r.sizeDelta, v => r.sizeDelta = v, endValue, duration), r); }
        public static Tweener DONormalizedPos(this ScrollRect s, Vector2 endValue, float duration, bool snapping = false) { return On(DOTween.To(() => s.normalizedPosition, v => s.normalizedPosition = v, endValue, duration), s); }
        public static Tweener DOVerticalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => s.verticalNormalizedPosition, v => s.verticalNormalizedPosition = v, endValue, duration), s); }
        public static Tweener DOHorizontalNormalizedPos(this ScrollRect s, float endValue, float duration, bool snapping = false) { return On(DOTween.To(() => s.horizontalNormalizedPosition, v => s.horizontalNormalizedPosition = v, endValue, duration), s); }
    }
}
