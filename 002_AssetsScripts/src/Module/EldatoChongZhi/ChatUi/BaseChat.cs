using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// Base of the chat bubbles: head, frame, name and time, and the resize pass that ChatInGroup
    /// starts once a bubble is filled.
    /// </summary>
    public abstract class BaseChat : MonoBehaviour
    {
        public Image ImgHead;
        public Image ImgHeadKuang;
        public Text TextName;
        public Text TextTime;
        /// <summary>
        /// 遮罩，尺寸算好之前盖住气泡
        /// </summary>
        public GameObject BgZheZhao;
        /// <summary>
        /// The text area whose height the bubble follows.
        /// </summary>
        public RectTransform Height;
        public ContentSizeFitter ContentSizeType;
        /// <summary>
        /// Handed on to ResetChatGroup after the resize: true scrolls the group to the bottom.
        /// </summary>
        public bool QiangZhiReset;

        protected RectTransform _myRectTransform;

        protected void Awake()
        {
            _myRectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// 重新计算气泡尺寸，完成后重排群组
        /// </summary>
        public void ResetSize(bool qiangZhi)
        {
            QiangZhiReset = qiangZhi;
            StartCoroutine(SetResetSize());
        }

        protected abstract IEnumerator SetResetSize();
    }
}
