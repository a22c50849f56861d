/*
 * One room card in the room scroll view. RefreshChildData stores the Room, joins it at once when
 * the game has exactly one room, and picks a background sprite from the game id and this item's
 * index. The join button compares the player's money with the room minimum, and a recharge prompt
 * appears when money is short. Clicking also moves the guide state from 2 to 3 and saves it in
 * PlayerPrefs.
 */
using UnityEngine.UI;
using UnityEngine;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Event;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using LuaFramework;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Module.EldatoHall.HallErJiUi
{
    public class RoomItem : ViewItem
    {
        public Button BtnJoin;
        private Room _myRoom;
        private Image _bgImage;

        public override void OnReceived(bool isMine)
        {

        }

        private void Awake()
        {
            // Caches the button's Image for OnStart and SetRoomImageInfo to use.
            _bgImage = BtnJoin.GetComponent<Image>();
        }
        protected override void OnStart()
        {
            BtnJoin.onClick.AddListener(OnJoinGame);
            
            // Fixed card size. SetNativeSize in SetRoomImageInfo sets the image to the sprite's
            // own size when a sprite is found.
            _bgImage.rectTransform.sizeDelta = new Vector2(264,370);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            _myRoom = (Room) data;
            // Auto-join runs during data refresh, before any click.
            AutoJoinRoom();
            SetRoomImageInfo();
        }

        /// <summary>
        /// 设置房间的子游戏图片信息
        /// </summary>
        private void SetRoomImageInfo()
        {
            Sprite subRoomImage = null;
            // The sprite path is the folder plus a per-game prefix plus ViewItemIndex; for example
            // ZhaJinHua at index 2 loads ".../zjh2". Cases with a bare break, and any id not
            // listed, leave the sprite null.
            switch ((GameRoomType)EldatoHallManager.Instance.LastSelectGame.id)
            {
                case GameRoomType.BaiRenNiuNiu:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/bairenniuniu" + ViewItemIndex);
                    break;
                case GameRoomType.MingPaiNiuNiu:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/qznn" + ViewItemIndex);
                    break; 
                case GameRoomType.BuYu:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/fish_game_pass_" + ViewItemIndex);
                    break; 
                case GameRoomType.QiangZhuangNiuNiu:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/niuniu" + ViewItemIndex);
                    break; 
                case GameRoomType.ZhaJinHua:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/zjh" + ViewItemIndex);
                    break; 
                case GameRoomType.Tgpd:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/TGPD" + ViewItemIndex);
                    break; 
                case GameRoomType.ErRenMaJiang:
                    if (AppConst.GetExternalNetwork)
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/errenmajiang" + ViewItemIndex);
                    }
                    else
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/errenmajiang" + ViewItemIndex);
                    }
                    break;
                case GameRoomType.QiangHongBao:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/qhb" + ViewItemIndex);
                    break;
                case GameRoomType.PaoDeKuai:
                    if (AppConst.GetExternalNetwork)
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/pdk_bg" + ViewItemIndex);
                    }
                    else
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/pdk_bg" + ViewItemIndex);
                    }
                    break;
                case GameRoomType.DouDiZhu:
                    if (AppConst.GetExternalNetwork)
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/ddz_bg" + ViewItemIndex);
                    }
                    else
                    {
                        subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/ddz_bg" + ViewItemIndex);
                    }

                    break;
                case GameRoomType.Dzpk:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/dzpk" + ViewItemIndex);
                    break;
                case GameRoomType.BlackJack:
                    subRoomImage = ResourceManager.LoadABSprite("Common/Module/EldatoErJi/Image/blackJack" + ViewItemIndex);
                    break;
                case GameRoomType.LongHuDou13:
                    break;
                case GameRoomType.SiRenLaDeng:
                    break;
                case GameRoomType.HongHei:
                    break;
                case GameRoomType.Bsdh:
                    break;
                case GameRoomType.LKHB:
                    break;
                case GameRoomType.Bzzw:
                    break;
                case GameRoomType.BaiJiaLe:
                    break;
                case GameRoomType.LanmelinShenDao:
                    break;
            }

            // With no sprite, the prefab's existing image and the size set in OnStart stay as they
            // are.
            if (subRoomImage != null)
            {
                _bgImage.sprite = subRoomImage;
                _bgImage.SetNativeSize();
            }
        }

        /// <summary>
        /// 自动加入房间
        /// </summary>
        private void AutoJoinRoom()
        {
            // With exactly one room the player is sent straight in. With two or more rooms the
            // player picks one.
            if ((AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.room).Length == 1)
            {
                AlwaySingle<EldatoHallManager>.Instance.SendJoinGame(_myRoom);
            }
        }

        private void OnJoinGame()
        {
            // goldMin is divided by 1000 to compare with Money in yuan; for example, goldMin 5000
            // needs Money of at least 5.
            float roomDoubt = _myRoom.goldMin / 1000f;
            if (CommonManager.Money < roomDoubt) // 房间最小比赛积分 单位元
            {
                // Confirming the dialog leads to the recharge screen. Cancelling does nothing
                // further.
                UGUITool.ShowDoubleMessage("当前房间需要" + roomDoubt +"元才可进入，是否立刻充值？", () =>
                {
                    AlwaySingle<EldatoHallManager>.Instance.GotoChongZhi();
                });
            }
            else
            {
                AlwaySingle<EldatoHallManager>.Instance.SendJoinGame(_myRoom);
                
            }
            
            // 进入房间就算退出引导了
            if (AlwaySingle<YueRuMananger>.Instance.MyYinDaoState == 2)
            {
                AlwaySingle<YueRuMananger>.Instance.MyYinDaoState = 3;
                PlayerPrefs.SetInt("MyYinDaoStateKey", 3);
                PlayerPrefs.Save();
                Debug.Log("引导Step： " + AlwaySingle<YueRuMananger>.Instance.MyYinDaoState);
            }
        }
    }
}
