/*
 * Fills one row of the online player list from a PBWinAndBet, showing name, gold, and avatar,
 * frame and VIP sprites loaded by id, and marks the row's rank by its position in the list.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QHB.UI
{
    class OnlineItem : ViewItem
    {
        //列表
        public Text NameText;
        public Text MoneyText;
        public Text NoText;
        public Image LuckImage;
        public Image IconImage;
        public Image IconKuangImage;
        public Image VipImage;
        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
            
        }
        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            PBWinAndBet player =(PBWinAndBet)data;
            NameText.text = player.player.nick_name;
            // Gold is in thousandths, so 25000 displays as "25.00".
            MoneyText.text = (player.player.gold / 1000f).ToString("#0.00");
            IconImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + player.player.head_icon);
            IconKuangImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + player.player.head_frame);
            VipImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + player.player.vip_level);
            // The first row (index 0) shows the luck image with empty rank text. Every later row
            // hides it and shows its zero-based index, so the second row reads "1".
            if (ViewItemIndex == 0)
            {
                LuckImage.gameObject.SetActive(true);
                NoText.text = "";
            }
            else
            {
                LuckImage.gameObject.SetActive(false);
                NoText.text = ViewItemIndex.ToString();
            }
             
        }
    }
}
