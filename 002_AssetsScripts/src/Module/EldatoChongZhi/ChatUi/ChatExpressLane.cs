/*
 * A quick-phrase chat button, shown as an item in a scroll view. Its data is a chat-type value,
 * which picks the icon. A click asks the chat manager for the remaining wait time and, once that
 * time is up, sends a message of that type with an empty body to the current room.
 */
using Assets.Scripts.Module.Common.Manager;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// Each instance represents one chat type, set through RefreshChildData before the item can be
    /// clicked.
    /// </summary>
    public class ChatExpressLane : Common.Ui.BaseScrollView.ViewItem
    {
        public Image MyImg;
        private Button _myButton;
        /// <summary>
        /// Holds the chat type from the last refresh; OnMyBtn reads it as the message type.
        /// </summary>
        private Mananger.ChatType _lastType;

        /// <summary>
        /// 接收委托
        /// </summary>
        public override void OnReceived(bool isMine)
        {
        }
        protected override void OnStart()
        {
            // The Button must be on the same GameObject, or GetComponent returns null and the next
            // line throws.
            _myButton = GetComponent<Button>();
            _myButton.onClick.AddListener(OnMyBtn);
        }
        protected override void OnInit()
        {
        }
        protected override void OnRemove()
        {

        }

        protected override void RefreshChildData(object data)
        {
            _lastType = (Mananger.ChatType)data;
            // The sprite path ends with the enum's integer value, so a type with value 3 loads
            // ".../ChatImg/3".
            MyImg.sprite = ResourceManager.LoadABSprite("Common/Module/ChongZhiChat/ChatImg/" + (int)_lastType);
        }
        private void OnMyBtn()
        {
            // The second argument is 1 here and 0 for text sends in ChongZhiChatPanel.
            var lastTime = Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.GetintervalTime(Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.ChatTime, 1);
            // Zero or less means the interval has passed and the message may go out.
            if (lastTime <= 0)
            {
                Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.SendPbChatSendMsg(new PBChatSendMsg()
                {
                    chatRoomId = Core.UI.AlwaySingle<Mananger.CzChatMananger>.Instance.NowChatId,
                    type = (int)_lastType,
                    body = "",
                    senderId = CommonManager.UserId,
                });
            }
            else
            {
                // Adding 1 before truncating rounds up, so 2.3 seconds left shows as 3.
                Tool.UGUITool.ShowMessageLog("发送过于频繁 剩余" + (int)(lastTime + 1) + "秒", false);
            }
        }
    }
}
