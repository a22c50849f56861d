using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// The chat's message column. Each Insert clones a bubble template under Content; every
    /// "ResetChatGroup" of CzChatMananger (sent when a bubble has its size) stacks the active
    /// bubbles top-down.
    /// </summary>
    public class ChatInGroup : MonoBehaviour
    {
        /// <summary>
        /// 左边文字（对方）
        /// </summary>
        public ChatInFont LeftFont;
        /// <summary>
        /// 右边文字、图片（自己）
        /// </summary>
        public ChatInFont RightFont;
        /// <summary>
        /// 左边付款卡片, its own Image shows the card and a click opens ReceivablesPanel
        /// </summary>
        public ChatInFont LeftImg;
        public RectTransform Content;
        public ScrollRect MyScrollRect;
        public float Spacing = 10f;

        private void Awake()
        {
            AlwaySingle<CzChatMananger>.Instance.addEventListener("ResetChatGroup", OnResetChatGroup);
        }

        private void OnDestroy()
        {
            AlwaySingle<CzChatMananger>.Instance.removeEventListener("ResetChatGroup", OnResetChatGroup);
        }

        public void InsertRightFont(int headIcon, int headFrame, string name, string time, string body, bool isImage = false)
        {
            var chat = Insert(RightFont, headIcon, headFrame, name, time, body);
            // A picture message carries the url of the uploaded image.
            if (isImage)
            {
                chat.SetOpenUrl(body);
            }
        }

        public void InsertLeftFont(int headIcon, int headFrame, string name, string time, string body)
        {
            Insert(LeftFont, headIcon, headFrame, name, time, body);
        }

        /// <summary>
        /// 付款卡片, imgKey names its picture under ChongZhiChat/ChatImg
        /// </summary>
        public void InsertLeftImg(ChatType type, int headIcon, int headFrame, string name, string time, string imgKey)
        {
            var chat = Insert(LeftImg, headIcon, headFrame, name, time, "");
            var card = chat.GetComponent<Image>();
            card.sprite = ResourceManager.LoadABSprite("Common/Module/ChongZhiChat/ChatImg/" + imgKey);
            UGUIEventTriggerListener.Get(card.gameObject).onClick += go => AlwaySingle<CzChatMananger>.Instance.ClickImg(type);
        }

        /// <summary>
        /// 评价等系统消息
        /// </summary>
        public void InsertLeftBreak(ChatType type, int headIcon, int headFrame, string name, string time, string body)
        {
            Insert(LeftFont, headIcon, headFrame, name, time, body);
        }

        private ChatInFont Insert(ChatInFont template, int headIcon, int headFrame, string name, string time, string body)
        {
            var chat = NuiTool.InstancePrefabs(template.gameObject, Content).GetComponent<ChatInFont>();
            chat.gameObject.SetActive(true);
            chat.SetInitMessage(headIcon, headFrame, name, time, body);
            // Every new message scrolls to the bottom once its bubble is sized.
            chat.ResetSize(true);
            return chat;
        }

        private void OnResetChatGroup(EventX obj)
        {
            var y = 0f;
            for (var i = 0; i < Content.childCount; i++)
            {
                var child = Content.GetChild(i);
                // The inactive templates take no room.
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                var rect = child.GetComponent<RectTransform>();
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -y);
                y += rect.sizeDelta.y + Spacing;
            }
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, y);
            if ((bool)obj.mData)
            {
                MyScrollRect.verticalNormalizedPosition = 0f;
            }
        }
    }
}
