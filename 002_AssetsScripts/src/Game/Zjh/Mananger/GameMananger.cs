/*
 * Drives the client side of a Zjh card table. It subscribes to ten server messages, keeps the list
 * of seated roles and the local seat's flags, and turns each message into calls on
 * GameLogicMananger and the table panels. Every server chair number is mapped to a screen seat
 * with ChairNoToNewCoordinate against MyStation, so MyStation must be set from the enter-game
 * reply before seats are drawn. A round runs from the timer message, through the start message
 * (antes and dealing), per-action broadcasts and card comparisons, to end-of-match settlement. A
 * reconnect instead rebuilds bets, open cards and fold states from the enter-game reply, and
 * EveryInitGame wipes tweens, coroutines, chips and cards before a fresh table or round is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Zjh.View;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using foundation;
using UnityEngine;
using static GameDebug;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Game.Zjh.Mananger
{
    /// <summary>
    /// Singleton table controller. Init registers the message handlers and requests room data,
    /// OnReset removes the same handlers, and the unqualified StartCoroutine and StopAllCoroutines
    /// calls come from the base class.
    /// </summary>
    public class GameMananger : GameSingle<GameMananger>
    {
        /// <summary>
        /// Roles at the table. It is replaced by SendRoomInfo and by the enter-game reply, grows
        /// when a role joins and shrinks when one leaves, and lookups scan it linearly by station
        /// or roleId.
        /// </summary>
        private List<PlayerBase> _myRoleInfo;
        /// <summary>
        /// Current betting round, taken from the last action broadcast. SetMySelectBtn offers
        /// KanPai once it reaches 2 while the cards are unseen.
        /// </summary>
        public int MyRotation = 1;
        /// <summary>
        /// Local player's server chair number and the reference seat for every
        /// ChairNoToNewCoordinate call; chair numbers given to MoneyChange and SetMostPlayerWatch
        /// are compared against it directly.
        /// </summary>
        public int MyStation;
        /// <summary>
        /// Last desk state set by the server or a round message; SendExitGame reads it to decide
        /// whether to ask for confirmation.
        /// </summary>
        public DeskState MyDeskState;
        /// <summary>
        /// Set once the local chair folds, loses or is marked watching. While set, SetMySelectBtn
        /// clears the action buttons and SendExitGame leaves without confirmation; BackZjhPBInt
        /// clears it for the next round.
        /// </summary>
        public bool MyIsDie;
        public bool IsBiPaiState;
        /// <summary>
        /// Chooses the DaoDi button over FallowChips; it is restored from isGenDaoDi on reconnect
        /// and cleared by BackZjhPBInt.
        /// </summary>
        public bool IsGenDaoDiState;
        /// <summary>
        /// While false, a leave broadcast for the local chair shows the leave countdown instead of
        /// removing the role.
        /// </summary>
        public bool MyExit;
        /// <summary>
        /// Set by any hand reveal through AllMostPlayerChangeCard, and while set it stops the
        /// round-based KanPai button from being added.
        /// </summary>
        private bool _isLookCard;
        /// <summary>
        /// Number of chairs that EveryInitGame resets, chairs 0 to MaxPlayer - 1.
        /// </summary>
        public int MaxPlayer = 5;

        public List<PlayerBase> MyRoleInfo
        {
            get { return _myRoleInfo; }
            private set { _myRoleInfo = value; }
        }

        /// <summary>
        /// Handlers are registered before SendRoomInfo, so the room reply already has a listener
        /// when it is dispatched.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBZJHEnterGameRs>(BackPBZJHEnterGameRs, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBSynTBEnterGame>(BackPBSynTBEnterGame, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBSynPlayerLeave>(BackPBSynPlayerLeave, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBZJStart>(BackPBZJStart, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<SynOptRs>(BackSynOptRs, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBZJHSynEndMatch>(BackPBZJHSynEndMatch, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<ZjhPBInt>(BackZjhPBInt, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBSynReady>(BackPBSynReady, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<PBLookCardRs>(BackPBLookCardRs, 0);
            AlwaySingle<EventManager>.Instance
                .AddVoEventListener<OptCompCard>(BackOptCompCard, 0);
            SendRoomInfo();
        }

        /// <summary>
        /// Removes exactly the ten handlers Init added. A handler added to Init needs a matching
        /// removal here, or it stays subscribed after reset.
        /// </summary>
        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBZJHEnterGameRs>(BackPBZJHEnterGameRs);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBSynTBEnterGame>(BackPBSynTBEnterGame);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBSynPlayerLeave>(BackPBSynPlayerLeave);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBZJStart>(BackPBZJStart);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<SynOptRs>(BackSynOptRs);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBZJHSynEndMatch>(BackPBZJHSynEndMatch);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<ZjhPBInt>(BackZjhPBInt);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBSynReady>(BackPBSynReady);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<PBLookCardRs>(BackPBLookCardRs);
            AlwaySingle<EventManager>.Instance
                .RemoveVoEventListener<OptCompCard>(BackOptCompCard);
        }

        /// <summary>
        /// Starts a fresh role list before asking the server for room data with a bare command
        /// packet.
        /// </summary>
        public void SendRoomInfo()
        {
            MyRoleInfo = new List<PlayerBase>();
            LogRed("请求房间信息");
            var packet = new CPacket
            {
                cmd = 1000
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// View seat 0 is read as the local player. A dead seat leaves at once, and a non-watching
        /// player during SendCard or Gaming gets a confirm dialog whose accept button sends the
        /// exit. Every other case exits directly.
        /// </summary>
        public void SendExitGame()
        {
            var my = GetPlayerAtViewPos(0);
            if (MyIsDie)
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                return;
            }
            else
            {
                // && binds tighter than ||, so this reads as (Gaming and not watching) or
                // (SendCard and not watching).
                if (MyDeskState == DeskState.Gaming && !my.isWatch || MyDeskState == DeskState.SendCard && !my.isWatch)
                {
                    UGUITool.ShowDoubleMessage(
                        "当前游戏已经开始，如果没有自动跟注，退出游戏系统会自动帮你弃牌，确定退出游戏吗？",
                        () => { AlwaySingle<EldatoHallManager>.Instance.SendExitGame(); });
                }
                else
                {
                    AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                }
            }

            LogRed("请求退出游戏");
        }

        /// <summary>
        /// Copies the option pair into the game's own packet type before sending. Nothing local
        /// changes until the server broadcasts the result, which BackSynOptRs handles.
        /// </summary>
        public void SendOptRq(PBPairInt data)
        {
            LogError("发送操作类型： " + data.key + "值： " + data.value);
            var packet = new ZjhPBPairInt
            {
                key = data.key, value = data.value
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// Handles a card comparison. compInfo must hold at least two entries: entry 0 gives the
        /// first chair and the result, and entry 1 gives the second chair. A result of 1 means the
        /// first chair won, and any other value counts as its loss.
        /// </summary>
        private void BackOptCompCard(EventX obj)
        {
            var packet = (OptCompCard) obj.mData;
            var compInfo = packet.compInfo.pbList;
            var p1Id = compInfo[0].key;
            var result = compInfo[0].value;
            var p2Id = compInfo[1].key;
            var p1Pos = GameSingle<GameLogicMananger>.Instance.
                ChairNoToNewCoordinate((int) p1Id, MyStation);
            var p2Pos = GameSingle<GameLogicMananger>.Instance.
                ChairNoToNewCoordinate((int) p2Id, MyStation);
            LogYellow("測試比牌玩家   玩家 1 : " + p1Pos + "  玩家 2 :" + p2Pos);
            var loseId = 0;
            AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            // The two branches pass the winner's chair first to SetBoomPlayerToPlayer. For
            // example, with first chair 2, second chair 4 and result 0, the call gets (4, 2) and
            // chair 2 becomes loseId.
            if (result == 1)
            {
                LogYellow("第一個玩家贏了!!!!");

                GameSingle<GameLogicMananger>.Instance.SetBoomPlayerToPlayer((int)p1Id, (int)p2Id);
                // Marking the loser watching also sets MyIsDie when the loser is the local chair.
                SetMostPlayerWatch((int) p2Id, true);
                loseId = (int) p2Id;
            }
            else
            {
                GameSingle<GameLogicMananger>.Instance.SetBoomPlayerToPlayer((int) p2Id, (int) p1Id);
                SetMostPlayerWatch((int) p1Id, true);
                loseId = (int) p1Id;
            }

            var outPos = GameSingle<GameLogicMananger>.Instance
                .ChairNoToNewCoordinate(packet.mainPos, MyStation);
            var losePos = GameSingle<GameLogicMananger>.Instance
                .ChairNoToNewCoordinate(loseId, MyStation);
            LogRed("玩家视图座位： " + p1Pos + " |玩家视图座位： " + p2Pos + " 比牌，" + losePos + " 失败");
            // The initiating chair from mainPos shows the BiPai head state, while the losing seat
            // is set to TaoTai.
            GameSingle<GameLogicMananger>.Instance.SetMostHeadState
            (new MostHeadState
            {
                OutPos = outPos,
                MyHeadState = HeadState.BiPai
            });
            GameSingle<GameLogicMananger>.Instance.MostPlayerState
            (new PlayerSetDieState
            {
                Position = losePos,
                State = HeadState.TaoTai
            });
        }

        /// <summary>
        /// Settles a round. result.value is the winning chair and result.key is added to that
        /// chair's gold and to the seat displays. The pot chips are then gathered to the winner's
        /// view seat, and every hand in handCard is turned face up without animation.
        /// </summary>
        private void BackPBZJHSynEndMatch(EventX obj)
        {
            var packet = (PBZJHSynEndMatch) obj.mData;
            var winPos = GameSingle<GameLogicMananger>.Instance.
                ChairNoToNewCoordinate(packet.result.value, MyStation);

            MoneyChange(packet.result.value, packet.result.key);
            GameSingle<GameLogicMananger>.Instance.PlayerAllAddMoney(packet.result.value, packet.result.key);
            GameSingle<GameLogicMananger>.Instance.ClearAllMoneyToPalyer(winPos);
            AllMostPlayerChangeCard(packet.handCard, false);
            var panel = AlwaySingle<NuiManager>.Instance.
                GetStaticPanel<ZjhPanel>(typeof(ZjhPanel));
            panel.SetSelectBtn(null);
            RemovePlayerTimer();
            var my = GetPlayerAtViewPos(0);
            if (my != null)
            {
                // Watchers get no win or lose effect; the effect choice compares the winning chair
                // with MyStation.
                if (!my.isWatch)
                {
                    GameSingle<GameLogicMananger>.Instance.ShowTxToType
                        (packet.result.value == MyStation ? TxEnum.Win : TxEnum.LoseGame, 3f);
                }
            }

            GameSingle<GameLogicMananger>.Instance.SetBiPaiState(false);
            // Every chair is cleared from watching. SetMostPlayerWatch sets MyIsDie for the local
            // chair whatever isWatch is, so the local seat stays flagged until BackZjhPBInt resets
            // it.
            foreach (var p in MyRoleInfo)
            {
                SetMostPlayerWatch(p.station, false);
            }

            GameSingle<GameLogicMananger>.Instance.CardTypeState(new PlayerSetDieState
            {
                DieHelp = null,
                Position = 0
            });
            // The desk stays Ending until a later timer or start message moves it on.
            MyDeskState = DeskState.Ending;
            Log("小局结算");
        }

        /// <summary>
        /// Clears the turn timer, then clears the watching mark of each role whose roleId matches
        /// readyRole.key, both in the role data and on the panel.
        /// </summary>
        private void BackPBSynReady(EventX obj)
        {
            var packet = (PBSynReady)obj.mData;
            RemovePlayerTimer();
            foreach (var role in from p in MyRoleInfo let role = p where role.roleId == packet.readyRole.key select role)
            {
                role.isWatch = false;
                AlwaySingle<NuiManager>.Instance
                    .GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel))
                    .SetIsWatch(role.station, false);
                LogRed("玩家准备： " + role.station);
            }

        }

        /// <summary>
        /// Shows the timer effect with packet.value and resets the fold, compare, follow-to-end and
        /// looked-at flags, so the next button list starts from round defaults. MyRotation is left
        /// as it is.
        /// </summary>
        private void BackZjhPBInt(EventX obj)
        {
            var packet = (ZjhPBInt)obj.mData;
            GameSingle<GameLogicMananger>.Instance.ShowTxToType(TxEnum.Timer, packet.value);
            MyIsDie = false;
            IsBiPaiState = false;
            IsGenDaoDiState = false;
            _isLookCard = false;
            GameSingle<GameLogicMananger>.Instance.CardTypeState(new PlayerSetDieState
            {
                DieHelp = null,
                Position = 0
            });
            MyDeskState = DeskState.Timer;
        }

        /// <summary>
        /// EveryInitGame runs first so that tweens and coroutines from the previous round cannot
        /// touch the new one. Then every role antes baseScore, cards are dealt after a short delay,
        /// and the first actor's buttons are built with no server option list.
        /// </summary>
        private void BackPBZJStart(EventX obj)
        {
            LogRed("开始游戏 + 投钱动画 + 发牌 + 显示第一个玩家出牌");
            EveryInitGame();
            var packet = (PBZJStart) obj.mData;
            StartAllPlayerSendMoney(packet);
            SetMySelectBtn(packet.firstOut, null);
            MyDeskState = DeskState.Gaming;
        }

        /// <summary>
        /// opt.one is the acting chair, opt.two its HeadState and opt.three the amount. When the
        /// panel reports that chair as watching, only the timer and buttons move on. Otherwise the
        /// round counter is updated first, because SetMySelectBtn reads it, and then the action is
        /// played out.
        /// </summary>
        private void BackSynOptRs(EventX obj)
        {
            var packet = (SynOptRs) obj.mData;

            var pos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate
                (packet.opt.one, MyStation);
            LogRed("广播：玩家 " + packet.opt.one + " 进行了操作");
            LogRed("广播：玩家視圖位置 " + pos + " 进行了操作");
            var zjhPlayerPanel = AlwaySingle<NuiManager>.Instance.
                GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            LogRed("广播：玩家當前觀戰狀態 " + zjhPlayerPanel.GetIsWatch(packet.opt.one));
            if (zjhPlayerPanel.GetIsWatch(packet.opt.one))
            {
                RemovePlayerTimer();
                SetMostPlayerTimer(packet.curOptPos);
                SetMySelectBtn(packet.curOptPos, packet.canOpt);
            }
            else
            {
                MyRotation = packet.curRound;
                SetMySelectBtn(packet.curOptPos, packet.canOpt);
                SetMostPlayerTimer(packet.curOptPos);
                SetGamePlayerPerformance(packet.opt.one,
                    (HeadState)packet.opt.two, packet.opt.three);
            }


        }

        /// <summary>
        /// Full table load on entry or reconnect. The list is rebuilt and the table wiped before
        /// MyStation is read. MyStation is set before InitPlayerInfo and SetDeskState because both
        /// map chairs to view seats through it.
        /// </summary>
        private void BackPBZJHEnterGameRs(EventX obj)
        {
            LogRed("初始化：得到房间信息");
            var packet = (PBZJHEnterGameRs) obj.mData;
            MyRoleInfo = new List<PlayerBase>();
            EveryInitGame();
            MyStation = GameSingle<GameLogicMananger>.Instance.GetMyChairId(packet.dataInfo);
            GameSingle<GameLogicMananger>.Instance.WritePlayerBasePos(packet.role, packet.dataInfo);
            MyRoleInfo.AddRange(packet.role);
            GameSingle<GameLogicMananger>.Instance.InitPlayerInfo(packet.role, MyStation);
            SetDeskState((DeskState)packet.deskState, packet);
        }

        /// <summary>
        /// A new role joins. Its station is taken from packet.pos before it is stored, then only
        /// that role is redrawn and its watching mark applied.
        /// </summary>
        private void BackPBSynTBEnterGame(EventX obj)
        {
            var packet = (PBSynTBEnterGame) obj.mData;
            packet.role.station = packet.pos;
            var role = new PlayerBase[]
            {
                packet.role
            };
            // The role is in the list before the redraw, so later lookups by chair or roleId find
            // it.
            MyRoleInfo.Add(packet.role);
            var panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            panel.UpdateUser(role, false, MyStation);
            panel.SetIsWatch(packet.pos, packet.role.isWatch);
        }

        /// <summary>
        /// roleLeave.one is the roleId, two the chair, and three is passed through to the panel's
        /// leave display. An unknown roleId is logged and ignored, so RemoveRole below cannot throw
        /// here.
        /// </summary>
        private void BackPBSynPlayerLeave(EventX obj)
        {
            var packet = (PBSynPlayerLeave) obj.mData;
            LogRed("玩家退出：" + packet.roleLeave.one + "座位号：" + packet.roleLeave.two);
            var p = MyRoleInfo.FirstOrDefault(player => player.roleId == packet.roleLeave.one);
            if (p == null)
            {
                LogRed("没有这个Id的玩家，退出失败");
                return;
            }

            // The local chair keeps its role while MyExit is false; only the leave countdown
            // effect is shown.
            if (MyStation == packet.roleLeave.two && !MyExit)
            {
                GameSingle<GameLogicMananger>.Instance.ShowTxToType(TxEnum.LeaveTime, 5);
                return;
            }
            // The chair is read before RemoveRole drops the role, because the panel and the seat
            // reset still need it.
            var pos = p.station;
            RemoveRole(packet.roleLeave.one);
            AlwaySingle<NuiManager>.Instance
                .GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel))
                .PlayerLeave(pos, packet.roleLeave.three);
            MostPlayerInit(pos);
        }

        /// <summary>
        /// Reveals the single hand in the reply, which also sets _isLookCard.
        /// </summary>
        private void BackPBLookCardRs(EventX obj)
        {
            var packet = (PBLookCardRs) obj.mData;
            AllMostPlayerChangeCard(new[] { packet.result});
        }

        
        /// <summary>
        /// Sets the desk state and redraws the background for it, after destroying any object named
        /// ZjhTxPanel in the scene. Timer, SendCard and Gaming read rest, so those states need the
        /// enter-game packet; EveryInitGame passes the enum's default value without one.
        /// </summary>
        public void SetDeskState(DeskState packet, PBZJHEnterGameRs rest = null)
        {
            MyDeskState = packet;
            var root = GameObject.Find("ZjhTxPanel");
            if (root != null) Object.Destroy(root);
            LogGame("桌子游戏状态：" + MyDeskState);
            switch (MyDeskState)
            {
                case DeskState.WaitReady:
                    GameSingle<GameLogicMananger>
                        .Instance.SetStartZjhBgStateEnum(ZjhBgStateEnum.WaitOther);
                    break;
                case DeskState.Timer:
                    GameSingle<GameLogicMananger>
                        .Instance.ShowTxToType(TxEnum.Timer, rest.deskTime);
                    GameSingle<GameLogicMananger>
                        .Instance.SetStartZjhBgStateEnum(ZjhBgStateEnum.WaitNext);
                    break;
                // Both dealt states rebuild the table from the reconnect data in the same way.
                case DeskState.SendCard:
                    RestAllPlayer(rest);
                    break;
                case DeskState.Gaming:
                    RestAllPlayer(rest);
                    break;
                case DeskState.Ending:
                    GameSingle<GameLogicMananger>
                        .Instance.SetStartZjhBgStateEnum(ZjhBgStateEnum.WaitNext);
                    break;
                // Any state without its own case closes the background.
                default:
                    GameSingle<GameLogicMananger>
                        .Instance.SetStartZjhBgStateEnum(ZjhBgStateEnum.Close);
                    break;
            }
        }

        /// <summary>
        /// Reconnect rebuild. The turn timer starts with the remaining deskTime, placeholder cards
        /// are dealt at once, and the current actor's buttons are built. Then each role is matched
        /// to its dataInfo entry by chair, and its bet, open cards, fold and loss are replayed.
        /// </summary>
        private void RestAllPlayer(PBZJHEnterGameRs rest)
        {
            var dataInfo = rest.dataInfo;
            var handCards = rest.handCards;
            LogYellow("重连手牌长度： " + handCards.Length);
            SetMostPlayerTimer(rest.curOptPos, false, rest.deskTime);
            SendCards();
            SetMySelectBtn(rest.curOptPos, rest.canOpt);
            for (var i = 0; i < MyRoleInfo.Count; i++)
            {
                var player = MyRoleInfo[i];
                // Each role uses the first dataInfo entry with its chair; every path through the
                // body after a match ends in a break.
                for (var j = 0; j < dataInfo.Length; j++)
                {
                    var dataInfoPack = dataInfo[j];
                    if (player.station != dataInfoPack.pos) continue;
                    LogYellow("座位号： " + player.station + "玩家状态弃牌： " + dataInfoPack.isGiveUp);
                    var outPos = GameSingle<GameLogicMananger>.Instance
                        .ChairNoToNewCoordinate(player.station, MyStation);
                    // bet is broken into chip images in raw units. For example, a bet of 25000
                    // is drawn as one 20 chip and one 5 chip, placed with no fly animation.
                    AddManyMoney(outPos, dataInfoPack.bet, false);
                    if (dataInfoPack.isOpen)
                    {
                        // Only the first hand card for the chair is used. The local hand is turned
                        // face up, while other seats only get the KanPai state and their cards are
                        // not revealed.
                        foreach (var hanCard in from hanCard in handCards
                                                where hanCard.roleInfo.value == player.station
                                                select hanCard)
                        {
                            if (player.station == MyStation)
                            {
                                AllMostPlayerChangeCard(new[] { hanCard }, false);
                            }
                            else
                            {
                                GameSingle<GameLogicMananger>.Instance.MostPlayerState
                                (new PlayerSetDieState
                                {
                                    Position = outPos,
                                    State = HeadState.KanPai
                                });
                            }
                            LogYellow("重连： 位置" + dataInfoPack.pos + "看牌");
                            break;
                        }
                    }

                    // A fold and a loss can both be replayed for one chair. Each marks the seat
                    // watching, which also sets MyIsDie for the local chair.
                    if (dataInfoPack.isGiveUp)
                    {
                        GameSingle<GameLogicMananger>.Instance.MostPlayerState
                        (new PlayerSetDieState
                        {
                            Position = outPos,
                            State = HeadState.QiPai
                        });
                        SetMostPlayerWatch(player.station,true);
                        if (player.station == MyStation)
                        {
                            SetMySelectNull(MyStation);
                        }
                    }

                    if (dataInfoPack.isLose)
                    {
                        GameSingle<GameLogicMananger>.Instance.MostPlayerState
                        (new PlayerSetDieState
                        {
                            Position = outPos,
                            State = HeadState.TaoTai
                        });
                        SetMostPlayerWatch(player.station, true);
                    }

                    // Follow-to-end is restored only for the local chair, where an isGenDaoDi of 1
                    // means on.
                    if (player.station == MyStation)
                    {
                        IsGenDaoDiState = dataInfoPack.isGenDaoDi == 1;
                    }
                    // Leaves unless this is the local chair and it is watching, lost or folded. In
                    // that case the background waits for the next round and the buttons are
                    // cleared.
                    if (player.station != MyStation ||
                    (!dataInfoPack.isWatch && !dataInfoPack.isLose && !dataInfoPack.isGiveUp)) break;
                    GameSingle<GameLogicMananger>
                        .Instance.SetStartZjhBgStateEnum(ZjhBgStateEnum.WaitNext);
                    SetMySelectNull(MyStation);
                    break;
                }
            }
        }

        /// <summary>
        /// Antes are shown and deducted at once. Dealing runs as a coroutine that waits 0.5 seconds
        /// first, so EveryInitGame's StopAllCoroutines can cancel it.
        /// </summary>
        private void StartAllPlayerSendMoney(PBZJStart packet)
        {
            SetAllPlayerMoney(packet.baseScore);
            StartCoroutine(SendCards(true));
        }

        /// <summary>
        /// Every role in the list antes, watchers included. One chip, whose type is the base score
        /// cast to MoneyTppe, is added at its view seat, and the same amount is taken from its
        /// gold.
        /// </summary>
        private void SetAllPlayerMoney(int money)
        {
            foreach (var p in MyRoleInfo)
            {
                var outPos = GameSingle<GameLogicMananger>.Instance
                    .ChairNoToNewCoordinate(p.station, MyStation);
                GameSingle<GameLogicMananger>.Instance.AddMoney
                    (new PlayerSetMoneyData
                    {
                        IsSend = true,
                        Position = outPos,
                        Type = (MoneyTppe) money
                    });
                MoneyChange(p.station, -money);
            }
        }

        /// <summary>
        /// Each non-watching role gets three zero entries at its view seat. If two roles mapped to
        /// the same view seat, Dictionary.Add would throw.
        /// </summary>
        private IEnumerator SendCards(bool anim = true)
        {
            if (anim) yield return new WaitForSeconds(0.5f);
            var panel = AlwaySingle<NuiManager>.Instance
                .GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            var players = new Dictionary<int, List<int>>();
            for (var i = 0; i < MyRoleInfo.Count; i++)
            {
                var player = MyRoleInfo[i];
                if (player.isWatch) continue;
                var outPos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate
                    (player.station, MyStation);
                players.Add(outPos, new List<int> { 0, 0, 0 });
            }

            panel.SendCards(players, anim);
        }

        /// <summary>
        /// Builds the same seat set as the coroutine version, but at once and dealt without
        /// animation, for reconnects.
        /// </summary>
        private void SendCards()
        {
            var panel = AlwaySingle<NuiManager>.Instance
                .GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            var players = new Dictionary<int, List<int>>();
            for (var i = 0; i < MyRoleInfo.Count; i++)
            {
                var player = MyRoleInfo[i];
                if (player.isWatch) continue;
                var outPos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate
                    (player.station, MyStation);
                players.Add(outPos, new List<int> { 0, 0, 0 });
            }
            panel.SendCards(players, false);
        }

        /// <summary>
        /// outPos here is a chair number. The base list is QiPai plus DaoDi or FallowChips, with
        /// KanPai added from round 2 while the cards are unseen. On the local turn the server's
        /// options are appended. Example: in round 1 with cards unseen on another chair's turn, the
        /// panel shows QiPai and FallowChips and compare mode is switched off.
        /// </summary>
        private void SetMySelectBtn(int outPos, PBPairInt[] note)
        {
            var panel = AlwaySingle<NuiManager>
                .Instance.GetStaticPanel<ZjhPanel>(typeof(ZjhPanel));
            var btns = new List<SelectState> { SelectState.QiPai };
            btns.Add(IsGenDaoDiState ? SelectState.DaoDi : SelectState.FallowChips);
            // The base list is built first but discarded when the local seat is out.
            if (MyIsDie)
            {
                panel.SetSelectBtn(null);
                return;
            }
            if (!_isLookCard && MyRotation >= 2)
            {
                btns.Add(SelectState.KanPai);
            }

            if (outPos == MyStation)
            {
                if (note != null)
                {
                    foreach (var pairInt in note)
                    {
                        switch ((HeadState)pairInt.key)
                        {
                            case HeadState.GenZu:
                                btns.Add(SelectState.GenZhu);
                                break;
                            case HeadState.KanPai:
                                btns.Add(SelectState.KanPai);
                                break;
                            case HeadState.BiPai:
                                btns.Add(SelectState.BiPai);
                                break;
                            case HeadState.JiaZu:
                                // A JiaZu entry adds its value cast to SelectState instead of a
                                // fixed button.
                                btns.Add((SelectState)pairInt.value);
                                break;
                            case HeadState.QuanYa:
                                btns.Add(SelectState.QuanYa);
                                break;
                        }
                        LogGame("下注列表： " + (HeadState)pairInt.key);
                    }
                }
                else
                {
                    // A null option list on the local turn still shows the base buttons.
                    LogGame("服务器下注列表为空");
                }
                panel.SetSelectBtn(btns);
            }
            else
            {
                panel.SetSelectBtn(btns);
                GameSingle<GameLogicMananger>.Instance.SetBiPaiState(false);
            }
        }

        /// <summary>
        /// Looks up the role at chair pos; an unknown chair changes nothing. For the local chair
        /// MyIsDie becomes true even when isWatch is false.
        /// </summary>
        private void SetMostPlayerWatch(int pos,bool isWatch = true)
        {
            var panel =
                AlwaySingle<NuiManager>
                    .Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
            foreach (var p in MyRoleInfo)
            {
                var station = p.station;
                if (pos != station) continue;
                if (pos == MyStation)
                {
                    MyIsDie = true;
                }
                panel.SetIsWatch(pos, isWatch);
                var viewPos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate
                    (pos, MyStation);
                LogGame("玩家变为观看状态： " + viewPos);
                break;
            }
        }

        /// <summary>
        /// Acts only for the local chair: it clears the buttons and marks the seat out.
        /// </summary>
        private void SetMySelectNull(int outPos)
        {
            if (outPos == MyStation)
            {
                AlwaySingle<NuiManager>
                    .Instance.GetStaticPanel<ZjhPanel>(typeof(ZjhPanel))
                    .SetSelectBtn(null);
                MyIsDie = true;
            }

        }

        /// <summary>
        /// outPos is a chair. A time of zero or less returns before anything, including the remove
        /// path; otherwise remove drops the last timer instead of starting one at the chair's view
        /// seat.
        /// </summary>
        private void SetMostPlayerTimer(int outPos, bool remove = false, float time = 10)
        {
            if (time <= 0f) return;
            var panel = AlwaySingle<NuiManager>
                .Instance.GetStaticPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel));
            var pos = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate
                (outPos, MyStation);
            if (!remove)
                panel.SetOutPosTimer(pos, null, time);
            else panel.RemoveLastPosTimer();
        }

        /// <summary>
        /// Removes the last started turn timer, whatever seat it belongs to.
        /// </summary>
        private void RemovePlayerTimer()
        {
            AlwaySingle<NuiManager>
                .Instance.GetStaticPanel<ZjhMoneyPanel>(typeof(ZjhMoneyPanel))
                .RemoveLastPosTimer();
        }

        /// <summary>
        /// Throws when no role has the id; the one caller here checks first.
        /// </summary>
        private void RemoveRole(long userId)
        {
            var p = MyRoleInfo.FirstOrDefault(player => player.roleId == userId);
            if (p == null) throw new Exception("未找到Id： " + userId + "用户，移除失败");
            MyRoleInfo.Remove(p);
        }

        /// <summary>
        /// Plays one broadcast action. outPos is a chair and pos its view seat. Head and seat
        /// states are set for every state before the player lookup; gold changes use the chair and
        /// chips use the view seat.
        /// </summary>
        private void SetGamePlayerPerformance(int outPos, HeadState state, int value)
        {
            var pos = GameSingle<GameLogicMananger>.
                Instance.ChairNoToNewCoordinate(outPos, MyStation);
            GameSingle<GameLogicMananger>.Instance.SetMostHeadState
            (new MostHeadState
            {
                OutPos = pos,
                MyHeadState = state
            });
            GameSingle<GameLogicMananger>.Instance.MostPlayerState(new PlayerSetDieState
            {
                Position = pos,
                State = state
            });
            // GetPlayerAtViewPos is given the view seat. If no player maps to it, the sound and
            // money steps are skipped.
            var p = GetPlayerAtViewPos(pos);
            if (p == null)
            {
                return;
            }
            LogYellow("測試看看玩家狀態!!!!!!  " + p.isWatch);
            var viewOption = value;

            LogGreen("扣除金币：" + value);
            // Example: a GenZu with value 5 takes 5 from that chair's gold and adds one chip of
            // MoneyTppe 5 at its view seat. JiaZu does the same with another sound, QuanYa breaks
            // the value into many chips, BiPai deducts and adds one chip without sound, and QiPai
            // and TaoTai take the seat out.
            switch (state)
            {
                case HeadState.QiPai:
                    SetMySelectNull(outPos);
                    SetMostPlayerWatch(outPos,true);
                    GameSingle<ZjhAudioMananger>
                        .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.QiPai);
                    break;
                case HeadState.KanPai:
                    GameSingle<ZjhAudioMananger>
                        .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.KanPai);
                    break;
                case HeadState.BiPai:
                    LogYellow("性别男：" + (p.sex == 1) +
                    "玩家" + outPos + " |比牌|： "+
                    value + "，视图位置：" + pos);
                    MoneyChange(outPos, -value);
                    GameSingle<GameLogicMananger>.Instance.AddMoney(new PlayerSetMoneyData
                    {
                        IsSend = true,
                        Position = pos,
                        Type = (MoneyTppe)viewOption
                    });
                    break;
                case HeadState.QuanYa:
                    GameSingle<ZjhAudioMananger>
                        .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.QuanYa);
                    MoneyChange(outPos, -value);
                    AddManyMoney(pos, viewOption);
                    break;
                case HeadState.GenZu:
                    MoneyChange(outPos, -value);
                    GameSingle<GameLogicMananger>.Instance.AddMoney(new PlayerSetMoneyData
                    {
                        IsSend = true,
                        Position = pos,
                        Type = (MoneyTppe)viewOption
                    });
                    GameSingle<ZjhAudioMananger>
                        .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.GenZhu);
                    break;
                case HeadState.JiaZu:
                    MoneyChange(outPos, -value);
                    GameSingle<GameLogicMananger>.Instance.AddMoney(new PlayerSetMoneyData
                    {
                        IsSend = true,
                        Position = pos,
                        Type = (MoneyTppe)viewOption
                    });
                    GameSingle<ZjhAudioMananger>
                        .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.JiaZhu);
                    break;
                case HeadState.TaoTai:
                    LogYellow("性别男：" + (p.sex == 1) +
                        "玩家" + outPos + " |淘汰|，视图位置：" + pos);
                    SetMySelectNull(outPos);
                    SetMostPlayerWatch(outPos, true);
                    GameSingle<ZjhAudioMananger>
                    .Instance.ZjhAudio(p.sex == 1, ZjhAudioEnum.ShuLe);
                    break;
                // Nothing is done for GenDaoDi beyond the head and seat states set above.
                case HeadState.GenDaoDi:
                    break;
            }
        }

        /// <summary>
        /// Breaks an amount into chips, largest first, from 200 down to 1. For example, 387000 becomes
        /// 200, 100, 50, 20, 10, 5 and 2. Any remainder below 1000 is dropped, and a negative amount
        /// gives no chips.
        /// </summary>
        public void AddManyMoney(int viewPos, int money, bool isSend = true)
        {
            money = AddMostMoney(viewPos, money, MoneyTppe.Money200, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money100, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money50, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money20, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money10, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money5, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money2, isSend);
            money = AddMostMoney(viewPos, money, MoneyTppe.Money1, isSend);
        }
        /// <summary>
        /// Returns the remainder for the next, smaller type, so AddManyMoney must call the types
        /// from largest to smallest.
        /// </summary>
        private int AddMostMoney(int viewPos,int money, MoneyTppe type,bool isSend = true)
        {
            // This is integer division, so Ceil does not change the count. For example, money 387000
            // with type 200 gives a count of 1 and leaves 187000.
            var count = money / (int)type;
            count = (int)Mathf.Ceil(count);
            money -= (int)type * count;
            for (int i = 0; i < count; i++)
            {
                GameSingle<GameLogicMananger>.Instance.AddMoney(new PlayerSetMoneyData
                {
                    IsSend = isSend,
                    Position = viewPos,
                    Type = type
                });
            }

            return money;
        }

        /// <summary>
        /// Returns the player at the given view position, or null if there
        /// is none.
        /// </summary>
        public PlayerBase GetPlayerAtViewPos(int viewPos)
        {
            // Each role's view seat is recomputed on every call, and the first role that maps to
            // viewPos is returned.
            return MyRoleInfo.Select(player =>
                new { player, view = GameSingle<GameLogicMananger>.Instance.
                    ChairNoToNewCoordinate(player.station, MyStation) })
                .Where(item => item.view == viewPos)
                .Select(item => item.player).FirstOrDefault();
        }

        /// <summary>
        /// outPos is a chair. Clears that seat's cards and resets both its seat state and its head
        /// state to Null.
        /// </summary>
        private void MostPlayerInit(int outPos)
        {
            var panel = AlwaySingle<NuiManager>
                .Instance.GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            var pos = GameSingle<GameLogicMananger>.Instance.
                ChairNoToNewCoordinate(outPos, MyStation);
            panel.ClearMostCard(pos);
            GameSingle<GameLogicMananger>.Instance.MostPlayerState(new PlayerSetDieState
            {
                Position = pos,
                State = HeadState.Null
            });
            GameSingle<GameLogicMananger>.Instance.SetMostHeadState
            (new MostHeadState
            {
                OutPos = pos,
                MyHeadState = HeadState.Null
            });
        }

        /// <summary>
        /// Tweens and coroutines are stopped first, so no running animation or deal acts on objects
        /// cleared below. The desk then goes to its default state, the RootTx effect is destroyed,
        /// chips are cleared, the card panel's coroutines and cards are cleared, and chairs 0 to
        /// MaxPlayer - 1 are reset.
        /// </summary>
        private void EveryInitGame()
        {
            LogGame("");
            DOTween.KillAll();
            StopAllCoroutines();
            SetDeskState(default(DeskState));
            Object.Destroy(GameSingle<ADDMoneyAmt>.Instance.RootTx);
            GameSingle<GameLogicMananger>.Instance.ClearAllMoneyToPalyer(999);
            var panel = AlwaySingle<NuiManager>.
                Instance.GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            panel.StopAllCoroutines();
            panel.ClearAllCards();
            for (var i = 0; i < MaxPlayer; i++)
            {
                MostPlayerInit(i);
            }
        }


        /// <summary>
        /// Adds money, negative to deduct, to the gold of the role at chair outPos and redraws only
        /// that role; a missing chair is logged and ignored. Example: an ante of 5 on a role with
        /// 100 leaves 95.
        /// </summary>
        private void MoneyChange(int outPos, long money)
        {
            var p = MyRoleInfo.FirstOrDefault(t => t.station == outPos);
            if (p == null)
            {
                LogRed("货币更改玩家为空");
                return;
            }
            p.gold += money;
            var player = new PlayerBase[] { p };
            AlwaySingle<NuiManager>.Instance.
                GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel)).
                UpdateUser(player, false, MyStation);
        }

        /// <summary>
        /// Turns hands face up at each owner's view seat and shows the card type label for the
        /// local chair only. Any reveal, including the end-of-round one, sets _isLookCard.
        /// </summary>
        private void AllMostPlayerChangeCard(PBHandCard[] packet, bool anim = true)
        {
            if (packet == null)
            {
                LogRed("没有玩家翻转手牌");
                return;
            }
            _isLookCard = true;
            var panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhCardPlayerPanel>(typeof(ZjhCardPlayerPanel));
            foreach (var all in packet)
            {
                var pos = GameSingle<GameLogicMananger>.Instance
                    .ChairNoToNewCoordinate(all.roleInfo.value, MyStation);
                panel.SetMostPlayerCardState(pos, all.handCards.ToList(), anim);
                if (all.roleInfo.value == MyStation)
                {
                    GameSingle<GameLogicMananger>.Instance.CardTypeState(new PlayerSetDieState
                    {
                        DieHelp = GetCardTypeToInt(all.cardType),
                        Position = pos
                    });
                }
            }

        }

        /// <summary>
        /// Maps types 0 to 6 to fixed labels and any other value to a fallback label; the result is
        /// a display string, not an int.
        /// </summary>
        private string GetCardTypeToInt(int type)
        {
            return type == 0 ? "特殊" :
                type == 1 ? "豹子" :
                type == 2 ? "顺金" :
                type == 3 ? "金花" :
                type == 4 ? "顺子" :
                type == 5 ? "对子" :
                type == 6 ? "散牌" :
                "错误";
        }
    }
}
