/*
 * Drives the client side of a five-seat card table that runs in rounds: the player waits, bids to
 * become banker, bets, receives cards, shows the hand and settles. Init sends a ready packet,
 * creates the desk and player panels and subscribes one handler per server packet, and OnReset
 * removes the same handlers. Each handler updates shared round state (deskState, myStation,
 * zhuangStation, isWatch, qiangPlayers, isQiang, tuiMultiple, xiaZhuTimer, playerCount) and drives
 * the panels, often through coroutines that add short delays. Server seat numbers are rotated by
 * ChairNOToNewCoordinate so that the local player is always view index 0. SetDeskInfo rebuilds a
 * round already in progress on entry or reconnect, and the later handlers ignore their packets
 * while deskState is 0.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.MPQZNN;
using Assets.Scripts.NetWork.SDModel;
using System.Collections;
using System.Collections.Generic;
using foundation;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.MPQZ
{
    /// <summary>
    /// A singleton over GameSingle. Init and OnReset are its two overrides, and they must stay
    /// paired: every listener that Init adds is removed in OnReset with the same packet type and
    /// handler.
    /// </summary>
    public class GameUIManager : GameSingle<GameUIManager>
    {
        /// <summary>
        /// 游戏状态
        /// </summary>
        public int deskState = 0;

        /// <summary>
        /// 是否旁观
        /// </summary>
        public bool isWatch = false;

        /// <summary>
        /// 玩家ID
        /// </summary>
        public long myId = 1;

        /// <summary>
        /// 玩家站的位置
        /// </summary>
        public int myStation = 3;

        /// <summary>
        /// 庄家的位置
        /// </summary>
        public int zhuangStation = -1;

        /// <summary>
        /// 牌面板
        /// </summary>
        public CardPanel cardPanel;

        /// <summary>
        /// 玩家面板
        /// </summary>
        public PlayerPanel playerPanel;

        /// <summary>
        /// 桌子面板
        /// </summary>
        public DeskPanel deskPanel;

        /// <summary>
        /// 下注面板
        /// </summary>
        public XiaZhuPanel xiaZhuPanel;

        /// <summary>
        /// 结算面板
        /// </summary>
        public SettlementPanel settlementPanel;

        /// <summary>
        /// 摊牌面板
        /// </summary>
        public LiangPanel liangPanel;

        /// <summary>
        /// 抢庄玩家
        /// </summary>
        private Dictionary<int, int> qiangPlayers;

        /// <summary>
        /// 下注界面的倒计时
        /// </summary>
        private float xiaZhuTimer = 5f;

        /// <summary>
        /// 玩家数
        /// </summary>
        private int playerCount;

        /// <summary>
        /// 是否抢庄
        /// </summary>
        private bool isQiang;

        /// <summary>
        /// 推注倍数
        /// </summary>
        private int tuiMultiple;

        /// <summary>
        /// Order matters here. The ready packet goes out first. Then the user id is read and the
        /// grab dictionary and the two static panels are created, and only after that are the
        /// handlers subscribed. Every handler expects deskPanel, playerPanel and qiangPlayers to
        /// exist.
        /// </summary>
        protected override void Init()
        {
            //开始游戏的时候发送一个准备好了的命令
            ClientReadyToServer();
            // Replaces the default id of 1. SetDeskInfo compares role ids and watch-list entries
            // against this value to find the local player's seat.
            myId = CommonManager.UserId;
            // Created once and cleared afterwards rather than recreated: on reconnect in GameInit,
            // and in QiangZhuangResult once a banker is known.
            qiangPlayers = new Dictionary<int, int>();


            // DeskPanel and PlayerPanel live as long as the manager. The card, settlement and show
            // panels are added per round and removed again in GameInit.
            deskPanel = NuiManager.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel), 0);
            playerPanel = NuiManager.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel),0);

            // Each packet type maps to exactly one handler. When a handler is added here, the
            // matching RemoveVoEventListener must be added to OnReset.
            EventManager.Instance.AddVoEventListener<PBMPQZEnterGameRs>(SetDeskInfo);
            EventManager.Instance.AddVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            EventManager.Instance.AddVoEventListener<PBDealCard>(SendCard);
            EventManager.Instance.AddVoEventListener<PBSynBanker>(QiangZhuangResult);
            EventManager.Instance.AddVoEventListener<PBPairIntLong>(XiaZhu);
            EventManager.Instance.AddVoEventListener<PBSynBetCoin>(XiaZhuResult);
            EventManager.Instance.AddVoEventListener<PBSynShowCard>(Liang);
            EventManager.Instance.AddVoEventListener<PBSynEndMatch>(GameEnd);
            EventManager.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerExit);
            // Reconnection arrives as a named string event on NetWorkManager rather than as a
            // packet type on EventManager, so it is removed through removeEventListener.
            NetWorkManager.Instance.addEventListener("ReconnectionGame",ReConectRoom);
        }

        /// <summary>
        /// Mirrors Init pair for pair. A handler that is left subscribed would keep reacting to
        /// packets after the reset.
        /// </summary>
        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<PBMPQZEnterGameRs>(SetDeskInfo);
            EventManager.Instance.RemoveVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            EventManager.Instance.RemoveVoEventListener<PBDealCard>(SendCard);
            EventManager.Instance.RemoveVoEventListener<PBSynBanker>(QiangZhuangResult);
            EventManager.Instance.RemoveVoEventListener<PBPairIntLong>(XiaZhu);
            EventManager.Instance.RemoveVoEventListener<PBSynBetCoin>(XiaZhuResult);
            EventManager.Instance.RemoveVoEventListener<PBSynShowCard>(Liang);
            EventManager.Instance.RemoveVoEventListener<PBSynEndMatch>(GameEnd);
            EventManager.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerExit);
            NetWorkManager.Instance.removeEventListener("ReconnectionGame",ReConectRoom);
        }

        /// <summary>
        /// 客户端通知服务器端准备好了
        /// </summary>
        private void ClientReadyToServer()
        {
            // This is the same packet with no payload that Init sends and that GameInit resends
            // after a reconnect. The reply is handled by SetDeskInfo.
            NetWorkManager.Instance.SendPacket(new CPacket { cmd = 1000 });
        }

        /// <summary>
        /// 游戏初始化
        /// </summary>
        /// <param name="state"></param>
        public void GameInit(int state = -1, bool isReConect = false)
        {
            //玩家只有一个的时候准备中。
            if (playerCount == 1)
                state = 1;

            //游戏准备
            deskPanel.SetState(state);
            // -1 means no banker yet. DelaySendCard checks for this value when choosing between
            // four and five card backs.
            zhuangStation = -1;
            // Cleared so that a later XiaZhu(null) passes 0 to DelayXiaZhu and no extra bet option
            // is added.
            tuiMultiple = 0;
            // Reset here and set again by SetDeskInfo from the watch list when the room data comes
            // back.
            isWatch = false;

            //移除牌
            if (cardPanel != null)
                cardPanel.RemoveStaticPanel(null);

            //初始化玩家
            if (playerPanel != null)
                playerPanel.GameStart();

            //移除结算
            if (settlementPanel != null)
                settlementPanel.RemoveStaticPanel(null);

            //移除摊牌
            if (liangPanel != null)
                liangPanel.RemoveStaticPanel(null);

            //在游戏里面断线重连的时候,在游戏里面不用重新登陆,只要重新请求房间置数据就可以了
            if (isReConect)
            {
                // The grab records are emptied before the room is requested again, because
                // SetDeskInfo refills them for every seat that has already bid.
                qiangPlayers.Clear();
                //请求房间信息
                ClientReadyToServer();
            }
        }

        /// <summary>
        /// 重连服务器以后
        /// </summary>
        /// <param name="obj"></param>
        public void ReConectRoom(EventX obj)
        {
            // With the default state of -1, GameInit still forces state 1 when only one player is
            // seated. The true flag makes it clear the grab records and re-request the room.
            GameInit(-1,true);
        }

        //监测游戏挂到后台
        void OnApplicationFocus(bool isFocus)
        {
            // Unity calls this when focus changes. On regaining focus, the active scene is
            // reloaded asynchronously by name, which rebuilds the whole table from scratch. Losing
            // focus only logs a message.
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                // The scene is looked up at the moment of return, so whichever scene is active
                // then is the one reloaded.
                var s = SceneManager.GetActiveScene();
                SceneManager.LoadSceneAsync(s.name);
            }
            else
            {
                Debug.Log("离开游戏");               
            }
        }

        //进入游戏
        public void SetDeskInfo(EventX obj)
        {

            //获得数据
            var pbDate = (PBMPQZEnterGameRs)obj.mData;

            // The count of roles in the room, including the local player. UpdatePlayer and
            // PlayerExit adjust it afterwards.
            playerCount = pbDate.role.Length;

            // A zero-second wait still yields before WaitOtherPlayer checks the count. If
            // UpdatePlayer has raised playerCount by then, the waiting state is not set.
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(0));
            }

            //重新设置玩家的椅子号
            for (int i = 0; i < pbDate.role.Length; i++)
            {
                // Each role is matched to its listPos entry by role id (one), and that entry's
                // seat (two) becomes the role's station. For example, role 42 with listPos {one:
                // 42, two: 3} gets station 3. A role with no match keeps the station it arrived
                // with.
                for (int j = 0; j < pbDate.listPos.Length; j++)
                {
                    if (pbDate.role[i].roleId == pbDate.listPos[j].one)
                    {
                        //如果是我自己，那么保存我现在站位
                        if (pbDate.role[i].roleId == myId)
                            myStation = pbDate.listPos[j].two;

                        // Stations are written before UpdateUser runs at the end of this method,
                        // so the player panel places every role by its server seat.
                        pbDate.role[i].station = pbDate.listPos[j].two;
                        break;
                    }
                }
            }

            // Stored before the switch so that later round handlers, which return early while
            // deskState is 0, see the restored state.
            deskState = pbDate.deskState;

            // Only state 2 restores a round in progress: watch status, banker, bids, bets, cards
            // and timers. States 0 and 1 only record deskState.
            switch (pbDate.deskState)
            {
                case 0:
                    break;
                case 1:
                    break;
                // The local player may be a watcher, a bidder, a bettor or at the show stage. Each
                // hand entry is rebuilt according to the phase its listPos values show.
                case 2:                   

                    //判断旁观状态
                    string state = "";
                    // param1 is matched against the local id. When param2 is 0, the player is put
                    // into watch mode and the desk state is set to 0. Any other param2 stops the
                    // scan and leaves isWatch false.
                    for (int i = 0; i < pbDate.watchList.Length; i++)
                    {
                        if (pbDate.watchList[i].param1 == myId)
                        {
                            if (pbDate.watchList[i].param2 == 0)
                            {
                                deskPanel.SetState(0);
                                isWatch = true;
                            }
                            else
                                break;
                        }
                    }

                    //发牌
                    cardPanel = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0);
                    // Starts true and is cleared as soon as any seat is still bidding or betting.
                    // It decides between four and five card backs and whether the show stage is
                    // reached.
                    bool  isSendCarded =  true;

                    //判断庄家的ZePos
                    int zePosNew = 0;
                    // When a banker other than the local player is known, zePosNew takes that
                    // banker's three value from listPos. Otherwise it stays 0.
                    if (pbDate.banker != 0 && pbDate.banker != myStation)
                    {
                        for (int i = 0; i < pbDate.listPos.Length; i++)
                        {
                            if (pbDate.listPos[i].two == pbDate.banker)
                            {
                                // The banker's own grab multiple is used below as the bar that the
                                // local player's grab must reach for the extra bet option.
                                zePosNew = pbDate.listPos[i].three;
                                 break;
                            }
                        }
                    }

                    //发牌
                    for (int i = 0; i < pbDate.handCards.Length; i++)
                    {
                        //设置为新坐标
                        int player = ChairNOToNewCoordinate(pbDate.handCards[i].roleInfo.value, myStation);

                        //判断是否是我自己的牌
                        bool isMe = pbDate.handCards[i].roleInfo.value == myStation;

                        //找到玩家的位置
                        for (int j = 0; j < pbDate.listPos.Length; j++)
                        {
                            // The matching listPos entry is attached to the hand, and the rest of
                            // the loop reads three (grab multiple) and four (bet multiple) from
                            // it.
                            if (pbDate.listPos[j].two == pbDate.handCards[i].roleInfo.value)
                            {
                                pbDate.handCards[i].listPos = pbDate.listPos[j];
                                break;
                            }
                        }

                        //设置庄家
                        if (pbDate.banker != 0)
                        {
                            // The same banker value is written on every iteration. It marks the
                            // banker seat and lets the bet checks below compare against it.
                            zhuangStation = pbDate.banker;
                            // The banker marker goes on the banker's rotated view index, not on
                            // the seat of the hand currently in the loop.
                            int zhuang = ChairNOToNewCoordinate(pbDate.banker, myStation);
                            playerPanel.player[zhuang].GetComponent<PlayerItem>().SetZhuang(true);

                            // Only the banker's hand shows the grab multiple, with type 0. Other
                            // seats show their bet further down with type 1.
                            if (pbDate.handCards[i].listPos.two == zhuangStation)
                            {
                                playerPanel.player[zhuang].SetPlayerMultiple(pbDate.handCards[i].listPos.three, true, 0);
                            }

                            //选择下注
                            if (pbDate.handCards[i].listPos.four == 0 && pbDate.handCards[i].listPos.two != pbDate.banker)
                            {
                                // A watcher only gets a label for the desk countdown. Watchers
                                // never get a bet panel.
                                if (isWatch)
                                {
                                    state = "下注中：";
                                }
                                // A non-banker seat with a bet of 0 means betting is not finished,
                                // so cards are not treated as fully dealt.
                                isSendCarded = false;
                                // Only the local non-banker player gets the bet panel. For
                                // example, deskTime 10 leaves 7 seconds on the panel's countdown
                                // through xiaZhuTimer.
                                if (zhuangStation != myStation && isMe)
                                {
                                    xiaZhuTimer = pbDate.deskTime - 3;
                                    // If the local grab is nonzero and at least the banker's, 40
                                    // becomes an extra bet option. For example, banker 2 and mine
                                    // 4 gives 40, while mine 0 adds nothing.
                                    if (pbDate.handCards[i].listPos.three >= zePosNew && pbDate.handCards[i].listPos.three != 0)
                                        tuiMultiple = 40;
                                    // A null event makes XiaZhu fall back to tuiMultiple as the
                                    // extra option value.
                                    XiaZhu(null);
                                }
                                else if (!isWatch)
                                    deskPanel.SetState(2);
                            }
                        }
                        else
                        {
                            // With no banker yet, the round is still in the grab phase.
                            if (isWatch)
                                state = "抢庄中：";
                            // Bidding is still open, so the cards are treated as not fully dealt.
                            isSendCarded = false;

                            //抢庄
                            if (isMe && pbDate.handCards[i].listPos.three == -1 && !isWatch)
                            {
                                // The grab panel is offered only while the local three is still -1
                                // and the player is not watching. With a count of 2, the panel
                                // appears after 0.2 × 2 + 1 = 1.4 seconds.
                                StartCoroutine(QiangZhuang(2, pbDate.deskTime));
                            }

                            // Seats whose three is not -1 already have a bid, so that bid is shown
                            // as a grab multiple and recorded for QiangZhuangResult.
                            if (pbDate.handCards[i].listPos.three != -1)
                            {
                                int qiang = ChairNOToNewCoordinate(pbDate.handCards[i].roleInfo.value, myStation);
                                playerPanel.player[qiang].SetPlayerMultiple(pbDate.handCards[i].listPos.three, true, 0);
                                // The indexer overwrites a slot already restored earlier in the
                                // same round, until QiangZhuangResult clears it.
                                qiangPlayers[qiang] = pbDate.handCards[i].listPos.three;
                            }
                        }
                       

                        //如果没有牌
                        List<CardItemData> datas = new List<CardItemData>();
                        // The local seat (view index 0) draws cards at 1.1 scale, and every other
                        // seat at 0.5.
                        Vector3 size = new Vector3(1.1f, 1.1f, 1.1f);
                        if (player > 0)
                        {
                            size = new Vector3(.5f, .5f, 0.5f);
                        }
                        // A null hand means the cards are hidden. It gets 4 backs while
                        // isSendCarded has been cleared and 5 otherwise, each with its position in
                        // num.
                        if (pbDate.handCards[i].handCards == null)
                        {
                            int num = 4;
                            if (isSendCarded)
                            {
                                //发牌已经完成
                                num = 5;
                            }
                            //生成空牌
                            for (int j = 0; j < num; j++)
                            {
                                // Value 0 with isLiang false renders a face-down card.
                                datas.Add(new CardItemData
                                {
                                    value = 0,
                                    num = j,
                                    player = player,
                                    isLiang = false,
                                    isPlayAnim = true,
                                    size = size
                                });
                            }
                        }
                        else if (pbDate.handCards[i].cardType != -1 && pbDate.handCards[i].handCards.Length > 4 && isMe)
                        {
                            // When the local hand has a known type and more than four cards, view
                            // 0 is hidden and view 5 is shown at 0.7 scale with the faces up,
                            // matching what Liang does for the local player.
                            cardPanel.CardView[0].gameObject.SetActive(false);
                            cardPanel.CardView[5].gameObject.SetActive(true);
                            size = new Vector3(.7f, .7f, 0.7f);
                            for (int j = 0; j < pbDate.handCards[i].handCards.Length; j++)
                            {
                                datas.Add(new CardItemData
                                {
                                    value = pbDate.handCards[i].handCards[j],
                                    num = j,
                                    player = player,
                                    isLiang = true,
                                    isPlayAnim = true,
                                    size = size
                                });
                            }
                            // The same list is also given to CardView[0] at the end of the loop,
                            // but that view has just been deactivated.
                            cardPanel.CardView[5].RefreshPrefabs(datas);
                            // The card type is drawn for the local view index, with images from
                            // the MPQZ folder.
                            cardPanel.SetCardType(pbDate.handCards[i].cardType, player, "Common/NN/Image/MPQZ/");
                        }
                        else
                        {
                            //如果有牌
                            for (int j = 0; j < pbDate.handCards[i].handCards.Length; j++)
                            {
                                // Known cards are shown face up with their values, in the order
                                // the server sent them.
                                datas.Add(new CardItemData
                                {
                                    value = pbDate.handCards[i].handCards[j],
                                    num = j,
                                    player = player,
                                    isLiang = true,
                                    isPlayAnim = true,
                                    size = size
                                });
                            }

                            //摊牌
                            if (pbDate.handCards[i].handCards.Length > 4 && isSendCarded)
                            {
                                // At the show stage, the local player (if not watching) gets the
                                // show panel, and other seats get their card type drawn.
                                if (isWatch)
                                    state = "摊牌中：";
                                if (isMe)
                                {
                                    if (!isWatch)
                                    {
                                        liangPanel = NuiManager.Instance.AddStaticPanel<LiangPanel>(typeof(LiangPanel), 0);
                                        // Set to 0 before ShowLiang starts on the freshly added
                                        // panel.
                                        liangPanel.timer = 0;
                                        StartCoroutine(liangPanel.ShowLiang());
                                    }
                                }
                                else
                                {
                                    // Other seats only get their card type. Their card faces were
                                    // already filled in above.
                                    cardPanel.SetCardType(pbDate.handCards[i].cardType, player, "Common/NN/Image/MPQZ/");
                                }
                            }
                            
                        }

                        // Every hand refreshes the view at its rotated index. RefreshPrefabs
                        // replaces whatever that view held before.
                        cardPanel.CardView[player].RefreshPrefabs(datas);
                        // A nonzero four is a bet already placed, shown as multiple type 1.
                        if (pbDate.handCards[i].listPos.four != 0)
                        {
                            playerPanel.player[player].SetPlayerMultiple(pbDate.handCards[i].listPos.four, true, 1);
                        }
                    }

                    //开始倒计时
                    if (state != "")
                    {
                       // The label is only set on watcher branches, so this countdown runs only
                       // for watchers. Players get their timers from the grab, bet or show panels
                       // instead.
                       StartCoroutine(deskPanel.SetTimer(pbDate.deskTime,state));
                    }

                    // States other than 2 skip all of the restore work, but UpdateUser below still
                    // runs.
                    break;
                default:
                    break;
            }

            //更新玩家数据-放到后面除非在发牌之前
            playerPanel.UpdateUser(pbDate.role,true);
        }

        //更新玩家信息
        public void UpdatePlayer(EventX obj)
        {
            // A single newcomer arrives with its seat in pos, which is copied into station before
            // the panel places it.
            var packet = (PBSynTBEnterGame)obj.mData;
            // Incremented for every join. WaitOtherPlayer reads this value when deciding whether
            // to show the waiting state.
            playerCount += 1;
            packet.role.station = packet.pos;
            // Wrapped in an array because UpdateUser takes a list of roles. False is passed here,
            // while SetDeskInfo passes true for the full room list.
            var roleBases = new PlayerBase[] { packet.role };
            playerPanel.UpdateUser(roleBases, false);
        }

        //有玩家离开
        public void PlayerExit(EventX obj)
        {
            // The count drops only when roleLeave.three is 1. The panel is told about every leave,
            // with both two and three.
            var packet = (PBSynPlayerLeave)obj.mData;
            if (packet.roleLeave.three == 1)
            {
                playerCount -= 1;
            }

            playerPanel.PlayerLeave(packet.roleLeave.two, packet.roleLeave.three);
            Debug.Log("玩家数:" + playerCount);
            // Dropping back to a single player re-checks after one second and shows the waiting
            // state if nobody has joined since.
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(1));
            }
        }

        /// <summary>
        /// 等待其他玩家进入
        /// </summary>
        public IEnumerator WaitOtherPlayer(int timer)
        {
            // The count is read after the wait, so a join during the delay cancels the state
            // change.
            yield return new WaitForSeconds(timer);
            if (playerCount == 1)
            {
                // State 1 is the waiting state that GameInit also forces whenever only one player
                // is seated.
                deskPanel.SetState(1);
            }
        }

        /// <summary>
        /// 延时发牌，等待玩家都打开牌
        /// </summary>
        /// <param name="packet">需要发的牌</param>
        public IEnumerator DelaySendCard(PBDealCard packet)
        {
            // Resets the desk field t, which QiangZhuangResult, XiaZhu and GameEnd also zero at
            // the start of their phases.
            deskPanel.t = 0;

            //判断是否抢庄
            for (int i = 0; i < packet.handCard.Length; i++)
            {
                // A hand of exactly four known cards marks the first deal of a new round. The
                // table is reset, the start animation plays, and dealing waits 3 seconds. The
                // break keeps this to once per packet.
                if (packet.handCard[i].handCards != null && packet.handCard[i].handCards.Length == 4)
                {
                    GameInit();
                    StartCoroutine(deskPanel.GameStartAnim());
                    yield return new WaitForSeconds(3f);
                    break;
                }
            }           

            // A fresh card panel is added for every deal, after any earlier one was removed by
            // GameInit.
            cardPanel = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0);

            // For each packet entry, holds the view index it was drawn at, for the deal animation.
            // It is sized for the five seats.
            int[] playerStation = new int[5];
            // Ends up describing the last hand processed. 4 means a grab-phase deal, 1 means one
            // new card per seat, and a hand length of 5 is reduced to 1 below.
            int num = 4;
            //发牌
            List<CardItemData> lastDatas = new List<CardItemData>();
            for (int i = 0; i < packet.handCard.Length; i++)
            {
                // Seats are rotated so that the local player lands on view 0. The CardItemData
                // entries below store the packet index i in player.
                int player = ChairNOToNewCoordinate(packet.handCard[i].roleInfo.value, myStation);
                playerStation[i] = player;
                Vector3 size = new Vector3(1.1f, 1.1f, 1.1f);
                // The local seat draws at 1.1 scale and every other seat at 0.5.
                if (player > 0)
                {
                    size = new Vector3(.5f, .5f, 0.5f);
                }
                List<CardItemData> datas = new List<CardItemData>();
                if (packet.handCard[i].handCards == null)
                {
                    // With no banker, hidden hands get four backs. Once a banker is known, a
                    // hidden hand means the fifth card is being dealt.
                    if (zhuangStation ==-1)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            datas.Add(new CardItemData
                            {
                                value = 0,
                                num = j,
                                player = i,
                                isLiang = false,
                                isPlayAnim = false,
                                size = size
                            });
                        }
                    }
                    else
                    {
                        // A banker is known, so the deal adds one card per seat, and num is set to
                        // 1 for the animation.
                        num = 1;
                        // The view is rebuilt with the whole hand, five backs; the four already
                        // dealt are drawn at once.
                        for (int j = 0; j < 5; j++)
                        datas.Add(new CardItemData
                        {
                            value = 0,
                            num = 1,
                            player = i,
                            isLiang = false,
                            isPlayAnim = j < 4,
                            size = size
                        });
                    }
                }
                else if (packet.handCard[i].handCards.Length > 4)
                {
                    // RefreshPrefabs replaces the rows, so the view gets the whole hand (the four
                    // already dealt drawn at once); the deal animation gets only the fifth card.
                    for (int j = 0; j < 4; j++)
                    {
                        // Each of the first four cards is face up only when the hand belongs to
                        // the local seat.
                        datas.Add(new CardItemData { value = packet.handCard[i].handCards[j], num = j, player = i, isLiang = packet.handCard[i].roleInfo.value == myStation, isPlayAnim = true, size = size });
                    }
                    datas.Add(new CardItemData
                        {
                            value = packet.handCard[i].handCards[4],
                            num = 1,
                            player = i,
                            //自己才显示亮牌
                            isLiang = packet.handCard[i].roleInfo.value== myStation,
                            isPlayAnim = false,
                            size = size
                        });
                    // Five known cards set num to 5, which becomes 1 after the loop.
                    num = packet.handCard[i].handCards.Length;
                    // Only the fifth card goes to the deal animation.
                    lastDatas = new List<CardItemData> { datas[4] };
                }
                else
                {
                    // Four or fewer known cards make up a first deal. The j < 4 test always holds
                    // here, so only ownership decides whether a card is face up.
                    for (int j = 0; j < packet.handCard[i].handCards.Length; j++)
                    {
                        datas.Add(new CardItemData
                        {
                            value = packet.handCard[i].handCards[j],
                            num = j,
                            player = i,
                            //自己才显示亮牌
                            isLiang = (j < 4) && packet.handCard[i].roleInfo.value== myStation,
                            isPlayAnim = false,
                            size = size
                        });
                    }
                    // num equals the number of cards, so 4 leads to the grab phase below.
                    num = packet.handCard[i].handCards.Length;
                    // The whole hand goes to the deal animation.
                    lastDatas = datas;
                }
                // Replaces the rows of the seat's view with the list built above.
                cardPanel.CardView[player].RefreshPrefabs(datas);
            }

            // Four cards means bidding starts. Players get the grab panel with 5 seconds less than
            // deskTime (deskTime 15 gives 10), and watchers get a labelled desk countdown instead.
            if (num == 4)
            {
                //如果牌的数量  = 4 是抢庄
                if (!isWatch)
                    StartCoroutine(QiangZhuang(packet.handCard.Length, packet.deskTime - 5));
                if (isWatch)
                    StartCoroutine(deskPanel.SetTimer(packet.deskTime, "抢庄中："));
            }
            else
            {
                // Any other count means the last card has arrived, so players get the show panel
                // and watchers a show countdown.
                if (!isWatch)
                {
                    liangPanel = NuiManager.Instance.AddStaticPanel<LiangPanel>(typeof(LiangPanel), 0);
                    StartCoroutine(liangPanel.ShowLiang());
                }

                if (isWatch)
                    StartCoroutine(deskPanel.SetTimer(packet.deskTime, "摊牌中："));
            }

            // Turns the hand length into the number of new cards per seat. For example, 5 becomes
            // 1.
            if (num > 4)
                num = num - 4;

            //抢完庄以后开始发牌动画
            StartCoroutine(cardPanel.SendCardAnim(playerStation, packet.handCard.Length, num, lastDatas,false));
        }

        //发牌
        public void SendCard(EventX obj)
        {
            // Deals are ignored while deskState is 0. Otherwise the state moves to 2, the desk
            // status is cleared with -1 for players, and dealing continues in DelaySendCard.
            if (deskState != 0)
            {
                deskState = 2;
                if (!isWatch)
                    deskPanel.SetState(-1);
                StartCoroutine(DelaySendCard((PBDealCard)obj.mData));
            }
        }

        //抢庄
        public IEnumerator QiangZhuang(int playerCount, float timer = 5)
        {
            //移除原来的下注面板
            if (xiaZhuPanel != null)
                xiaZhuPanel.RemoveStaticPanel(null);

            // The delay grows with seat count. Two seats wait 1.4 seconds and five wait 2 seconds.
            // Any earlier bet or grab panel is removed before the wait.
            yield return new WaitForSeconds(0.2f * playerCount + 1f);

            // A new panel is added each time in state 0 (grab). t receives the countdown passed
            // in.
            xiaZhuPanel = NuiManager.Instance.AddStaticPanel<XiaZhuPanel>(typeof(XiaZhuPanel), 0);
            xiaZhuPanel.stateText.text = "请抢庄：";
            xiaZhuPanel.state = 0;
            xiaZhuPanel.t = timer;

            // Four grab choices with multiples 0, 1, 2 and 4, all enabled.
            List<MultipleItemData> qiangDatas = new List<MultipleItemData>
            {
                new MultipleItemData
                {
                    state = 0,
                    multiple = 0,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                },
                new MultipleItemData
                {
                    state = 0,
                    multiple = 1,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                },
                new MultipleItemData
                {
                    state = 0,
                    multiple = 2,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                },
                new MultipleItemData
                {
                    state = 0,
                    multiple = 4,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                }
            };
            xiaZhuPanel.MultipleView.RefreshPrefabs(qiangDatas);
        }

        //抢庄返回结果
        public void QiangZhuangResult(EventX obj)
        {
            
            // Grab results are ignored while deskState is 0.
            if (deskState != 0)
            {
                // grab.key is the seat of the bidder and grab.value is the multiple that seat
                // chose.
                var packet = (PBSynBanker)obj.mData;

                //转成新坐标
                int player = ChairNOToNewCoordinate(packet.grab.key, myStation);

                //玩家显示抢庄
                playerPanel.player[player].SetPlayerMultiple(packet.grab.value, true, 0);
                // Add, unlike the indexer used in SetDeskInfo, throws if the seat is already
                // recorded, so each seat's bid is expected only once per round.
                qiangPlayers.Add(player, packet.grab.value);

                // A positive grab by the local seat sets isQiang, which DelayXiaZhu uses to
                // disable the 5 bet option and then clears.
                if (packet.grab.key == myStation && packet.grab.value > 0)
                {
                    isQiang = true;
                }
                //抢庄完成设置庄家
                if (packet.banker != 0)
                {
                    //如果庄家ID不为0，表示庄家产生，隐藏抢庄图片，取消抢庄时间线
                    deskPanel.t = 0;
                    // The banker seat is stored for the betting and settlement handlers.
                    zhuangStation = packet.banker;
                    // player is reused for the banker's view index. The lookup below requires the
                    // banker's own bid to be in qiangPlayers already.
                    player = ChairNOToNewCoordinate(packet.banker, myStation);
                    // Passes every recorded bid along with the banker's index and bid, then clears
                    // the records for the next round.
                    playerPanel.SetZhuang(qiangPlayers, player, qiangPlayers[player]);
                    qiangPlayers.Clear();
                }
            }          
        }


        //延时下注
        public IEnumerator DelayXiaZhu(long value)
        {
            // Waits 1.8 seconds after the bet request before deciding which panel to show.
            yield return new WaitForSeconds(1.8f);

            //庄家不需要下注
            if (zhuangStation == myStation)
            {
                // The banker does not bet and only sees desk state 2.
                deskPanel.SetState(2);
            }
            else
            {
                //下注界面
                xiaZhuPanel = NuiManager.Instance.AddStaticPanel<XiaZhuPanel>(typeof(XiaZhuPanel), 0);
                // State 1 marks the panel as a bet panel. t takes xiaZhuTimer, which is then reset
                // to 5, so a value restored by SetDeskInfo is used only once.
                xiaZhuPanel.stateText.text = "请投注：";
                xiaZhuPanel.state = 1;
                xiaZhuPanel.t = xiaZhuTimer;
                xiaZhuTimer = 5f;
                //当玩家抢庄时，不能选择下注5倍
                if (isQiang)
                {
                    // A player who grabbed has a minimum of 10, matching the disabled 5 option
                    // below.
                    xiaZhuPanel.minMultiple = 10;
                }
                // Bet options are 5, 10, 15 and 20. The 5 option is enabled only when the local
                // player did not grab.
                List<MultipleItemData> xiaZhuDatas = new List<MultipleItemData>
            {
                new MultipleItemData
                {
                    state = 1,
                    multiple = 5,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = !isQiang
                },
                new MultipleItemData
                {
                    state = 1,
                    multiple = 10,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                },
                new MultipleItemData
                {
                    state = 1,
                    multiple = 15,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                },
                new MultipleItemData
                {
                    state = 1,
                    multiple = 20,
                    xiaZhuPanel = xiaZhuPanel,
                    isXiaZhu = true
                }
            };


                // A positive value adds a fifth option with that multiple. For example, the 40
                // from SetDeskInfo, or the value carried by a bet-request packet.
                if (value > 0)
                {
                    xiaZhuDatas.Add(new MultipleItemData
                    {
                        state = 1,
                        multiple = (int)value,
                        xiaZhuPanel = xiaZhuPanel,
                        isXiaZhu = true
                    });
                }

                // Replaces whatever rows the new bet panel's MultipleView held.
                xiaZhuPanel.MultipleView.RefreshPrefabs(xiaZhuDatas);
            }

            // Cleared on both branches, so a grab only affects the next bet panel.
            isQiang = false;
        }

        //请求下注
        public void XiaZhu(EventX obj)
        {
            // Bet requests are ignored while deskState is 0. Otherwise the desk field t is reset
            // and any open grab or bet panel is removed.
            if (deskState != 0)
            {
                deskPanel.t = 0;
                if (xiaZhuPanel != null)
                    xiaZhuPanel.RemoveStaticPanel(null);
                // Only players get a bet panel. A null event uses tuiMultiple as the extra option
                // value, and a packet uses its value.
                if(!isWatch)
                {
                    if (obj != null)
                        StartCoroutine(DelayXiaZhu(((PBPairIntLong)obj.mData).value));
                    else
                        StartCoroutine(DelayXiaZhu(tuiMultiple));
                }
                // The banker and watchers get the desk countdown, labelled for betting, with the
                // length taken from the packet key.
                if (zhuangStation == myStation || isWatch)
                {
                    StartCoroutine(deskPanel.SetTimer(((PBPairIntLong)obj.mData).key, "下注中："));
                }
            }
        }

        //请求下注结果
        public void XiaZhuResult(EventX obj)
        {
            if (deskState != 0)
            {
                // bets.key is the seat that bet and bets.value is its multiple.
                var packet = (PBSynBetCoin)obj.mData;

                //转成新坐标
                int player = ChairNOToNewCoordinate(packet.bets.key, myStation);
                // Bets are shown with type 1, while grabs use type 0.
                playerPanel.player[player].SetPlayerMultiple(packet.bets.value, true, 1);
            }
        }

        //玩家摊牌
        public void Liang(EventX obj)
        {
            // Show packets are ignored while deskState is 0.
            if (deskState != 0)
            {
                var packet = (PBSynShowCard)obj.mData;
                //转成新坐标
                int player = ChairNOToNewCoordinate(packet.handCard.roleInfo.value, myStation);
                // Other seats flip their existing card items in place. This needs the seat's view
                // to already hold one item per card sent.
                if (packet.handCard.roleInfo.value != myStation)
                {
                    for (int i = 0; i < packet.handCard.handCards.Length; i++)
                    {
                        int value = packet.handCard.handCards[i];
                        int num = i;
                        bool goAnim = true;
                        // Each card is revealed with its value and position, with the animation
                        // flag set.
                        cardPanel.CardView[player].ListData[i].GetComponent<CardItem>().ShowCard(value, num, 0, goAnim);
                    }
                }
                else
                {
                    // The local hand moves from view 0 to view 5 and is redrawn face up at 0.7
                    // scale, just as SetDeskInfo does when restoring a shown hand.
                    cardPanel.CardView[0].gameObject.SetActive(false);
                    cardPanel.CardView[5].gameObject.SetActive(true);
                    List<CardItemData> datas = new List<CardItemData>();
                    Vector3 size = new Vector3(.7f, .7f, 0.7f);
                    for (int j = 0; j < packet.handCard.handCards.Length; j++)
                    {
                        datas.Add(new CardItemData
                        {
                            value = packet.handCard.handCards[j],
                            num = j,
                            player = player,
                            isLiang = true,
                            isPlayAnim = true,
                            size = size
                        });
                    }
                    // RefreshPrefabs replaces view 5's rows with the full revealed hand.
                    cardPanel.CardView[5].RefreshPrefabs(datas);
                }
                // The card type is drawn for every seat that shows, including the local one.
                cardPanel.SetCardType(packet.handCard.cardType, player, "Common/NN/Image/MPQZ/");
            }
        }

        //游戏结束
        public void GameEnd(EventX obj)
        {
            // Settlement is ignored while deskState is 0. It sets deskState to 1, which keeps
            // SendCard and the later handlers active for the next round.
            if (deskState != 0)
            {
                deskPanel.t = 0;
                deskState = 1;
                List<int> lePlayers = new List<int>();
                List<int> ngPlayers = new List<int>();
                // Five slots indexed by view index, with -1 for seats that had no result.
                long[] wons = new long[] { -1, -1, -1, -1, -1 };
                // Filled by view index with each result's param4, and -1 where a seat had no
                // result.
                long[] types = new long[] { -1, -1, -1, -1, -1 };

                var packet = (PBSynEndMatch)obj.mData;
                // Added here and removed again in GameInit when the next round starts.
                settlementPanel = NuiManager.Instance.AddStaticPanel<SettlementPanel>(typeof(SettlementPanel), 0);

                //是否赢
                int player = 0;
                for (int i = 0; i < packet.result.Length; i++)
                {
                    // The local seat's param1 selects the sound and the panel: 1 plays the win
                    // sound and shows a win, 0 plays the other sound and shows a loss.
                    if (packet.result[i].param5 == myStation)
                    {
                        if (packet.result[i].param1 == 1)
                        {
                            AudioManager.Instance.PlayAloneSound("Common/NN/Audio/game_win");
                            settlementPanel.SetSettlement(true);
                        }
                        else if (packet.result[i].param1 == 0)
                        {
                            AudioManager.Instance.PlayAloneSound("Common/NN/Audio/game_over");
                            settlementPanel.SetSettlement(false);
                        }
                    }
                    // Every result is sorted by view index into ngPlayers when param1 is 0, and
                    // into lePlayers otherwise.
                    player = ChairNOToNewCoordinate((int)packet.result[i].param5, myStation);
                    if (packet.result[i].param1 == 0)
                    {
                        ngPlayers.Add(player);
                    }
                    else
                    {
                        lePlayers.Add(player);
                    }

                    // param4 is stored per seat and passed to the coin animation along with the
                    // coin amounts.
                    types[player] = packet.result[i].param4;
                    // The coin amount for a seat is the resultPlayerCoin entry whose key equals
                    // the seat.
                    for (int j = 0; j < packet.resultPlayerCoin.Length; j++)
                    {
                        if (packet.result[i].param5 == packet.resultPlayerCoin[j].key)
                        {
                            wons[player] = packet.resultPlayerCoin[j].value;
                        }
                    }
                }

                //钱动画
                player = ChairNOToNewCoordinate(zhuangStation, myStation);
                // Coins animate to and from the banker's view index.
                StartCoroutine(settlementPanel.ShowCoinAnim(lePlayers, ngPlayers, player, wons, types));
                //游戏开始
                StartCoroutine(settlementPanel.GameStart(packet.deskTime + 0.5f));

            }
        }

        #region 转换服务器给的坐标

        /// <summary>
        /// 转换成自身相对坐标
        /// </summary>
        /// <param name="station">要转换的坐标</param>
        /// <param name="MyChairNO">玩家自己的坐标</param>
        /// <returns></returns>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {
            // Rotates a server seat so that the local seat becomes 0. For example, station 1 with
            // my seat 3 gives (1 + 5 − 3) % 5 = 3, and station 3 gives 0. Adding 5 keeps the
            // result non-negative for stations 0 to 4.
            return (station + 5 - MyChairNO) % 5;
        }

        /// <summary>
        /// 坐标转换成实际坐标
        /// </summary>
        /// <param name="index"></param>
        /// <param name="MyChairNO"></param>
        /// <returns></returns>
        public int stationToChairNO(int index, int MyChairNO)
        {
            // The inverse rotation. View index 3 with my seat 3 gives (3 + 3) % 5 = 1, which
            // ChairNOToNewCoordinate turns back into 3.
            return (index + MyChairNO) % 5;
        }
        #endregion
    }
}
