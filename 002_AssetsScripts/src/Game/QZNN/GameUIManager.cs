/*
 * Drives the client side of a five-seat banker-grab card table: it asks the server for the room
 * state, then turns each server message into changes on the desk, player, card, bet, show-card and
 * settlement panels. Init sends the entry request and subscribes one handler per message type, and
 * OnReset removes the same handlers. A round flows from a grab-banker notice through the grab
 * results, the bet notice and bet results, the deal, the show-card messages and finally
 * settlement. SetDeskInfo rebuilds that same state in one pass from a full snapshot on entry or
 * reconnect. Every handler converts server seats to on-screen slots with ChairNOToNewCoordinate,
 * so slot 0 is always the local player. The handlers share deskState, myStation, zhuangStation,
 * isWatch, playerCount and the grab dictionary.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.MPQZNN;
using Assets.Scripts.NetWork.SDModel;
using foundation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.QZNN
{
    //抢庄牛牛
    public class GameUIManager : GameSingle<GameUIManager>
    {
        /// <summary>
        /// Every round handler below returns early while this is 0. QiangZhuang sets it to 2 and
        /// GameEnd sets it to 1, so handlers keep running between rounds; otherwise it only changes
        /// when a desk snapshot arrives.
        /// </summary>
        public int deskState; //0等待游戏开始 1结算(无操作) 2游戏中(有操作)

        /// <summary>
        /// Init overwrites this placeholder with CommonManager.UserId, and SetDeskInfo and the
        /// watch-list check compare role ids against it.
        /// </summary>
        public long myId = 1; //id
        /// <summary>
        /// This is the server seat of the local player, used as the pivot of every seat-to-slot
        /// conversion. The default of 3 is replaced when a desk snapshot lists the local role id.
        /// </summary>
        public int myStation = 3; //座位
        /// <summary>
        /// This holds -1 until a banker is known, and GameInit resets it to -1 at the start of each
        /// round. It holds a server seat, not a screen slot.
        /// </summary>
        public int zhuangStation = -1; //庄家座位
        /// <summary>
        /// This is set from the watch list in SetDeskInfo and cleared by GameInit. While it is
        /// true, the local grab and bet panels are skipped and a desk countdown text is shown
        /// instead.
        /// </summary>
        public bool isWatch; //是否观战状态

        //UI
        public CardPanel cardPanel; //卡牌面板
        /// <summary>
        /// Its player array is indexed by screen slot, the value returned by
        /// ChairNOToNewCoordinate, not by server seat.
        /// </summary>
        public PlayerPanel playerPanel; //玩家面板
        public DeskPanel deskPanel; //桌子面板
        public XiaZhuPanel xiaZhuPanel; //下注面板
        public SettlementPanel settlementPanel; //结算面板
        public LiangPanel liangPanel; //亮牌面板

        /// <summary>
        /// This holds the seconds passed to DelayXiaZhu for the bet panel. SetDeskInfo stores the
        /// remaining desk time here before calling XiaZhu on a reconnect, and XiaZhu resets it to 5
        /// after use, so the override lasts for one bet phase only.
        /// </summary>
        private int xiaZhuTimer = 5; //下注倒计时

        /// <summary>
        /// The keys are screen slots from ChairNOToNewCoordinate, not server seats. The values are
        /// the grab multiples. The entries build up across grab-result messages until a banker is
        /// announced, and are then cleared.
        /// </summary>
        private Dictionary<int, int> qiangPlayers; //存储抢庄玩家(座位，分数)
        /// <summary>
        /// Set from the role count of a desk snapshot, raised on each join and lowered on a counted
        /// leave. A value of 1 means the local player is alone, and the desk is then put into its
        /// waiting state.
        /// </summary>
        private int playerCount; //玩家数量

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // Sends the entry request before the panels and listeners are set up. The reply is
            // handled by SetDeskInfo.
            ClientReadyToServer();
            myId = CommonManager.UserId;
            qiangPlayers = new Dictionary<int, int>();
            // The desk and player panels are created once here and live for the whole session,
            // while the card, bet, show-card and settlement panels are re-created each round.
            deskPanel = NuiManager.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel));
            playerPanel = NuiManager.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel));
            //添加监听
            EventManager.Instance.AddVoEventListener<PBMPQZEnterGameRs>(SetDeskInfo); //接收桌子数据
            EventManager.Instance.AddVoEventListener<QiangTimer>(QiangZhuang); //开始抢庄
            EventManager.Instance.AddVoEventListener<PBSynBanker>(QiangZhuangResult); //抢庄结果
            EventManager.Instance.AddVoEventListener<XiaZhuTimer>(XiaZhu); //开始下注
            EventManager.Instance.AddVoEventListener<PBSynTBEnterGame>(UpdatePlayer); //玩家进入
            EventManager.Instance.AddVoEventListener<PBDealCard>(SendCard); //发牌
            EventManager.Instance.AddVoEventListener<PBSynBetCoin>(XiaZhuResult); //下注消息
            EventManager.Instance.AddVoEventListener<PBSynShowCard>(Liang); //亮牌
            EventManager.Instance.AddVoEventListener<PBSynEndMatch>(GameEnd); //结算
            EventManager.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerExit); //玩家退出
            // Reconnection comes through the network manager's string-keyed events, not the typed
            // message events above, so it is removed the same way in OnReset.
            NetWorkManager.Instance.addEventListener("ReconnectionGame", ReConectRoom); //重连接
        }

        protected override void OnReset()
        {
            // Removes each handler that Init registered. A listener added in Init needs a matching
            // removal here, or it stays attached to the shared event manager after this manager is
            // reset.
            base.OnReset();
            EventManager.Instance.RemoveVoEventListener<PBMPQZEnterGameRs>(SetDeskInfo);
            EventManager.Instance.RemoveVoEventListener<QiangTimer>(QiangZhuang);
            EventManager.Instance.RemoveVoEventListener<PBSynBanker>(QiangZhuangResult);
            EventManager.Instance.RemoveVoEventListener<XiaZhuTimer>(XiaZhu);
            EventManager.Instance.RemoveVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            EventManager.Instance.RemoveVoEventListener<PBDealCard>(SendCard);
            EventManager.Instance.RemoveVoEventListener<PBSynBetCoin>(XiaZhuResult);
            EventManager.Instance.RemoveVoEventListener<PBSynShowCard>(Liang);
            EventManager.Instance.RemoveVoEventListener<PBSynEndMatch>(GameEnd);
            EventManager.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerExit);
            NetWorkManager.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
        }

        /// <summary>
        /// 客户端请求进入房间
        /// </summary>
        private void ClientReadyToServer()
        {
            // The request carries only a command id and no payload.
            CPacket cPacket = new CPacket();
            cPacket.cmd = 1000;
            NetWorkManager.Instance.SendPacket(cPacket);
        }

        /// <summary>
        /// 游戏初始化
        /// </summary>
        /// <param name="state">牌局状态</param> 
        /// <param name="isReConect">是否断线重连</param>
        public void GameInit(int state = -1, bool isReConect = false)
        {
            // A lone player always gets desk state 1, which overrides the caller's state;
            // WaitOtherPlayer also sets this state.
            if (playerCount == 1)
            {
                state = 1;
            }
            deskPanel.SetState(state);
            zhuangStation = -1;
            isWatch = false;
            // Each per-round panel is torn down only if it exists. The fields keep their old
            // references, and the next round assigns new panels to them.
            if (cardPanel != null)
            {
                cardPanel.RemoveStaticPanel();
            }
            if (playerPanel != null)
            {
                playerPanel.GameStart();
            }
            if (settlementPanel != null)
            {
                settlementPanel.RemoveStaticPanel();
            }
            if (liangPanel != null)
            {
                liangPanel.RemoveStaticPanel();
            }
            // On reconnect the stale grab entries are dropped before the entry request is sent
            // again. The snapshot that comes back re-adds grabs with Dictionary.Add, which would
            // fail on leftover keys.
            if (isReConect)
            {
                qiangPlayers.Clear();
                ClientReadyToServer();
            }
        }

        /// <summary>
        /// 跳转房间重连接
        /// </summary>
        public void ReConectRoom(EventX obj)
        {
            // Passes state -1 and the reconnect flag, so panels are cleared and a fresh desk
            // snapshot is requested.
            GameInit(-1, true);
        }

        /// <summary>
        /// 游戏回到前台刷新
        /// </summary>
        /// <param name="isFocus">是否回到游戏</param>
        void OnApplicationFocus(bool isFocus)
        {
            // This is a Unity focus callback. On regaining focus it reloads the active scene
            // asynchronously, so the whole game scene is rebuilt instead of patching the current
            // one.
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                Scene scene = SceneManager.GetActiveScene();
                SceneManager.LoadSceneAsync(scene.name);
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }

        #region  消息处理
        /// <summary>
        /// 接收桌子数据
        /// </summary>
        public void SetDeskInfo(EventX obj)
        {
            PBMPQZEnterGameRs data = (PBMPQZEnterGameRs)obj.mData;
            // The role count seeds playerCount; UpdatePlayer and PlayerExit then adjust it.
            playerCount = data.role.Length;
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(0));
            }
            //筛选重复玩家
            for (int i = 0; i < data.role.Length; i++)
            {
                // Finds the seat for each role by matching its role id to a listPos entry, where
                // one is the role id and two is the seat. The break keeps the first match when an
                // id appears more than once.
                for (int j = 0; j < data.listPos.Length; j++)
                {
                    if (data.role[i].roleId == data.listPos[j].one)
                    {
                        // The local seat is taken from the snapshot here, before any slot is
                        // computed below, because every later ChairNOToNewCoordinate call pivots
                        // on it.
                        if (data.role[i].roleId == myId)
                        {
                            myStation = data.listPos[j].two;
                        }
                        data.role[i].station = data.listPos[j].two;
                        break;
                    }
                }
            }
            deskState = data.deskState;
            // Only a snapshot taken mid-round (desk state 2) rebuilds grabs, bets and cards.
            // Otherwise just the player list is sent to the player panel at the end.
            if (data.deskState == 2)
            {
                string text = "";
                for (int i = 0; i < data.watchList.Length; i++)
                {
                    // An entry for the local id with a nonzero param2 ends the scan and leaves
                    // isWatch false. An entry with param2 of 0 marks the local player as a watcher
                    // and sets desk state 0.
                    if (data.watchList[i].param1 == myId)
                    {
                        if (data.watchList[i].param2 != 0)
                        {
                            break;
                        }
                        deskPanel.SetState(0);
                        isWatch = true;
                    }
                }
                // The snapshot shows cards, so a fresh card panel is created for the views filled
                // below.
                cardPanel = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
                //显示牌
                bool hasLiang = true;
                // Counts seats that have bet (four is nonzero) or hold the bank. When this equals
                // the number of hands, every player is past betting, and hands without visible
                // cards get five face-down placeholders.
                int playedCount = 0;
                for (int i = 0; i < data.listPos.Length; i++)
                {
                    if (data.listPos[i].four != 0 || data.listPos[i].two == data.banker)
                    {
                        playedCount++;
                    }
                }
                // Each hand is matched to its listPos entry, which is read as follows: three is
                // the grab multiple (-1 means not yet grabbed) and four is the bet (0 means not
                // yet bet).
                for (int i = 0; i < data.handCards.Length; i++)
                {
                    // Example with myStation 3: a hand at seat 4 maps to slot (4+5-3)%5 = 1, and
                    // seat 3 maps to slot 0, the local view.
                    int index = ChairNOToNewCoordinate(data.handCards[i].roleInfo.value, myStation);
                    bool isMe = data.handCards[i].roleInfo.value == myStation;
                    //总分筛选
                    for (int j = 0; j < data.listPos.Length; j++)
                    {
                        if (data.listPos[j].two == data.handCards[i].roleInfo.value)
                        {
                            data.handCards[i].listPos = data.listPos[j];
                            break;
                        }
                    }
                    //已下注玩家筛选
                    if (data.banker != 0)
                    {
                        // A nonzero banker means grabbing is over. The banker badge and the
                        // banker's grab multiple (display type 0) are restored on its slot.
                        zhuangStation = data.banker;
                        int zhuangIndex = ChairNOToNewCoordinate(data.banker, myStation);
                        playerPanel.player[zhuangIndex].GetComponent<PlayerItem>().SetZhuang(true);
                        if (data.handCards[i].listPos.two == zhuangStation)
                        {
                            playerPanel.player[zhuangIndex].SetPlayerMultiple(data.handCards[i].listPos.three, true, 0);
                        }
                        // A non-banker hand with no bet means the betting phase is still open.
                        // hasLiang is cleared, and only hands visited earlier in this loop have
                        // already seen it as true.
                        if (data.handCards[i].listPos.four == 0 && data.handCards[i].listPos.two != data.banker)
                        {
                            if (isWatch)
                            {
                                text = "下注中：";
                            }
                            hasLiang = false;
                            // Only the local non-banker who has not bet gets the bet panel back,
                            // using the remaining desk time through xiaZhuTimer. A local banker
                            // gets desk state 2 instead.
                            if (zhuangStation != myStation && isMe)
                            {
                                xiaZhuTimer = data.deskTime;
                                XiaZhu(null);
                            }
                            else if (!isWatch)
                            {
                                deskPanel.SetState(2);
                            }
                        }
                    }
                    else
                    {
                        if (isWatch)
                        {
                            text = "抢庄中：";
                        }
                        hasLiang = false;
                        // With no banker yet, the local player who has not grabbed (three is -1)
                        // gets the grab panel back.
                        if (isMe && data.handCards[i].listPos.three == -1 && !isWatch)
                        {
                            // The delay is capped at 2, so DelayQiangZhuang skips its new-round
                            // branch and, having no yield, builds xiaZhuPanel before
                            // StartCoroutine returns. The next line then sets the panel's
                            // countdown to the full remaining desk time.
                            StartCoroutine(DelayQiangZhuang(Mathf.Min(data.deskTime, 2)));
                            xiaZhuPanel.t = data.deskTime;
                        }
                        if (data.handCards[i].listPos.three != -1)
                        {
                            int qiangIndex = ChairNOToNewCoordinate(data.handCards[i].roleInfo.value, myStation);
                            playerPanel.player[qiangIndex].SetPlayerMultiple(data.handCards[i].listPos.three, true, 0);
                            // Dictionary.Add throws on a duplicate key. qiangPlayers must be empty
                            // here, or already hold none of these view indexes, so this rebuild
                            // relies on it having been cleared by GameInit on reconnect.
                            qiangPlayers.Add(qiangIndex, data.handCards[i].listPos.three);
                        }
                    }

                    List<CardItemData> cardData = new List<CardItemData>();
                    // The local view (slot 0) uses 1.1 scale and the other slots use 0.5. The
                    // enlarged face-up view set below uses 0.7.
                    Vector3 cardSize = new Vector3(1.1f, 1.1f, 1.1f);
                    if (index > 0)
                    {
                        cardSize = new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    // A hand sent without card values belongs to another player. It gets five
                    // face-down cards only once every seat has bet or banked; otherwise its view
                    // is refreshed empty.
                    if (data.handCards[i].handCards == null)
                    {
                        if (playedCount == data.handCards.Length)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                cardData.Add(new CardItemData { value = 0, num = j, player = index,isLiang = false, isPlayAnim = true, size = cardSize });
                            }
                            if (isWatch)
                            {
                                text = "摊牌中：";
                            }
                        }
                    }
                    else
                    { 
                        // When the local player's hand already has a card type and more than four
                        // cards, it has been shown. View 0 is hidden and view 5, the larger
                        // face-up view, displays it with its type image.
                        if (data.handCards[i].cardType != -1 && data.handCards[i].handCards.Length > 4 && isMe)
                        {                            
                            //显示所有亮牌
                            cardPanel.CardView[0].gameObject.SetActive(false);
                            cardPanel.CardView[5].gameObject.SetActive(true);
                            cardSize = new Vector3(0.7f, 0.7f, 0.7f);
                            // Every card here is face up (isLiang true) and animated, and its
                            // player field holds the screen slot.
                            for (int j = 0; j < data.handCards[i].handCards.Length; j++)
                            {
                                cardData.Add(new CardItemData { value = data.handCards[i].handCards[j], num = j, player = index,isLiang = true, isPlayAnim = true, size = cardSize });
                            }
                            cardPanel.CardView[5].RefreshPrefabs(cardData);
                            cardPanel.SetCardType(data.handCards[i].cardType, index, "Common/NN/Image/MPQZ/",true);
                        }
                        else
                        {
                            //显示发牌
                            for (int j = 0; j < data.handCards[i].handCards.Length; j++)
                            {
                                cardData.Add(new CardItemData { value = data.handCards[i].handCards[j], num = j, player = index,isLiang = true, isPlayAnim = true, size = cardSize });
                            }
                            //有牌且发完亮牌了
                            if (data.handCards[i].handCards.Length > 4 && hasLiang)
                            {
                                //自己可选亮牌
                                if (isMe) 
                                {
                                    // A local player with a full hand and no open betting gets the
                                    // show-card panel with its timer at 0. Other players' types
                                    // are drawn directly.
                                    if (!isWatch)
                                    {
                                        liangPanel = NuiManager.Instance.AddStaticPanel<LiangPanel>(typeof(LiangPanel));
                                        liangPanel.timer = 0;
                                        StartCoroutine(liangPanel.ShowLiang());
                                    }
                                }
                                else
                                {
                                    //他人直接显示
                                    cardPanel.SetCardType(data.handCards[i].cardType, index, "Common/NN/Image/MPQZ/",true);
                                }
                            }
                        }
                    }     
                    // The hand's slot view is refreshed even when cardData is empty, which clears
                    // that slot's cards.
                    cardPanel.CardView[index].RefreshPrefabs(cardData);
                    //是否显示下注
                    if (data.handCards[i].listPos.four != 0)
                    {
                        // A nonzero listPos.four is the placed bet, shown with display type 1, the
                        // bet display; type 0 is used for grab multiples.
                        playerPanel.player[index].SetPlayerMultiple(data.handCards[i].listPos.four,true,1);
                    }
                }
                //显示计时
                if (text != "")
                {
                    // The text stays empty unless the local player is watching, so only watchers
                    // get the desk countdown. The last phase text set in the loop wins.
                    StartCoroutine(deskPanel.SetTimer(data.deskTime, text));
                }
            }
            //向玩家面板传送玩家基础数据
            playerPanel.UpdateUser(data.role, true);
        }

        /// <summary>
        /// 玩家进入通知
        /// </summary>
        public void UpdatePlayer(EventX obj)
        {
            PBSynTBEnterGame data = (PBSynTBEnterGame)obj.mData;
            // Each join adds one with no upper bound. The role is given its seat from the message
            // before being sent to the player panel as a one-item update, where SetDeskInfo passes
            // true for the full list.
            playerCount++;
            Debug.Log("玩家进入 剩余数量:" + playerCount + "   加入位置:" + data.pos);
            data.role.station = data.pos;
            PlayerBase[] playerdatas = { data.role };
            playerPanel.UpdateUser(playerdatas,false);
        }

        /// <summary>
        /// 玩家退出
        /// </summary>
        public void PlayerExit(EventX obj)
        {
            PBSynPlayerLeave data = (PBSynPlayerLeave)obj.mData;
            // Only a leave whose third field is 1 lowers the count, but the player panel is told
            // about every leave, with that field passed on.
            if (data.roleLeave.three == 1)
            {
                playerCount--;
                Debug.Log("玩家退出 剩余数量:" + playerCount + "   退出位置:" + data.roleLeave.two);
            }
            playerPanel.PlayerLeave(data.roleLeave.two, data.roleLeave.three);
            // When one player is left, the waiting state is applied after one second, but only if
            // nobody has joined by then.
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(1));
            }
        }

        /// <summary>
        /// 等待其他玩家加入倒计时
        /// </summary>
        /// <param name="timer">等待时间</param>
        public IEnumerator WaitOtherPlayer(int timer)
        {
            // After the delay the count is checked again, so a join during the wait leaves the
            // desk state unchanged.
            yield return new WaitForSeconds(timer);
            if (playerCount == 1)
            {
                deskPanel.SetState(1);
            }
        }

        /// <summary>
        /// 发牌
        /// </summary>
        public void SendCard(EventX obj)
        {
            // Deals are ignored while the desk is waiting. The desk countdown is zeroed and a new
            // card panel is created.
            if (deskState != 0)
            {
                deskPanel.t = 0;
                PBDealCard data = (PBDealCard)obj.mData;
                // A new card panel is created for every deal.
                cardPanel = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
                // This holds one screen slot per dealt hand, in message order, and is handed to
                // the deal animation. It has room for five hands, one per seat.
                int[] index = new int[5];
                // Defaults to five cards per hand and is replaced by the count of the last hand
                // that arrives with values, normally the local hand.
                int length = 5;
                List<CardItemData> cardData = new List<CardItemData>();
                for (int i = 0; i < data.handCard.Length; i++)
                {
                    int newIndex = ChairNOToNewCoordinate(data.handCard[i].roleInfo.value, myStation);
                    index[i] = newIndex;
                    Vector3 cardSize = new Vector3(1.1f, 1.1f, 1.1f);
                    if (newIndex > 0)
                    {
                        cardSize = new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    List<CardItemData> playerData = new List<CardItemData>();
                    if (data.handCard[i].handCards == null)
                    {
                        // Face-down placeholders are added only to an empty view, so a view that
                        // already holds cards is refreshed empty. Cards here are created without
                        // animation because SendCardAnim animates the deal.
                        if (cardPanel.CardView[newIndex].ListData.Count == 0)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                playerData.Add(new CardItemData { value = 0, num = j, player = i, isLiang = false, isPlayAnim = false, size = cardSize });
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < data.handCard[i].handCards.Length; j++)
                        {
                            playerData.Add(new CardItemData { value = data.handCard[i].handCards[j], num = j, player = i, isLiang = true, isPlayAnim = false, size = cardSize });
                        }
                        length = data.handCard[i].handCards.Length;
                        // cardData ends up as the last hand with visible values and is passed to
                        // the deal animation.
                        cardData = playerData;
                    }
                    cardPanel.CardView[newIndex].RefreshPrefabs(playerData);
                }
                // Non-watchers get the show-card panel started immediately, while watchers see a
                // "showing cards" countdown from the message's desk time.
                if (!isWatch)
                {
                    liangPanel = NuiManager.Instance.AddStaticPanel<LiangPanel>(typeof(LiangPanel));
                    StartCoroutine(liangPanel.ShowLiang());
                }
                if (isWatch)
                {
                    StartCoroutine(deskPanel.SetTimer(data.deskTime, "摊牌中：")); 
                }
                // The final false is passed through to the card panel's deal animation.
                StartCoroutine(cardPanel.SendCardAnim(index, data.handCard.Length, length,cardData,false));
            }
        }

        /// <summary>
        /// 抢庄通知
        /// </summary>
        public void QiangZhuang(EventX obj)
        {
            if (deskState != 0)
            {
                deskPanel.t = 0;
                // A grab notice marks the desk as in play, so the round handlers that check
                // deskState run from here on.
                deskState = 2;
                // The fixed 5 exceeds 2, so DelayQiangZhuang takes its new-round branch: GameInit,
                // the start animation, then a 1.6 s wait before the grab panel opens with a
                // 5-second countdown. The message's own timer is only used for the watcher
                // countdown.
                StartCoroutine(DelayQiangZhuang(5));//抢庄倒计时
                QiangTimer data = (QiangTimer)obj.mData;
                if (isWatch)
                {
                    StartCoroutine(deskPanel.SetTimer(data.timer, "抢庄中：")); 
                }
            }
        }

        /// <summary>
        /// 抢庄动画
        /// </summary>
        /// <param name="timer">倒计时</param>
        public IEnumerator DelayQiangZhuang(int timer)
        {
            // Only delays above 2 start a new round. SetDeskInfo passes at most 2 to reopen the
            // grab panel mid-round without resetting the table.
            if (timer > 2)
            {
                if (!isWatch)
                {
                    deskPanel.SetState(-1);
                }
                // GameInit runs synchronously when the coroutine starts, before the yield, so
                // panels, zhuangStation and isWatch are already reset when StartCoroutine returns
                // to the caller.
                GameInit();
                StartCoroutine(deskPanel.GameStartAnim());
                yield return new WaitForSeconds(1.6f);
            }
            // 抢庄UI
            if (xiaZhuPanel != null)
            {
                // Any earlier bet or grab panel is removed first, so only one of these panels
                // exists at a time.
                xiaZhuPanel.RemoveStaticPanel();
            }
            xiaZhuPanel = NuiManager.Instance.AddStaticPanel<XiaZhuPanel>(typeof(XiaZhuPanel));
            xiaZhuPanel.stateText.text = "请抢庄：";
            // Panel state 0 means grabbing and 1 means betting, matching the state on each
            // multiple item.
            xiaZhuPanel.state = 0;
            xiaZhuPanel.t = timer;
            // The grab choices are the multiples 0, 1, 2 and 4, where 0 is the no-grab option.
            List<MultipleItemData> multipleData = new List<MultipleItemData>();
            multipleData.Add(new MultipleItemData { state = 0, multiple = 0, xiaZhuPanel = xiaZhuPanel,isXiaZhu = true});
            multipleData.Add(new MultipleItemData { state = 0, multiple = 1, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
            multipleData.Add(new MultipleItemData { state = 0, multiple = 2, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
            multipleData.Add(new MultipleItemData { state = 0, multiple = 4, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
            xiaZhuPanel.MultipleView.RefreshPrefabs(multipleData);
        }

        /// <summary>
        /// 抢庄结果
        /// </summary>
        public void QiangZhuangResult(EventX obj)
        {
            if (deskState != 0)
            {
                PBSynBanker data = (PBSynBanker)obj.mData;
                // Each result message carries one player's grab as seat (key) and multiple
                // (value). It is shown on that player's slot and recorded by slot.
                int qiangIndex = ChairNOToNewCoordinate(data.grab.key, myStation);
                playerPanel.player[qiangIndex].SetPlayerMultiple(data.grab.value, true, 0);
                qiangPlayers.Add(qiangIndex, data.grab.value);
                // A nonzero banker ends grabbing. The grab dictionary must already hold the
                // banker's slot, or the lookup of its multiple throws.
                if (data.banker != 0)
                {
                    deskPanel.t = 0;
                    zhuangStation = data.banker;
                    int zhuangIndex = ChairNOToNewCoordinate(data.banker, myStation);
                    playerPanel.SetZhuang(qiangPlayers, zhuangIndex, qiangPlayers[zhuangIndex]); //设置庄家
                    // The grabs are cleared after the banker is set, so the next round's Add calls
                    // start from an empty dictionary.
                    qiangPlayers.Clear();                    
                }
            }
        }

        /// <summary>
        /// 下注动画
        /// </summary>
        /// <param name="timer">倒计时</param>
        public IEnumerator DelayXiaZhu(int timer)
        {
            // Waits a fixed 2 seconds before changing any panel, whatever the countdown argument
            // is.
            yield return new WaitForSeconds(2);
            if (xiaZhuPanel != null)
            {
                xiaZhuPanel.RemoveStaticPanel();
            }
            // The banker does not bet, so only the desk state changes for it. Every other player
            // gets the bet panel with multiples 5, 10, 15 and 20.
            if (zhuangStation == myStation)
            {
                deskPanel.SetState(2);
            }
            else
            {
                xiaZhuPanel = NuiManager.Instance.AddStaticPanel<XiaZhuPanel>(typeof(XiaZhuPanel));
                xiaZhuPanel.stateText.text = "请投注：";
                xiaZhuPanel.state = 1;
                xiaZhuPanel.t = timer;
                List<MultipleItemData> multipleData = new List<MultipleItemData>();
                multipleData.Add(new MultipleItemData { state = 1, multiple = 5, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
                multipleData.Add(new MultipleItemData { state = 1, multiple = 10, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
                multipleData.Add(new MultipleItemData { state = 1, multiple = 15, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
                multipleData.Add(new MultipleItemData { state = 1, multiple = 20, xiaZhuPanel = xiaZhuPanel, isXiaZhu = true });
                xiaZhuPanel.MultipleView.RefreshPrefabs(multipleData);
            }           
        }

        /// <summary>
        /// 下注通知
        /// </summary>
        public void XiaZhu(EventX obj)
        {
            if (deskState != 0)
            {
                deskPanel.t = 0;
                if (!isWatch)
                {
                    // The current xiaZhuTimer is passed by value at this call, so resetting it on
                    // the next line does not change this countdown.
                    StartCoroutine(DelayXiaZhu(xiaZhuTimer));
                }
                xiaZhuTimer = 5;
                // The desk countdown is shown for the banker or a watcher, and the banker case
                // needs a real message because its timer comes from the message. SetDeskInfo calls
                // this method with null only for a non-banker.
                if ((zhuangStation == myStation && obj != null) || isWatch)
                {
                    XiaZhuTimer data = (XiaZhuTimer)obj.mData;
                    StartCoroutine(deskPanel.SetTimer(data.timer, "下注中："));
                }
            }
        }

        /// <summary>
        /// 下注结果
        /// </summary>
        public void XiaZhuResult(EventX obj)
        {
            if (deskState != 0)
            {
                PBSynBetCoin data = (PBSynBetCoin)obj.mData;
                int xiaZhuIndex = ChairNOToNewCoordinate(data.bets.key, myStation);
                // Each bet message carries one seat (key) and its bet (value), shown with display
                // type 1 on that player's slot.
                playerPanel.player[xiaZhuIndex].SetPlayerMultiple(data.bets.value,true,1);
            }
        }

        /// <summary>
        /// 亮牌
        /// </summary>
        public void Liang(EventX obj)
        {
            if (deskState != 0)
            {
                PBSynShowCard data = (PBSynShowCard)obj.mData;            
                int index = ChairNOToNewCoordinate(data.handCard.roleInfo.value, myStation);
                // Other players' cards are turned over in place on the card items their view
                // already holds, so that view must have at least as many items as the message has
                // cards.
                if (data.handCard.roleInfo.value != myStation)
                {
                    for (int i = 0; i < data.handCard.handCards.Length; i++)
                    {
                        int value = data.handCard.handCards[i];
                        int num = i;
                        bool isPlayAnim = true;
                        cardPanel.CardView[index].ListData[i].GetComponent<CardItem>().ShowCard(value, num, 0, isPlayAnim);
                    }
                }
                else
                {
                    //显示亮牌
                    cardPanel.CardView[0].gameObject.SetActive(false);
                    // The local shown hand moves from view 0 to view 5 and is rebuilt at 0.7 scale
                    // with each card face up and animated.
                    cardPanel.CardView[5].gameObject.SetActive(true);
                    List<CardItemData> cardData = new List<CardItemData>();             
                    Vector3 cardSize = new Vector3(0.7f, 0.7f, 0.7f);
                    for (int i = 0; i < data.handCard.handCards.Length; i++)
                    {
                        cardData.Add(new CardItemData { value = data.handCard.handCards[i], num = i, player = index, isLiang = true, isPlayAnim = true, size = cardSize });
                    }
                    cardPanel.CardView[5].RefreshPrefabs(cardData);
                }
                // The card-type image is set for every shown hand, on the local slot 0 or on the
                // other player's slot.
                cardPanel.SetCardType(data.handCard.cardType, index, "Common/NN/Image/MPQZ/",true);
            }            
        }

        /// <summary>
        /// 游戏结算
        /// </summary>
        public void GameEnd(EventX obj)
        {
            if (deskState != 0)
            {
                deskPanel.t = 0;
                // Settlement sets the desk to 1 rather than 0, so messages of the next round are
                // still handled.
                deskState = 1;
                List<int> index = new List<int>();
                List<int> loseindex = new List<int>();
                // Both arrays are indexed by screen slot, with one entry per seat. A slot without
                // a result keeps -1.
                long[] coin = { -1, -1, -1, -1, -1 };
                long[] ResultCoin = { -1, -1, -1, -1, -1 };
                PBSynEndMatch data = (PBSynEndMatch)obj.mData;
                settlementPanel = NuiManager.Instance.AddStaticPanel<SettlementPanel>(typeof(SettlementPanel));
                int newIndex = 0;
                for (int i = 0; i < data.result.Length; i++)
                {
                    //判断是否对自己播放胜利动画
                    if (data.result[i].param5 == myStation)
                    {
                        // The win or lose sound and banner play only for the local seat and only
                        // when param1 is exactly 1 or 0.
                        if (data.result[i].param1 == 1)
                        {
                            AudioManager.Instance.PlayAloneSound("Common/NN/Audio/game_win");
                            settlementPanel.SetSettlement(true);
                        }
                        else if(data.result[i].param1 == 0)
                        {
                            AudioManager.Instance.PlayAloneSound("Common/NN/Audio/game_over");
                            settlementPanel.SetSettlement(false);
                        }
                    }

                    newIndex = ChairNOToNewCoordinate((int)data.result[i].param5, myStation);
                    // A param1 of 0 puts the slot in the losing list, and any other value puts it
                    // in the winning list.
                    if (data.result[i].param1 == 0)
                    {
                        loseindex.Add(newIndex);
                    }
                    else
                    {
                        index.Add(newIndex);
                    }
                    // param4 is stored per slot for the settlement animation. The matching
                    // resultPlayerCoin value, if present, fills the second array for the same
                    // slot.
                    ResultCoin[newIndex] = data.result[i].param4;
                    //是否有沟牌
                    for (int j = 0; j < data.resultPlayerCoin.Length; j++)
                    {
                        if (data.result[i].param5 == data.resultPlayerCoin[j].key)
                        {
                            coin[newIndex] = data.resultPlayerCoin[j].value;
                        }
                    }
                }
                // The banker's slot is computed from zhuangStation for the coin animation.
                newIndex = ChairNOToNewCoordinate(zhuangStation, myStation);
                StartCoroutine(settlementPanel.ShowCoinAnim(index, loseindex, newIndex, coin, ResultCoin));
                // Settlement runs half a second past the message's desk time before the settlement
                // panel's GameStart is called.
                StartCoroutine(settlementPanel.GameStart(data.deskTime + 0.5f));
            }
        }
        #endregion

        #region
        /// <summary>
        /// 获取玩家在新坐标系下位置
        /// </summary>
        /// <param name="station">座位值</param>
        /// <param name="MyChairNO">旧坐标系自己位置</param>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {
            // Rotates server seats so that the local seat becomes slot 0 and the others follow in
            // seat order around five places. Example with MyChairNO 3: seat 4 gives (4+5-3)%5 = 1,
            // and seat 1 gives (1+5-3)%5 = 3. The added 5 keeps the left side from going negative
            // when the seat is below MyChairNO.
            return (station + 5 - MyChairNO) % 5;
        }

        /// <summary>
        /// 获取旧坐标系座位
        /// </summary>
        /// <param name="index">新坐标系位置</param>
        /// <param name="MyChairNO">自己的旧坐标系位置</param>
        /// <returns>旧坐标系位置</returns>
        public int stationToChairNO(int index, int MyChairNO)
        {
            // Inverse rotation from screen slot back to seat. Example with MyChairNO 3: slot 3
            // gives (3+3)%5 = 1, which matches seat 1 in the forward example.
            return (index + MyChairNO) % 5;
        }
        #endregion
    }
}
