/* UGUI放大按钮效果 
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// Gives a UGUI element press feedback. Pressing shrinks it to its starting scale times
    /// _scaleVector3 and tweens tone intensity to 0.3 and contrast to 2 on its Image. Releasing
    /// tweens them back to the starting scale, 0 and 1. Start must run before any press, since it
    /// records the rest scale and prepares the Image.
    /// </summary>
    public class UGUIScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// 缩放倍数
        /// </summary>
        [SerializeField]
        Vector3 _scaleVector3 = new Vector3(0.87f, 0.87f, 0.87f);
        /// <summary>
        /// 是否缩放
        /// </summary>
        public bool IsScale = true;
        private Vector3 _initScale;
        const float ScaleTimer = 0.07f;
        Image _myImage;
        float intensity = 0;
        float contrast = 0;

        private void Start()
        {
            _initScale = transform.localScale;
            FindImage();
            Button _button = GetComponent<Button>();
            if (_button != null)
            {
                // The Button's own transition is turned off so it does not also react to the
                // press.
                _button.transition = Selectable.Transition.None;
            }
        }

        public void FindImage()
        {
            _myImage = GetComponent<Image>();
            if (_myImage == null)
                gameObject.AddComponent<Image>();
            if (_myImage != null)
            {
                _myImage.CloneSelfMaterial();
                _myImage.ResetDefaultImageEffect();
                // Matches the rest value that OnPointerUp tweens contrast back to.
                contrast = 1;
            }
        }

        //按钮抬起
        public void OnPointerUp(PointerEventData eventData)
        {
            // Stops scale tweens on the transform without jumping them to their end, so a quick
            // release starts from wherever the shrink had reached.
            transform.DOKill(false);
            if (IsScale == true)
                transform.DOScale(_initScale, ScaleTimer);
            var task = DOTween.To(() => intensity, x => intensity = x, 0, ScaleTimer);
            DOTween.To(() => contrast, x => contrast = x, 1, ScaleTimer);
            task.onUpdate = () =>
            {
                _myImage.SetToneIntensity(intensity);
                _myImage.SetContrast(contrast);
            };
        }
        //按钮按下
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            transform.DOKill(false);
            // Scales each axis separately: a rest scale of (2, 1, 1) with the default factor gives
            // (1.74, 0.87, 0.87).
            var DownVector3 = new Vector3(_initScale.x * _scaleVector3.x, _initScale.y * _scaleVector3.y, _initScale.z * _scaleVector3.z);
            if (IsScale == true)
                transform.DOScale(DownVector3, ScaleTimer);
            var task = DOTween.To(() => intensity, x => intensity = x, 0.3f, ScaleTimer);
            DOTween.To(() => contrast, x => contrast = x, 2, ScaleTimer);
            // Both value tweens use ScaleTimer, so the intensity tween's update pushes both values
            // to the Image.
            task.onUpdate = () =>
            {
                if (_myImage)
                {
                    _myImage.SetToneIntensity(intensity);
                    _myImage.SetContrast(contrast);
                }
            };
        }
    }
}
