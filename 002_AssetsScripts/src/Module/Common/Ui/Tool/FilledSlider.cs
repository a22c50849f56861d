/*
 * Drives a progress indicator: a filled Image shows the amount, and a second RectTransform marker
 * slides along with it. Start caches the filled image's width and clears the fill. SetFilledAmount
 * then sets fillAmount and places the marker at width × value. SetHelpText just replaces the
 * caption.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Tool
{
    /// <summary>
    /// 圆形进度条
    /// </summary>
    public class FilledSlider : MonoBehaviour
    {
        /// <summary>
        /// 主进度体
        /// </summary>
        public Image ImageFilled;

        /// <summary>
        /// 较小进度体
        /// </summary>
        public RectTransform ImageFill;

        /// <summary>
        /// 提示
        /// </summary>
        public Text HelpText;

        /// <summary>
        /// 进度条的宽度
        /// </summary>
        private float ProgressImgWidth;
 
        /// <summary>
        /// 设置帮助提示
        /// </summary>
        public void SetHelpText(string text)
        {
            HelpText.text = text;
        }

        /// <summary>
        /// 设置进度值
        /// </summary>
        /// <param name="value"></param>
        public void SetFilledAmount(float value)
        {
            // Value is expected in the 0 to 1 range that Image.fillAmount uses.
            ImageFilled.fillAmount = value;
            // The marker's x is the cached width scaled by value; with a width of 300, a value of
            // 0.5 puts it at x 150. If this is called before Start, the width is still 0 and the
            // marker stays at x 0.
            ImageFill.transform.GetComponent<RectTransform>().anchoredPosition =
                new Vector3(ProgressImgWidth * value, 0, 0);
        }

        private void Start()
        {
            // Reads the width once, so later resizes of the image are not reflected.
            ProgressImgWidth = ImageFilled.GetComponent<RectTransform>().sizeDelta.x;
            ImageFilled.fillAmount = 0;
        }
    }
}
