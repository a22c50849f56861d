/*
 * Controls one chat bubble that shows text or an image link. SetInitMessage fills the avatar,
 * frame, name, time and text and shows the BgZheZhao overlay. SetOpenUrl turns the text into a
 * clickable "image uploaded" label that opens the stored URL. The SetResetSize coroutine waits
 * until the end of the frame so the layout has been measured. It then sets the bubble height,
 * picks a fit mode and hides the overlay. Last, it asks the chat manager to lay out the chat group
 * again.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    public class ChatInFont : BaseChat
    {
        public Text TextTxt;

        /// <summary>
        /// An empty string means the bubble has no link, so clicks are ignored.
        /// </summary>
        protected string Url = "";
        /// <summary>
        /// 接收到消息后 设置一些必要参数
        /// </summary>
        public virtual void SetInitMessage(int headId, int frameId, string userName, string time, string text)
        {
            // Avatar and frame sprites are found by appending the numeric id to a fixed path
            // prefix.
            ImgHead.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + headId);
            ImgHeadKuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + frameId);
            TextName.text = userName;
            TextTime.text = time;
            TextTxt.text = text;
            // The overlay stays visible until SetResetSize has finished sizing the bubble.
            BgZheZhao.SetActive(true);
        }
        /// <summary>
        /// 收到url图片后渲染
        /// </summary>
        public void SetOpenUrl(string url)
        {
            Url = url;
            TextTxt.text = "图片已上传";
            // Raycasting is switched on only here, so the text receives clicks only after a URL
            // has been set.
            TextTxt.raycastTarget = true;
        }
        private void Awake()
        {
            base.Awake();
            // Clears any placeholder text from the prefab before a message arrives.
            TextTxt.text = "";
            UGUIEventTriggerListener.Get(TextTxt.gameObject).onClick += OnTextTxtClick;
        }

        /// <summary>
        /// 点击打开指定链接
        /// </summary>
        private void OnTextTxtClick(GameObject go)
        {
            if (Url == "")
            {
                return;
            }
            Application.OpenURL(Url);
        }
        protected void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// Sizes are read only after the end of the frame, when the layout components have updated
        /// the RectTransforms.
        /// </summary>
        protected override IEnumerator SetResetSize()
        {
            yield return new WaitForEndOfFrame();
            // The bubble height is a fixed 65 units of chrome plus the measured height of the
            // Height rect.
            _myRectTransform.sizeDelta = new Vector2(_myRectTransform.sizeDelta.x, 65f + Height.sizeDelta.y);
            // Text wider than 1024 stops growing sideways and wraps, growing downward instead;
            // narrower text keeps its preferred width on one line.
            if (TextTxt.GetComponent<RectTransform>().sizeDelta.x > 1024)
            {
                ContentSizeType.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                ContentSizeType.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            }
            else
            {
                ContentSizeType.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                ContentSizeType.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            }
            BgZheZhao.SetActive(false);
            AlwaySingle<CzChatMananger>.Instance.ResetChatGroup(QiangZhiReset);

        }
    }
}
