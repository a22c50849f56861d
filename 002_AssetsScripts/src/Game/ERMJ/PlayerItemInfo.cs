/*
 * Fills and shows the player detail popup that opens from a seat's head image; clicking the Mask
 * button hides it again.
 */
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class PlayerItemInfo : UIBase
    {
        /// <summary>
        /// 玩家姓名
        /// </summary>
        public Text txt_name;
        /// <summary>
        /// 玩家头像
        /// </summary>
        public Image img_head;
        /// <summary>
        /// 玩家头像框
        /// </summary>
        public Image img_vipHead;
        /// <summary>
        /// 玩家级别图标
        /// </summary>
        public Image img_vip;
        /// <summary>
        /// 玩家等级
        /// </summary>
        public Text txt_level;
        /// <summary>
        /// 玩家位置
        /// </summary>
        public Text txt_location;
        /// <summary>
        /// 玩家钱币
        /// </summary>
        public Text txt_gold;

        public Button Mask;

        void Start()
        {
            Mask.onClick.AddListener(() => {
                this.gameObject.SetActive(false);
            });
        }

        public void InjectData(PlayerBase player)
        {
            // The player must be non-null; PlayerPanel activates the popup before it injects the
            // data.
            txt_name.text = player.nick_name;
            img_head.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_"+ player.head_icon.ToString());
            img_vipHead.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_"+ player.head_frame.ToString());
            // VIP levels above 9 reuse the level-9 sprite, so the sprite names only run from
            // num_vip_0 to num_vip_9.
            if(player.vip_level > 9)
            {
                img_vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_9");
            }
            else
            {
                img_vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + player.vip_level.ToString());
            }
            // The level row is only switched on here. For level 0 or less, its parent keeps
            // whatever active state it already had.
            if (player.level > 0)
            {
                txt_level.transform.parent.gameObject.SetActive(true);
                txt_level.text = "Lv." + player.level.ToString();
            }
            txt_location.text = player.city;
            // Gold is in thousandths, so 2000 reads 2.00.
            txt_gold.text = (player.gold / 1000.0f).ToString("#0.00");
        }
        
    }
}
