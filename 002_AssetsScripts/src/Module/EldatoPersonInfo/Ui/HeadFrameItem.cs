/*
 * One cell type serves both the portrait list and the frame list; RefreshChildData tells them
 * apart by Vip_leve. It loads the matching sprite, shows the select highlight from the data and
 * locks frames above the user's VIP level. A click dispatches "HeadSelect" or "FreamSelect" with
 * ViewItemIndex through EldatoHallManager, and ChangeHeadImagePanel handles that.
 */
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class HeadFrameItem : ViewItem
    { 
        public Image ImageBg;//头像框
        public Image SelectImage;//被选中时的动画
        public Image LockImg;//锁
        private Button _SelectButton;
        /// <summary>
        /// selcetValue is reset from the data's select flag on every refresh; a click flips it
        /// locally so the highlight reacts at once.
        /// </summary>
        private bool selcetValue;
        private headfemedata headData;
        /// <summary>
        /// enable is false only for a frame whose required VIP level is above the user's; such a
        /// cell ignores clicks.
        /// </summary>
        private bool enable;
        /// <summary>
        /// 被创建之后先执行的函数
        /// </summary>
        protected override void OnStart()
        {
            _SelectButton = ImageBg.GetComponent<Button>();
            _SelectButton.onClick.AddListener(OnSelectClick);
        }

        /// <summary>
        /// 每次更新都会执行
        /// </summary>
        protected override void OnInit()
        {

        }

        /// <summary>
        /// 被移除之后执行的函数
        /// </summary>
        protected override void OnRemove()
        {

        }

        /// <summary>
        /// 刷新子节点数据
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            // The cast throws if the list was filled with anything other than headfemedata.
            headData = (headfemedata)data;
            selcetValue = headData.select;
            SelectImage.gameObject.SetActive(selcetValue);

            // 头像框
            if (headData.Vip_leve != -1)
            {
                print("frameid: " + headData.frameid.ToString() + "  =  Common/Lobby/Image/Person/frame_" + headData.frameid.ToString());
                ImageBg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + headData.frameid.ToString());
                ImageBg.SetNativeSize();
                if (headData.Vip_leve > CommonManager.UserData.vip)
                {
                    // 不可解锁
                    LockImg.gameObject.SetActive(true);
                    enable = false;
                    return;
                }
                else
                {
                    LockImg.gameObject.SetActive(false);
                    enable = true;
                    return;
                }
            }
            // 头像
            print("headData: " + headData.headid.ToString());
            ImageBg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + headData.headid.ToString());
            LockImg.gameObject.SetActive(false);
            enable = true;
        }

        public override void OnReceived(bool isMine)
        {
        }
        private void OnSelectClick()
        {
            // Locked frames stop here, so they neither toggle the highlight nor raise an event.
            if (!enable) return;
            selcetValue = !selcetValue;
            SelectImage.gameObject.SetActive(selcetValue);

            // The same -1 test as in RefreshChildData picks the event, and the panel uses the
            // index to address headdata or frame.
            if (headData.Vip_leve == -1)
            {
                EldatoHallManager.Instance.simpleDispatch("HeadSelect", ViewItemIndex);
            }
            else
            {
                EldatoHallManager.Instance.simpleDispatch("FreamSelect", ViewItemIndex);
            }

        }
    }
}
