/*
 * The main chat window. OnInit fills the scroll view with the quick-phrase types from the chat
 * manager. OnStart hooks up the add-picture, send and close buttons. Sending checks for empty
 * input and for the remaining wait time, then builds a text message for the current room. Closing
 * removes the panel and notifies the manager through SendNo. CleText lets other code empty the
 * input field.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    public class ChongZhiChatPanel : NBasePanel
    {
        public ChatInGroup MyChatInGroup;
        public GameObject ObAdd;
        public InputField FieldText;
        public GameObject ObSend;
        public BaseScrollView MyBaseScrollView;
        public GameObject BtnX;
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(ObAdd).onClick += OnObAdd;
            UGUIEventTriggerListener.Get(ObSend).onClick += OnObSend;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }
        protected override void OnInit()
        {
            // If the manager returns null, the quick-phrase list is left unfilled and no error is
            // raised.
            var chatTypes = Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.GetQuickPhrase();
            if (chatTypes != null)
            {
                MyBaseScrollView.RefreshPrefabs(chatTypes);
            }
        }
        protected override void OnRemove()
        {

        }
        private void OnObAdd(GameObject go)
        {
            AlwaySingle<CzChatMananger>.Instance.SendTokenPicture();
        }
        private void OnObSend(GameObject obj)
        {
            // Only null or empty input is refused; input made only of spaces passes and is sent.
            if (string.IsNullOrEmpty(FieldText.text))
            {
                UGUITool.ShowMessageLog("不能发送空的消息", false);
                return;
            }
            // The second argument is 0 here, while quick-phrase buttons pass 1.
            var lastTime = Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.GetintervalTime(Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.ChatTime, 0);
            if (lastTime <= 0)
            {
                // The input field is not cleared after sending; CleText has to be called for that.
                Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.SendPbChatSendMsg(new PBChatSendMsg()
                {
                    chatRoomId = Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.NowChatId,
                    type = (int)ChatType.Text,
                    body = FieldText.text,
                    senderId = CommonManager.UserId,
                });
            }
            else
            {
                // Rounds the remaining time up in the same way as the quick-phrase button, so 0.4
                // seconds shows as 1.
                UGUITool.ShowMessageLog("发送过于频繁 剩余" + (int)(lastTime + 1) + "秒", false);
            }
        }
        private void OnBtnX(GameObject obj)
        {
            // The panel is removed first, and then the manager is notified through SendNo.
            RemoveStaticPanel();
            AlwaySingle<CzChatMananger>.Instance.SendNo();
        }

        public void CleText()
        {
            FieldText.text = "";
        }
    }
}
