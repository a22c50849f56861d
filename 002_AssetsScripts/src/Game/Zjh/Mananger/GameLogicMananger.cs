/*
 * Drives the Zjh table's view side. On init it restarts, registers the table's panel prefabs and
 * creates the panels that stay open. The game flow then calls in to seat players, show result and
 * countdown overlays, animate chips, and pass state changes on to the panels. Server seat numbers
 * are absolute stations, so each position lookup first maps them with ChairNoToNewCoordinate into
 * slots relative to the local player, and the same slot indexes NodeMoney and MyCardPlayers. Most
 * setters only hand their argument to simpleDispatch under a fixed string key.
 */
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Zjh.View;
using Assets.Scripts.Core.UI;
using Assets.Scripts.NetWork.SDModel;
using System;
using UnityEngine;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Module.Common.Manager;

namespace Assets.Scripts.Game.Zjh.Mananger
{
    /// <summary>
    /// Payload that AddMoney forwards unchanged under the "SetMoneyOutPos" key.
    /// </summary>
    public class PlayerSetMoneyData
    {
        /// <summary>
        /// 是否发送协议
        /// </summary>
        public bool IsSend;

        /// <summary>
        /// 下注位置
        /// </summary>
        public int Position;

        /// <summary>
        /// 下注类型
        /// </summary>
        public MoneyTppe Type;
    }

    /// <summary>
    /// Shared payload for MostPlayerState and CardTypeState, which send it under different keys.
    /// </summary>
    public class PlayerSetDieState
    {
        /// <summary>
        /// 手牌位置
        /// </summary>
        public int Position;

        /// <summary>
        /// 状态
        /// </summary>
        public HeadState State;

        /// <summary>
        /// 弃牌出现句柄
        /// </summary>
        public string DieHelp;
    }

    public class GameLogicMananger : GameSingle<GameLogicMananger>
    {
        protected override void Init()
        {
            // Registration runs here so the static panels exist before InitPlayerInfo,
            // SetBoomPlayerToPlayer or PlayerAllAddMoney fetch them with GetStaticPanel.
            InitRegister();
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// Unity focus callback: regaining focus asks GameMananger to send the room info again,
        /// while losing focus only logs.
        /// </summary>
        private void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                GameSingle<GameMananger>.Instance.SendRoomInfo();
                GameDebug.LogYellow("----切换屏幕重连");
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }

        protected override void Update()
        {
            base.Update();
        }

        public void InitRegister()
        {
            Restart();
            // Six prefabs are registered by path, but only four are created as static panels
            // below; ZjhTxPanel is opened on demand through AddMaxPanel in ShowTxToType.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ZjhPanel>(typeof(ZjhPanel), "Game/ZJH/Prefabs/ZjhPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel), "Game/ZJH/Prefabs/ZjhPlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel), "Game/ZJH/Prefabs/ZjhCardPlayer");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel), "Game/ZJH/Prefabs/ZjhMoneyPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ZjhTxPanel>(typeof(ZjhTxPanel), "Game/ZJH/Prefabs/ZjhTxPanel");

            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZjhPanel>(typeof(ZjhPanel));
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel));
        }

        /// <summary>
        /// 玩家信息初始化
        /// </summary>
        /// <param name="role"></param>
        /// <param name="myStation"></param>
        public void InitPlayerInfo(PlayerBase[] role, int myStation)
        {
            var panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            // GameStart is called before UpdateUser fills the seats from role relative to
            // myStation.
            panel.GameStart();
            panel.UpdateUser(role, true, myStation);
        }

        public void ShowTxToType(TxEnum type, float time)
        {
            // AddMaxPanel opens the overlay on every call; the win and lose cases run the
            // countdown with its number hidden, while Timer shows it.
            var panel = AlwaySingle<NuiManager>.Instance.AddMaxPanel<ZjhTxPanel>(typeof(ZjhTxPanel));
            switch (type)
            {
                case TxEnum.LoseTimer:
                    panel.SetLoseAnimation();
                    panel.SetDaoJiShi(time, false);
                    break;

                case TxEnum.WinTimer:
                    panel.SetWinAnimation();
                    panel.SetDaoJiShi(time, false);
                    break;

                case TxEnum.Timer:
                    panel.SetDaoJiShi(time, true);
                    break;
                case TxEnum.LeaveTime:
                    // SetOpenBtn stops all of the panel's coroutines, so the countdown just
                    // started here, which would remove the panel, is replaced by one that sends an
                    // exit-game request instead.
                    panel.SetDaoJiShi(time, true);
                    panel.SetOpenBtn(time);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 爆炸玩家到玩家身上
        /// </summary>
        public void SetBoomPlayerToPlayer( int startPos,int endPos)
        {
            ZjhMoneyPanel panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel));

            // Both stations become relative slots so they can index NodeMoney; with MyStation 3,
            // station 1 maps to (1+5-3)%5 = 3.
            var startChairId = ChairNoToNewCoordinate(startPos, GameSingle<GameMananger>.Instance.MyStation);
            var endChairId = ChairNoToNewCoordinate(endPos, GameSingle<GameMananger>.Instance.MyStation);

            var startPositon = panel.NodeMoney[startChairId].transform.localPosition;
            var endPostion = panel.NodeMoney[endChairId].transform.localPosition;
            GameSingle<ADDMoneyAmt>.Instance.PlayerBulletPosToPos(startPositon, endPostion, AlwaySingle<NuiManager>.Instance.NuiRoot);
        }

        /// <summary>
        /// 添加钱币
        /// </summary>
        /// <param name="pos"></param>
        public void AddMoney(PlayerSetMoneyData pos)
        {
            simpleDispatch("SetMoneyOutPos", pos);
        }

        /// <summary>
        /// 清除玩家所有钱数
        /// </summary>
        /// <param name="pos"></param>
        public void ClearAllMoneyToPalyer(int pos)
        {
            simpleDispatch("SetClearAllMoney", pos);
        }

        /// <summary>
        /// 最大弃牌状态
        /// </summary>
        /// <param name="state"></param>
        public void MostPlayerState(PlayerSetDieState state)
        {
            simpleDispatch("SetMostDieState", state);
        }

        /// <summary>
        /// 设置3张牌的类型
        /// </summary>
        /// <param name="state"></param>
        public void CardTypeState(PlayerSetDieState state)
        {
            simpleDispatch("SetMostCardTypeState", state);
        }

        /// <summary>
        /// 设置游戏背景旋转状态
        /// </summary>
        /// <param name="state"></param>
        public void SetStartZjhBgStateEnum(ZjhBgStateEnum state)
        {
            simpleDispatch("SetZjhBgStateEnum", state);
        }

        /// <summary>
        /// 设置玩家的状态
        /// </summary>
        /// <param name="state"></param>
        public void SetMostHeadState(MostHeadState state)
        {
            simpleDispatch("SetZjhHeadState", state);
        }

        /// <summary>
        /// 设置比牌状态
        /// </summary>
        /// <param name="state"></param>
        public void SetBiPaiState(bool state)
        {
            // The flag is stored on GameMananger before dispatching, so it already holds the new
            // value when the dispatch runs.
            GameSingle<GameMananger>.Instance.IsBiPaiState = state;
            simpleDispatch("SetBiPaiState", state);
        }

        /// <summary>
        /// 玩家全部加钱
        /// </summary>
        /// <param name="outpos"></param>
        /// <param name="moneyAdd"></param>
        public void PlayerAllAddMoney(int outpos,long moneyAdd)
        {
            ZjhMoneyPanel zjhMoneyPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel));
            ZjhCardPlayerPanel cardPlayer = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            var roleinfo = GameSingle<GameMananger>.Instance.MyRoleInfo;

            // Walks every player in MyRoleInfo; the one whose station equals outpos plays a gain,
            // every other player a loss.
            for (int i = 0; i < roleinfo.Count; i++)
            {
                var player = roleinfo[i];

                var chairId = ChairNoToNewCoordinate(player.station, GameSingle<GameMananger>.Instance.MyStation);

                //下注人 , 下的钱数
                if (outpos == player.station)
                {
                    // Amounts are shown in thousands: moneyAdd 25000 displays as 25.
                    var m = moneyAdd/1000f;
                    GameSingle<ADDMoneyAmt>.Instance.PlayAmt(zjhMoneyPanel.NodeMoney[chairId].transform, m,3, () =>
                    {
                        GameSingle<ZjhAudioMananger>.Instance.ZjhAudio(true, ZjhAudioEnum.ShanSuo);
                    });
                }
                else
                {
                    // A loser's amount is their own MyMoney on the card panel, read at the same
                    // relative slot as the money node; both branches pass a callback that plays
                    // the ShanSuo sound.
                    var m = cardPlayer.MyCardPlayers[chairId].MyMoney/1000f;
                    GameSingle<ADDMoneyAmt>.Instance.PlayAmt(zjhMoneyPanel.NodeMoney[chairId].transform, -m,3, () =>
                    {
                        GameSingle<ZjhAudioMananger>.Instance.ZjhAudio(true, ZjhAudioEnum.ShanSuo);
                    });
                }
            }
        }

        /// <summary>
        /// Index 0..3 maps to Money1, Money5, Money10 and Money50; any other index, negatives
        /// included, falls back to Money1.
        /// </summary>
        public MoneyTppe IndexToMoneyTppe(int index)
        {
            if (index == 0)
            {
                return MoneyTppe.Money1;
            }
            else if (index == 1)
            {
                return MoneyTppe.Money5;
            }
            else if (index == 2)
            {
                return MoneyTppe.Money10;
            }
            else if (index == 3)
            {
                return MoneyTppe.Money50;
            }

            return MoneyTppe.Money1;
        }

        /// <summary>
        /// 打牌的玩家位置转换新坐标
        /// </summary>
        /// <param name="station"></param>
        /// <param name="myChairNo"></param>
        /// <returns></returns>
        public int ChairNoToNewCoordinate(int station, int myChairNo)
        {
            // Rotates stations on a five-seat table so the local player is slot 0: station 1 with
            // myChairNo 3 gives 3, and station 4 gives 1. Adding 5 keeps the result non-negative
            // only while both values lie in 0..4.
            return (station + 5 - myChairNo) % 5;
        }



        public int GetMyChairId(ZjhPosStatus[] status)
        {
            // Returns the pos of the first entry whose roldId equals the logged-in user's id.
            var myInfo = CommonManager.UserId;
            for (int i = 0; i < status.Length; i++) {
                if (status[i].roldId == myInfo) {
                    return status[i].pos;
                }
            }

            // The not-found case also returns 0, which matches a real seat 0.
            GameDebug.LogRed("没有找到自己的座位号");
            return 0;
        }

        /// <summary>
        /// 根据用户id写入座位号
        /// </summary>
        /// <param name="players"></param>
        /// <param name="status"></param>
        public void WritePlayerBasePos(PlayerBase[] players,ZjhPosStatus[] status)
        {
            // Each player takes the pos of the first status with the same id; players without a
            // match keep their previous station.
            foreach (var player in players)
            {
                foreach (var stat in status)
                {
                    if (player.roleId == stat.roldId)
                    {
                        player.station = stat.pos;
                        break;
                    }
                }
            }
        }
    }
}
