/*
 * Drives a looping decorative effect with DOTween. In Start, ChuangEffect is hidden and
 * ChuangEffect1 is scaled down and set moving. LoopChuang repeatedly tweens a world position
 * toward a fixed end point and restarts itself from onComplete. LoopChuangRot1 and LoopChuangRot2
 * call each other to rock ChuangEffect between two tilts forever.
 */
using foundation;
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 特效控制脚本
    /// </summary>
    public class Effect : MonoBehaviour
    {
        public GameObject Camera;
        public RectTransform ChuangEffect;
        public RectTransform ChuangEffect1;

        private void Start()
        {
            ChuangEffect.gameObject.SetActive(false);

            ChuangEffect1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // The 562 and 60 arguments become the start y and the duration in seconds of each
            // pass.
            LoopChuang(ChuangEffect1, 562, 60, false);
            LoopChuangRot1(ChuangEffect1);
        }

        private void OnDestroy()
        {

        }

        private void RefreshOpen(EventX obj)
        {
            // The payload must be a boxed bool; it shows or hides the camera object.
            Camera.SetActive((bool) obj.mData);
        }

        /// <summary>
        /// 循环创建特效
        /// </summary>
        /// <param name="rect">特效Rect</param>
        /// <param name="y">y轴</param>
        /// <param name="speed">速度</param>
        /// <param name="frist">是否为循环再次执行</param>
        public void LoopChuang(RectTransform rect, float y, float speed, bool frist = false)
        {
            Vector3 startPos; 
            // The first pass starts at x -1023.6; later passes, with frist true, start at x
            // -1043.4. Only the start y follows the y argument, while the end point is always
            // (-969.3, 559, 476.2).
            if (!frist)
                startPos = new Vector3(-1023.6f, y, 476.2f);
            else 
                startPos = new Vector3(-1043.4f, y, 476.2f);

            var endPos = new Vector3(-969.3f, 559f, 476.2f);

            // The getter returns the captured startPos each time, and the setter writes the
            // interpolated value straight to the world position. The speed argument is the tween
            // duration, so larger values move more slowly.
            var chuang = DOTween.To(() => startPos, r => { rect.transform.position = r; }, endPos, speed)
                .SetEase(Ease.Unset);
            // Recursion through onComplete makes this loop endlessly, with no stored handle to
            // stop it.
            chuang.onComplete = () => { LoopChuang(rect, y, speed, true); };
        }
        public void LoopChuangRot1(RectTransform rect)
        {
             // Each half-swing lasts 1 second, going to x 5° here and x -5° in LoopChuangRot2,
             // with y held at 180°.
             var rot = ChuangEffect.DOLocalRotate(new Vector3(5f, 180f, 0), 1);
             rot.onComplete = () => { LoopChuangRot2(rect); };

        }

        public void LoopChuangRot2(RectTransform rect)
        {
            var rot = ChuangEffect.DOLocalRotate(new Vector3(-5f, 180f, 0), 1);
            rot.onComplete = () => { LoopChuangRot1(rect); };


        }
    }
}
