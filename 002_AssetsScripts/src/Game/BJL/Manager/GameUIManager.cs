/*
 * Runs the client side of the baccarat tables: it sends the hall, room-list, desk, bet, exit and
 * online-player requests, and turns the server's replies into panel changes. Init subscribes each
 * reply handler on the event manager and OnReset removes the same set, so the two lists must
 * change together. The usual path is a hall request, then a desk list (DataPBBjlDeskList) on the
 * room panel, then entering a desk (DataPBEnterBjlDeskRs), then bet echoes (DataPBTriple), then
 * settlement (DataPBBjlResult), whose coroutines reset the desk for the next round. The panel
 * references, balance, selected chip and the betting flags are shared state that every handler
 * reads and rewrites.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.BJL;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using foundation;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.BJL.Manager
{
    /// <summary>
    /// Singleton that owns the open baccarat panels and the betting state; each panel field is null
    /// until OpenPanel creates it, and most handlers check for null before touching one.
    /// </summary>
    public class GameUIManager : GameSingle<GameUIManager>
    {
        public RoomPanel RoomPanel_;//房间面板
        public DeskPanel DeskPanel_;//游戏面板
        public PlayerPanel PlayerPanel_;//玩家面板
        public ChipPanel ChipPanel_;
        public LHDSettingPanel Setpanel_;//设置界面
        public BROtherPlayerPanel BROtherPlayerPanel_;//在线玩家界面
        /// <summary>
        /// Set by ClientReadyToServer_100; while it is zero, DataPBGameEnterGameRs shows no error
        /// for a failed enter-game reply.
        /// </summary>
        private int GamePos;//判断是从哪边进来的
        /// <summary>
        /// Own seat index, for use with ChairNOToNewCoordinate, which rotates seats so the given
        /// own seat maps to 0.
        /// </summary>
        public int myStation = 4;//自已的位置
        private ConfigJson ChipData;        //选中筹码
        public ConfigJson[] _ConfigJson;  //筹码配置
        /// <summary>
        /// Chip id chosen through the ChooseChip event; -1 means no chip is chosen, and SendChip
        /// refuses to bet in that state.
        /// </summary>
        public int Btnid = -1;//当前筹码

        public float BesSum = 0;                    //下注总额
        /// <summary>
        /// Balance in the server's gold units, where 1000 units count as one yuan in the SendChip
        /// limit check; replaced by each desk list and each settlement.
        /// </summary>
        public float ThisMoney = 0;             //当前余额
        /// <summary>
        /// Desk id of the last entry in the most recent desk list.
        /// </summary>
        public int Lastroom = 0;//最后一个桌子
        public int gametime = 20;
        /// <summary>
        /// Cleared on settlement and on entering a desk; when it is true, leaving the desk asks for
        /// confirmation first.
        /// </summary>
        public bool ThisInput = false;       //能否下注判断

        /// <summary>
        /// True only while bets are accepted; SendChip rejects clicks while it is false.
        /// </summary>
        public bool IsInput = false;   //下注状态
        private string AudioPath = "Game/BJL/Images/sound_mp3/";//音频读取路径
        /// <summary>
        /// Room-list type last requested through SendRoom.
        /// </summary>
        private int What = 1;//当前动画显示的界面
        public bool Is_Horizontal = true;
        /// <summary>
        /// Delay before DataPBBjlDeskList_ fills the rooms; it is rewritten there to 0 or 0.7
        /// seconds from Count_pos.
        /// </summary>
        public float WaitforTime_ = 0.6f;
        /// <summary>
        /// 记录玩家下注区域和下注筹码，续押
        /// </summary>
        public Dictionary<int, int> SavedBetInfo = new Dictionary<int, int>();
        /// <summary>
        /// 开始发牌前是否需要播放声音
        /// </summary>
        public bool IsBack = true;

        /// <summary>
        /// Number of players in the last desk-entry reply.
        /// </summary>
        private int playerCount = 0;
        /// <summary>
        /// Raised once for each desk request sent; any nonzero value removes the room-fill delay in
        /// DataPBBjlDeskList_.
        /// </summary>
        public int Count_pos = 0;  // 请求进入桌子要+1
        /// <summary>
        /// Set to true at the end of a desk-entry reply that is not a batch-room redirect.
        /// </summary>
        public GameObject ReBetBtn;
        public bool IsLoadComplete;

        /// <summary>
        /// Called when the game restarts: it asks for hall data, stops the music, and picks the
        /// layout flag from the active scene's name, so any scene other than BJL_Horizontal is
        /// treated as vertical.
        /// </summary>
        public override void Restart()
        {
            SendHalldata();
            //清除背景音乐
            AlwaySingle<AudioManager>.Instance.StopBgm();
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name == "BJL_Horizontal")
            {
                Is_Horizontal = true;
            }
            else
            {
                Is_Horizontal = false;
            }
        }


        #region 初始化
        /// <summary>
        /// Each reply type is routed by its packet class. ChooseChip comes from the UI and
        /// ReconnectionGame from the network manager. Each subscription here has a matching removal
        /// in OnReset.
        /// </summary>
        protected override void Init()
        {
            //退出桌子回包
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBInt>(DataPBInt);
            //百家乐赔付信息
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBjlResult>(DataPBBjlResult);
            //进入百家乐回包
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBEnterBjlRs>(DataPBEnterBjlRs);
            //进入桌子回包
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBEnterBjlDeskRs>(DataPBEnterBjlDeskRs);
            //下注数据
            AlwaySingle<EventManager>.Instance.AddVoEventListener<ChipInfo>(DataPBTriple);
            //指定桌子列表
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBjlDeskList>(DataPBBjlDeskList);
            //进入游戏
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBGameEnterGameRs>(DataPBGameEnterGameRs);
            //在线玩家数据
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPlayerList>(PBPlayerList);
            //选择筹码
            AlwaySingle<EventManager>.Instance.addEventListener("ChooseChip", ChooseChip);
            //断线重连点击确定之后重新加载场景
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
        }

        #endregion


        #region 销毁界面
        /// <summary>
        /// Undoes every subscription made in Init, so a reset singleton does not run the handlers
        /// twice.
        /// </summary>
        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBInt>(DataPBInt);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBjlResult>(DataPBBjlResult);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBEnterBjlRs>(DataPBEnterBjlRs);//进入百家乐回包
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBEnterBjlDeskRs>(DataPBEnterBjlDeskRs);//进入桌子回包
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<ChipInfo>(DataPBTriple);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBjlDeskList>(DataPBBjlDeskList);//获取桌子列表
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBGameEnterGameRs>(DataPBGameEnterGameRs);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPlayerList>(PBPlayerList);
            AlwaySingle<EventManager>.Instance.removeEventListener("ChooseChip", ChooseChip);//选择筹码
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);//断线重连
        }
        #endregion


        #region 点击进入游戏
        /// <summary>
        /// 进入指定场次中可以进入的任意桌子
        /// </summary>
        ///<param name="room_type_">场次</param>
        ///<param name="game_type_">游戏类型 百家乐</param>//code=100
        private void ClientReadyToServer_100(int room_type_ = 231, int game_type_ = 23)
        {
            // A nonzero room type here turns on error reporting in DataPBGameEnterGameRs.
            GamePos = room_type_;
            PBGameEnterGame pBGameEnterGame = new PBGameEnterGame();
            pBGameEnterGame.room_type = room_type_;
            pBGameEnterGame.game_type = game_type_;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(pBGameEnterGame);
            GameDebug.LogGreen("请求进入百家乐");
        }
        #endregion

        #region 进入大厅数据
        private void SendHalldata()
        {
            //通知服务器，开始请求大厅数据
            CPacket cPacket = new CPacket();
            // A bare command packet with no body asks the server for hall data.
            cPacket.cmd = 520;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cPacket);
            GameDebug.LogGreen("请求获取大厅信息");
        }
        #endregion

        #region 请求进入桌子
        /// <summary>
        /// 进入桌子 (规则只在百家乐有用到)
        /// </summary>
        /// <param name="roomid"></param>
        public void SendTable(int roomid)
        {
            // A room id of 0 sends nothing and leaves Count_pos unchanged.
            if (roomid != 0)
            {
                PBInt pBInt = new PBInt();
                pBInt.value = roomid;
                // Command 216 with the desk id in value asks to sit at that desk; the reply
                // arrives in DataPBEnterBjlDeskRs.
                pBInt.cmd = 216;
                AlwaySingle<NetWorkManager>.Instance.SendPacket(pBInt);
                GameDebug.LogGreen("请求进入桌子 " + roomid);
                Count_pos++;
            }
        }

        #endregion

        #region 界面操作控制
        /// <summary>
        /// 退出桌子
        /// </summary>
        public void SendBackTable()
        {
            // In the confirm case the exit is sent only from the dialog's confirm callback; the
            // return stops a second, unconfirmed send.
            if (ThisInput)
            {
                UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?", () =>
                {
                    Sendback();
                });
                return;
            }

            Sendback();
        }
        public void Sendback()
        {
            CPacket cPacket = new CPacket();
            // Command 217 asks to leave the desk; the reply arrives in DataPBInt.
            cPacket.cmd = 217;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cPacket);
            // Clearing IsBack makes the pending settlement refresh skip reopening the player
            // panel, because it reads the flag before setting it back to true.
            IsBack = false;
            GameDebug.LogGreen("请求退出桌子");
        }
        //跳转到房间
        public void SendRoom(int value_ //场次
                             )
        {
            // The room panel is opened and a waiting indicator shown before the request goes out;
            // the list itself comes back through DataPBBjlDeskList.
            OpenPanel(BJLPanelType.Roompanel);//房间面板
            UGUITool.ShowWaiting(6, 5);
            What = value_;
            PBInt pBInt = new PBInt();
            pBInt.value = value_;
            pBInt.cmd = 523;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(pBInt);
            GameDebug.LogGreen("请求桌子列表" + value_);
        }
        //发送下注数据
        public void SendChip(int roomid_, int pos_, int chipid_)
        {
            PlayAudio(BJLAudioType.click, -1);
            // The balance is divided by 1000 before the limit check: a balance of 49999 gives
            // 49.999, which is below 50 and is refused, while 50000 gives exactly 50 and may bet.
            if (ThisMoney / 1000 < 50)
            {
                UGUITool.ShowMessageLog("低于50元不能下注");
                return;
            }
            if (Btnid == -1)
            {
                UGUITool.ShowMessageLog("未选择筹码");
                return;
            }
            // The checks run in order balance, chip chosen, betting open, so only the first
            // failing one shows its message; the click sound plays in every case.
            if (!IsInput)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }
            PBBjlChip pBBjlChip_ = new PBBjlChip();
            pBBjlChip_.roomId = roomid_;
            pBBjlChip_.pos = pos_;
            pBBjlChip_.chipId = chipid_;
            // Command 522 carries desk, bet area and chip id; the server's echo comes back as a
            // ChipInfo in DataPBTriple.
            pBBjlChip_.cmd = 522;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(pBBjlChip_);
            GameDebug.LogGreen("请求下注 房间id" + roomid_ + "|位置|" + pos_ + "|筹码id|" + chipid_);


        }
        //在线玩家列表
        public void Sendplaylist()
        {
            CPacket cPacket = new CPacket();
            // Command 524 requests the online-player list, which PBPlayerList forwards to the
            // online panel.
            cPacket.cmd = 524;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cPacket);
            GameDebug.LogGreen("请求在线玩家列表");
        }
        #endregion

        /// <summary>
        /// 断线重连
        /// </summary>
        /// <param name="x"></param>
        public void ReConectRoom(EventX x)
        {
            GameDebug.LogGreen("说明断线重连");
            // A reconnect does not reload the scene; it closes the panels, clears the chip choice
            // and asks for hall data again.
            setgamesenes(false);
        }



        #region 收协议 

        //进入对局 code = 200
        private void DataPBGameEnterGameRs(EventX obj)
        {
            PBGameEnterGameRs pBGameEnterGameRs = (PBGameEnterGameRs)obj.mData;
            GameDebug.LogGreen("DataPBGameEnterGameRs 100的返回信息");
            // Only when GamePos is nonzero are failures shown: code 101 gets a fixed in-game
            // message, and any other code except 200 shows the server's error text.
            if (GamePos != 0)
            {
                if (pBGameEnterGameRs.code != 200)
                {
                    if (pBGameEnterGameRs.code == 101)
                    {
                        UGUITool.ShowMessageLog("当前正在游戏中");
                        return;
                    }
                    UGUITool.ShowMessageLog(pBGameEnterGameRs.error, false);
                    return;
                }
            }
        }

        //退出桌子回包
        private void DataPBInt(EventX obj)
        {
            // Leaving a desk closes the desk, player, chip and settings panels, then asks for the
            // type 1 room list and drops the tracked chip objects.
            PBInt pBInt = (PBInt)obj.mData;

            if (DeskPanel_ != null)
            {
                DeskPanel_.RemoveStaticPanel();
            }
            if (PlayerPanel_ != null)
                PlayerPanel_.RemoveStaticPanel();
            if (ChipPanel_ != null)
            {
                ChipPanel_.RemoveStaticPanel();
            }
            if (Setpanel_ != null)
            {
                Setpanel_.RemoveStaticPanel();
            }
            SendRoom(1);//退出桌子后请求桌子列表
            BJLChipManger.Instance.m_ChipObjs.Clear();
            GameDebug.LogGreen("退出桌子");
        }

        //获取赔付信息回包 code=417
        private void DataPBBjlResult(EventX obj)
        {
            PBBjlResult PBBjlResult_ = (PBBjlResult)obj.mData;
            // Settlement clears the bet total and closes betting, and the server's Gold becomes
            // the new balance.
            BesSum = 0;                      //结算后下注条清零
            GameDebug.LogRed("桌子结算" + PBBjlResult_.time);
            IsInput = false;
            ThisMoney = PBBjlResult_.Gold;
            // On the room screen the room panel handles the settlement; the desk flow runs only
            // when a desk panel is open and cards came with the result.
            if (RoomPanel_ != null)
            {
                RoomPanel_.RoomSettlement(PBBjlResult_);
            }
            else if (DeskPanel_ != null && PBBjlResult_.cards != null)
            {
                if (ChipPanel_ != null)
                {
                    ChipPanel_.RefreshBtnIsOn();
                }
                DeskPanel_.RoomObject.SetActive(false);
                DeskPanel_.Settlementitem_.RoomObject = DeskPanel_.RoomObject;
                DeskPanel_.Settlementitem_.gameObject.SetActive(true);
                // Entry 1 of the card list feeds the first array and entry 0 the second; each
                // array holds that entry's three card values, in the order SetxianData expects.
                int[] UsStry = new int[] { PBBjlResult_.cards[1].cards.one, PBBjlResult_.cards[1].cards.two, PBBjlResult_.cards[1].cards.three };
                int[] Usxian = new int[] { PBBjlResult_.cards[0].cards.one, PBBjlResult_.cards[0].cards.two, PBBjlResult_.cards[0].cards.three };
                ThisInput = false;
                // Three coroutines start together: the result display, the chip collection at time
                // minus 2 seconds, and the desk refresh at time seconds. With time 10 the chips
                // move at 8 s and the desk resets at 10 s.
                StartCoroutine(DeskPanel_.Settlementitem_.SetxianData(UsStry, Usxian, PBBjlResult_.result));
                StartCoroutine(OnCollectingChips(PBBjlResult_));
                StartCoroutine(Init(PBBjlResult_));

                // Clearing both flags makes the first own bet echo of the next round empty
                // SavedBetInfo before recording, and the rebet button is greyed and disabled until
                // something enables it again.
                DeskPanel_.IsSavedBet = false;
                DeskPanel_.IsNormalBet = false;


                DeskPanel_.RebetBtn.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1,0.5f);
                DeskPanel_.RebetBtn.enabled = false;

            }
            GameDebug.LogGreen("桌子结算信息 房间id " + PBBjlResult_.roomId + "|结果|" + PBBjlResult_.result + "|类型|" + PBBjlResult_.type + "|时间|" + PBBjlResult_.time + "|下注信息|" + PBBjlResult_.chipInfo.Length);
        }
        /// <summary>
        /// 百家乐赔付后收筹码
        /// </summary>
        private IEnumerator OnCollectingChips(PBBjlResult PBBjlResult_)
        {
            // The wait is clamped at zero: a time of 1 would give -1, so collection starts at
            // once.
            yield return new WaitForSeconds(PBBjlResult_.time - 2 < 0 ? 0 : PBBjlResult_.time - 2);
            // result % 10 keeps the last decimal digit of the result code, for example 23 gives 3;
            // that digit picks the highlight and the chip collection.
            DeskPanel_.SetShowColor(PBBjlResult_.result % 10);
            if (PlayerPanel_ != null)
            {
                BJLChipManger.Instance.OnCollectingChips(
                    PBBjlResult_.showPlayerResult
                    , PBBjlResult_.roomId
                    , PBBjlResult_.result % 10
                    , PBBjlResult_.Gold);
            }
        }

        //百家乐刷新
        private IEnumerator Init(PBBjlResult PBBjlResult_)
        {
            // Runs when the settlement time ends and prepares the desk for the next round.
            yield return new WaitForSeconds(PBBjlResult_.time);


            DeskPanel_.Init();
            if (PBBjlResult_.player_list != null)
            {
                GameDebug.LogGreen("下一局玩家列表" + PBBjlResult_.player_list.Length);
                // With a new player list the player dictionary is cleared, and the panel is
                // reopened and filled only if the player has not asked to leave.
                PlayerPanel_.playerDict.Clear();
                if (IsBack)
                {
                    OpenPanel(BJLPanelType.player);
                    if (RoomPanel_ == null)
                        PlayerPanel_.UpdateUser(PBBjlResult_.player_list, false);
                }
            }
            if (PlayerPanel_ != null)
            {
                PlayerPanel_.Clone_Xingxing_Dic();

            }
            if (DeskPanel_ != null)
            {
                DeskPanel_.roomitem_.GameStart(PBBjlResult_, true);
            }

            //结算听到现在 点击筹码时自动把最新选择的筹码激活
            IsInput = true;
            if (ChipPanel_ != null)
            {
                ChipPanel_.SetChipSelect(Btnid);
            }

            
            // IsBack is restored to true here after the earlier check has used it, so the alert
            // and start sounds play 0.8 seconds apart.
            IsBack = true;
            if (IsBack)
            {
                PlayAudio(BJLAudioType.alert);
            }
            yield return new WaitForSeconds(0.8f);
            if (IsBack)
            {
                PlayAudio(BJLAudioType.start);
            }
        }

        //进入房间
        private void DataPBEnterBjlRs(EventX obj)
        {
            PBEnterBjlRs PBEnterBjlRs_ = (PBEnterBjlRs)obj.mData;
         
            // A room type of 0 is treated as type 1 when the room list is requested.
            SendRoom(PBEnterBjlRs_.type == 0 ? 1 : PBEnterBjlRs_.type);
            GameDebug.LogGreen("进入房间返回");
        }



        //进入桌子回包
        private void DataPBEnterBjlDeskRs(EventX obj)
        {
            PBEnterBjlDeskRs PBEnterBjlDeskRs_ = (PBEnterBjlDeskRs)obj.mData;
            if (PBEnterBjlDeskRs_.desk != null)
            {
                GameDebug.LogGreen("进入桌子返回状态" + PBEnterBjlDeskRs_.desk.state);
            }
            // Type 2 means the player already has bets in the batch room; the only action is a
            // prompt to reopen that room list.
            if (PBEnterBjlDeskRs_.type == 2)
            {
                UGUITool.ShowDoubleMessage("您当前已在批量房间下注，是否重连至批量房间？", () =>
                {
                    SendRoom(2);
                });
            }
            else
            {
                if (PBEnterBjlDeskRs_.player_list != null)
                {
                    GameDebug.LogGreen("玩家列表长度" + PBEnterBjlDeskRs_.player_list.Length);
                }


                // A desk in the reply replaces the chip and player panels with fresh ones, opens
                // the desk, chip and player panels, and closes the room panel.
                if (PBEnterBjlDeskRs_.desk != null)
                {
                    UGUITool.StopWaiting(0);
                    if (ChipPanel_ != null)
                    {
                        ChipPanel_.RemoveStaticPanel();
                    }
                    if (PlayerPanel_ != null)
                    {
                        PlayerPanel_.RemoveStaticPanel();
                    }
                    OpenPanel(BJLPanelType.Game);
                    OpenPanel(BJLPanelType.player);
                    ThisInput = false;
                    if (RoomPanel_ != null)
                    {
                        RoomPanel_.RemoveStaticPanel();
                    }
                    //总状态 0 初始完成 1下注 2开奖
                    if (PBEnterBjlDeskRs_.desk.state == 1)
                    {
                        IsInput = true;
                        if (ChipPanel_ != null)
                        {
                            GameDebug.LogGreen("測試預設投注111111    " + Btnid);
                        }
                        ChipPanel_.SetChipSelect(Btnid);
                        if (ChipPanel_ != null)
                        {
                            ChipPanel_.RefreshBtnIsOn(ThisMoney);
                        }
                    }
                    else
                    {
                        IsInput = false;
                        if (ChipPanel_ != null)
                        {
                            ChipPanel_.RefreshBtnIsOn();
                        }
                        DeskPanel_.Waitfor.SetActive(true);
                    }
                    if (DeskPanel_ != null)
                    {
                        // The desk's id, limit, timer, history and state are packed into one
                        // record so the desk's room item can redraw itself.
                        RoomitemData_ Roomitem_ = new RoomitemData_
                        {
                            RoomID = PBEnterBjlDeskRs_.desk.deskId,
                            RoomRule = PBEnterBjlDeskRs_.desk.limitRed,
                            Time_ = PBEnterBjlDeskRs_.desk.time,
                            Data = PBEnterBjlDeskRs_.desk.history,
                            state = PBEnterBjlDeskRs_.desk.state
                        };//刷新下注桌子RoomitemData_信息
                        DeskPanel_.roomitem_.RefreshChildData_(Roomitem_, PBEnterBjlDeskRs_.desk.deskId);
                        if (PBEnterBjlDeskRs_.desk.chipInfo != null)
                        {
                            // Bets already on the desk are replayed as reconnect entries, with
                            // their sums, so the chips on the table match the server.
                            for (int i = 0; i < PBEnterBjlDeskRs_.desk.chipInfo.Length; i++)
                            {
                                SendBetsData((int)PBEnterBjlDeskRs_.desk.chipInfo[i].roleId, PBEnterBjlDeskRs_.desk.chipInfo[i].pos, PBEnterBjlDeskRs_.desk.chipInfo[i].chipId, PBEnterBjlDeskRs_.desk.chipInfo[i].deskId
                                        , PBEnterBjlDeskRs_.desk.chipInfo[i].sum, true);
                            }
                        }
                    }
                    PlayerPanel_.Other.SetActive(true);

                    if (PBEnterBjlDeskRs_.player_list != null)
                    {
                        playerCount = PBEnterBjlDeskRs_.player_list.Length;
                        PlayerPanel_.UpdateUser(PBEnterBjlDeskRs_.player_list, false);
                    }
                }

                // Set even when the reply carried no desk, so long as it was not a batch-room
                // redirect.
                IsLoadComplete = true;
            }

            // Checked apart from the branches above: a nonzero deskId always prompts to reconnect,
            // and confirming sends a new desk request.
            if (PBEnterBjlDeskRs_.deskId != 0)
            {
                UGUITool.ShowDoubleMessage("您当前已在[" + PBEnterBjlDeskRs_.deskId + "]房间下注，是否重连至房间？", () =>
                {
                    SendTable(PBEnterBjlDeskRs_.deskId);
                });
            }
        }
        //筹码记录
        private void DataPBTriple(EventX obj)
        {
            // Each bet echo, from any player, is drawn only when a chip panel exists and, if a
            // desk is open, only for that desk's id; with no desk open, every echo goes through.
            ChipInfo chipInfo_ = (ChipInfo)obj.mData;
            if (chipInfo_ != null)
            {
                if (DeskPanel_ != null)
                {
                    if (chipInfo_.deskId == DeskPanel_.roomitem_.Roomid)
                    {
                        if (ChipPanel_ != null)
                            SendBetsData((int)chipInfo_.roleId, chipInfo_.pos, chipInfo_.chipId, chipInfo_.deskId, chipInfo_.sum);
                    }
                }
                else
                {
                    if (ChipPanel_ != null)
                        SendBetsData((int)chipInfo_.roleId, chipInfo_.pos, chipInfo_.chipId, chipInfo_.deskId, chipInfo_.sum);
                }
            }
            if (ChipPanel_ != null)
            {
                // The last bet-sound time is kept in PlayerPrefs and rewritten on every echo, so
                // the sound plays only after a 0.5 second gap. With the last sound at 10.0 and an
                // echo at 10.3, 10.5 is not below 10.3, so it is silent and 10.3 is stored.
                float bjltime = PlayerPrefs.GetFloat("bjltime") + 0.5f;
                if (bjltime < UnityEngine.Time.time)  //在0.5秒内没有播放第二次
                {
                    PlayAudio(BJLAudioType.bet);
                }
                PlayerPrefs.SetFloat("bjltime", Time.time);
            }
            GameDebug.LogYellow("下注返回：玩家id" + chipInfo_.roleId + "|位置|" + chipInfo_.pos + "|筹码id|" + chipInfo_.chipId + "|桌子id|" + chipInfo_.deskId + "|数量|" + chipInfo_.sum);

            // Only the player's own bets at a desk are recorded for rebet.
            if (chipInfo_.roleId != CommonManager.UserId || DeskPanel_ == null)
                return;
            #region 记录下注数据
            // The first own bet echo after a settlement, when IsNormalBet is false, empties the
            // rebet record of the old round before the new bet is stored.
            if (SavedBetInfo.Count > 0 && !DeskPanel_.IsNormalBet)
            {
                SavedBetInfo.Clear();
            }
            DeskPanel_.IsNormalBet = true;
            // Amounts add up for each bet area: two echoes on area 2 with chips worth 10 leave
            // SavedBetInfo[2] at 20.
            if (SavedBetInfo.ContainsKey(chipInfo_.pos))
            {
                SavedBetInfo[chipInfo_.pos] += ChipToMoney(chipInfo_.chipId);
            }
            else
            {
                SavedBetInfo.Add(chipInfo_.pos, ChipToMoney(chipInfo_.chipId));
            }
            GameDebug.LogYellow("存下注區域 : " + chipInfo_.pos + "  下注金額 : " + ChipToMoney(chipInfo_.chipId));
            foreach (var item in SavedBetInfo)
            {
                GameDebug.LogYellow("當前玩家下注資訊 ->  下注區域 : " + item.Key + "  下注金額 : " + item.Value);
            }
            #endregion     

            // A fresh own bet greys out and disables the rebet button for the rest of the round.
            DeskPanel_.RebetBtn.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1,0.5f);
            DeskPanel_.RebetBtn.enabled = false;

        }

        /// <summary>
        /// Public flag that nothing in this class reads or writes.
        /// </summary>
        public bool Is_startselect = false;
        //指定桌子列表
        private void DataPBBjlDeskList(EventX obj)
        {
            PBBjlDeskList PBBjlDeskList_ = (PBBjlDeskList)obj.mData;
             // Every desk list updates the balance, even one with no desks.
             ThisMoney = PBBjlDeskList_.curr_gold;
            // A nonzero deskId means the player is tied to a desk. The batch button is greyed and
            // disabled; if that desk is taking bets, it comes back after the desk's remaining
            // time.
            if (PBBjlDeskList_.deskId != 0)
            {
                if (RoomPanel_ != null)
                {
                    if (PBBjlDeskList_.deskList != null)
                    {
                        RoomPanel_.BtnPiliang.enabled = false;
                        RoomPanel_.BtnPiliang.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Color(0.3372549f, 0.3372549f, 0.3372549f, 0.5725490f);
                        foreach (var item in PBBjlDeskList_.deskList)
                        {
                            if (item.deskId == PBBjlDeskList_.deskId)
                            {

                                if (item.state == 1)  //下注中
                                {

                                    // The scale tween is used as a timer: its duration of
                                    // item.time seconds decides when the callback enables and
                                    // brightens the batch button again.
                                    RoomPanel_.transform.DOScale(Vector3.one, item.time).OnComplete(() =>
                                            {
                                                RoomPanel_.BtnPiliang.enabled = true;
                                                RoomPanel_.BtnPiliang.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Color.white;
                                            });
                                }

                            }
                        }
                    }
                }
                // With ischip equal to 1 the client goes straight back to the desk where it has
                // bets, and the list is not drawn.
                if (PBBjlDeskList_.ischip == 1)
                {
                    SendTable(PBBjlDeskList_.deskId);
                    return;
                }
            }
            else  //首页进来不存在掉线情况
            {           
                if (RoomPanel_ != null)
                    RoomPanel_.BtnPiliang.enabled = true;
            }
            if (PBBjlDeskList_.deskList != null && RoomPanel_ != null)
            {
                RoomPanel_.setgold(PBBjlDeskList_.curr_gold);
                // Both the first and the last entry of the list are read: a nonzero time on the
                // first entry opens betting.
                if (PBBjlDeskList_.deskList[0].time != 0)  //可下注时间不为0代表可以下注
                {
                    IsInput = true;
                }
                // If the last desk has type 1, the chip and player panels are closed on the room
                // screen; otherwise both are opened.
                if (PBBjlDeskList_.deskList[PBBjlDeskList_.deskList.Length - 1].type == 1)
                {
                    if (ChipPanel_ != null)
                        ChipPanel_.RemoveStaticPanel();
                    if (PlayerPanel_ != null)
                        PlayerPanel_.RemoveStaticPanel();
                }
                else
                {
                    OpenPanel(BJLPanelType.Chip);
                    OpenPanel(BJLPanelType.player);
                }
                // The chip choice is reset with every list, so a chip must be chosen again before
                // the next bet.
                Btnid = -1;
                Lastroom = PBBjlDeskList_.deskList[PBBjlDeskList_.deskList.Length - 1].deskId;
                for (int i = 0; i < PBBjlDeskList_.deskList.Length; i++)
                {
                    // Each desk is drawn with the last desk's id, the list length and the first
                    // desk's type, which the room panel uses for layout.
                    RoomPanel_.SetRoomdata(PBBjlDeskList_.deskList[i], PBBjlDeskList_.deskList[PBBjlDeskList_.deskList.Length - 1].deskId, PBBjlDeskList_.deskList.Length, PBBjlDeskList_.deskList[0].type);
                }
                GameDebug.LogGreen("桌子列表长度" + PBBjlDeskList_.deskList.Length + "|时间|" + PBBjlDeskList_.deskList[0].time);
            }
            else
            {
                GameDebug.LogGreen("桌子列表数据为空");
            }
        }
        /// <summary>
        /// Fills the room panel after a delay: none once any desk has been requested (Count_pos
        /// nonzero), otherwise 0.7 seconds.
        /// </summary>
        private IEnumerator DataPBBjlDeskList_(PBBjlDeskList PBBjlDeskList_)
        {
            if (Count_pos != 0)
            {
                WaitforTime_ = 0f;
            }
            else
            {
                WaitforTime_ = 0.7f;
            }
            yield return new WaitForSeconds(WaitforTime_);
            for (int i = 0; i < PBBjlDeskList_.deskList.Length; i++)
            {
                RoomPanel_.SetRoomdata(
                    PBBjlDeskList_.deskList[i],
                    PBBjlDeskList_.deskList[PBBjlDeskList_.deskList.Length - 1].deskId,
                    PBBjlDeskList_.deskList.Length, 
                    PBBjlDeskList_.deskList[0].type);
            }
        }

        //在线玩家回包
        public void PBPlayerList(EventX x)
        {
            PBPlayerList PBPlayerList_ = (PBPlayerList)x.mData;
            if (PBPlayerList_.list != null)
            {
                GameDebug.LogGreen("收到在线人员回包+" + PBPlayerList_.list.Length);
                // Needs the online panel to be open, as its field is used without a null check.
                BROtherPlayerPanel_.OnRefreshPBPlayerListData(PBPlayerList_);
            }
            else
            {
                GameDebug.LogGreen("在线玩家数据为空");
            }
        }

        #endregion
        //投注内容选择
        private void ChooseChip(EventX obj)
        {
            // The event carries the chosen chip's config, whose chip_id becomes the Btnid that
            // SendChip checks.
            ChipData = (ConfigJson)obj.mData;
            Btnid = ChipData.chip_id;
            GameDebug.LogGreen("收到选择的筹码信息 " + Btnid);
        }

        //应用程序焦点
        private void OnApplicationFocus(bool isFocus)
        {
            // On regaining focus the same soft reset as a reconnect runs: panels close, the chip
            // choice clears and hall data is requested again.
            if (isFocus)
            {
                setgamesenes(false);
            }
            else
            {
                GameDebug.LogRed("离开游戏");
            }
        }

        #region 界面打开关闭

        /// <summary>
        /// Closes each of the five panels that is present, leaving its field set as it was.
        /// </summary>
        public void clealPanel()
        {
            //房间面板
            if (RoomPanel_ != null)
                RoomPanel_.RemoveStaticPanel();
            //游戏界面 
            if (DeskPanel_ != null)
                DeskPanel_.RemoveStaticPanel();
            //用户数据界面
            if (PlayerPanel_ != null)
                PlayerPanel_.RemoveStaticPanel();
            //筹码选择界面
            if (ChipPanel_ != null)
                ChipPanel_.RemoveStaticPanel();
            //设置界面
            if (Setpanel_ != null)
                Setpanel_.RemoveStaticPanel();

        }
        #endregion

        #region 打开界面控制

        /// <summary>
        /// Creates the panel for the given type through the UI manager and keeps a reference to it
        /// for the handlers; Default and Card do nothing.
        /// </summary>
        public void OpenPanel(BJLPanelType BJLPanelType_)
        {
            switch (BJLPanelType_)
            {
                case BJLPanelType.Default:
                    break;
                case BJLPanelType.Roompanel:   //房间界面
                    RoomPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<RoomPanel>(typeof(RoomPanel));  //房间面板          
                    break;
                case BJLPanelType.Game:
                    // The Game case opens the desk and chip panels together and loads the chip
                    // config from the bundled text asset; the chip buttons are enabled against the
                    // account gold, not ThisMoney.
                    DeskPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel));//游戏界面 
                    ChipPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChipPanel>(typeof(ChipPanel));//筹码界面
                    TextAsset _ = ResourceManager.LoadABTextAsset("Common/Chip/Config/Chip");
                    ChipPanel_.SetBetsItem(JsonMapper.ToObject<ConfigJson[]>(_.text));
                   ChipPanel_.RefreshBtnIsOn(CommonManager.UserData.gold);
                    break;
                case BJLPanelType.SetPanel:
                    Setpanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel));//设置界面
                    // The settings panel is turned 90 degrees about the z axis after it is
                    // created.
                    Setpanel_.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    break;
                case BJLPanelType.RulePanel:
                    // The rules panel is opened without keeping a reference, so clealPanel and the
                    // reset paths do not close it.
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<RulePanel>(typeof(RulePanel));//规则界面


                    break;
                case BJLPanelType.Online:
                    BROtherPlayerPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel));//在线玩家界面
                    break;
                case BJLPanelType.Chip:
                    ChipPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChipPanel>(typeof(ChipPanel));//筹码界面
                    TextAsset _2 = ResourceManager.LoadABTextAsset("Common/Chip/Config/Chip");
                    ChipPanel_.SetBetsItem(JsonMapper.ToObject<ConfigJson[]>(_2.text));
                   ChipPanel_.RefreshBtnIsOn(CommonManager.UserData.gold);
                    break;
                case BJLPanelType.player:     //用户数据展示面板
                    PlayerPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel));   //玩家面板
                    PlayerBase playerBase = new PlayerBase();                 
                    // The player card shows the tracked balance, cut to a whole number, together
                    // with the account's name, avatar, frame, VIP level, IP and id.
                    playerBase.gold = (long)ThisMoney;        
                    playerBase.nick_name = CommonManager.UserData.nick;             
                   playerBase.head_icon = CommonManager.UserData.portrait; 
                    playerBase.head_frame= CommonManager.UserData.headFrame;            
                    playerBase.vip_level= CommonManager.UserData.vip;
                    playerBase.ip=CommonManager.UserData.ip;                
                    playerBase.roleId= CommonManager.UserId;           
                    PlayerPanel_.Updatethis(playerBase);
                    break;
                case BJLPanelType.Card:
                    break;
            }
        }
        #endregion

        #region 筹码下注显示
        /// <summary>
        /// Returns a chip's face value: the amount of the matching entry among the first eight of
        /// _ConfigJson, divided by 1000. An amount of 10000 gives 10; no match or a null config
        /// gives 0.
        /// </summary>
        public int ChipToMoney(int chipid)
        {
            for (int i = 0; i < 8; i++)
            {
                if (_ConfigJson != null && chipid == _ConfigJson[i].chip_id)
                {
                    return _ConfigJson[i].amount / 1000;
                }
            }
            return 0;
        }

        /// <summary>
        /// 下注数据
        /// </summary>
        /// <param name="Userid"></param>
        /// <param name="Region"></param>
        /// <param name="Chipid"></param>
        /// <param name="roomid"></param>
        /// <param name="isreconnect">是否为重连数据</param>
        /// <param name="sum">重连需要该数据</param>
        public void SendBetsData(int Userid, int Region, int Chipid, int roomid, int sum, bool isreconnect = false)
        {
            // Packs one bet, own or another player's, for the chip manager; Amount comes from
            // ChipToMoney and Sum carries the desk total during a reconnect replay.
            ChipData chipData = new ChipData();           //下注信息先存到这个容器
            chipData.Region = Region;                           //下注区域
            chipData.Chipid = Chipid;                           //筹码ID  
            chipData.Userid = Userid;                           //玩家Id
            chipData.Amount = ChipToMoney(Chipid);              //筹码面值
            chipData.IsReconnect = isreconnect;                 //是否是重连数据
            chipData.Sum = sum;
            bool IsCreateChip;          //是否创建筹码
            // Chips are created on the table only when a desk panel is open; the chip manager is
            // called only when a chip panel exists.
            if (DeskPanel_ != null)
            {
                IsCreateChip = true;
            }
            else
            {
                IsCreateChip = false;
            }


            if (ChipPanel_ != null)
            {
                BJLChipManger.Instance.BJLChipToAear(chipData, roomid, IsCreateChip);
            }
        }
        #endregion

        #region 座位显示处理（设置自己始终在第一个位置）
        /// <summary>
        /// Rotates a seat so MyChairNO becomes 0. With station 1 and own seat 3, (1 + 4 - 3) % 4 =
        /// 2; with station 3 and own seat 3 it is 0. Inputs from 0 to 3 give results from 0 to 3.
        /// </summary>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {

            return (station + 4 - MyChairNO) % 4;
        }
        #endregion

        #region 音效播放
        public void PlayAudio(BJLAudioType type, int value = -1)
        {
            // Point sounds play only when a value is given, as point_ followed by that value. The
            // default -1 plays nothing for point_.
            if (type == BJLAudioType.point_)
            {
                if (value != -1)
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + BJLAudioType.point_ + value);

                }
            }
            else
            {
                // The enum name is added to the sound folder path, so alert plays
                // Game/BJL/Images/sound_mp3/alert and point_ with 5 plays .../point_5.
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + type);
            }

        }

        #endregion    

        #region 加载场景
        /// <summary>
        /// True tears down both singletons and reloads the active scene; false keeps the scene and
        /// does a soft reset that closes panels, clears the chip choice and asks for hall data.
        /// </summary>
        private void setgamesenes(bool isload)
        {
            if (isload)
            {
                // DestroyImmediate removes both manager objects before the reload, so the reloaded
                // scene starts with new instances.
                DestroyImmediate(GameUIManager.Instance.transform.gameObject);
                DestroyImmediate(BJLChipManger.Instance.transform.gameObject);
                Scene scene = SceneManager.GetActiveScene();
                SceneManager.LoadScene(scene.name);
            }
            else
            {
                ClealPlayerDatas();
                ClealData();
                SendHalldata();
            }

        }
        #endregion

        /// <summary>
        /// 百家乐退出时清除数据
        /// </summary>
        private void ClealPlayerDatas()
        {
            // Closes the desk, player, room and chip panels but not the settings panel.
            if (DeskPanel_ != null)
                DeskPanel_.RemoveStaticPanel();
            if (PlayerPanel_ != null)
                PlayerPanel_.RemoveStaticPanel();
            if (RoomPanel_ != null)
                RoomPanel_.RemoveStaticPanel();
            if (ChipPanel_ != null)
                ChipPanel_.RemoveStaticPanel();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        private void ClealData()
        {
            // Only the selected chip is reset; the balance, flags and rebet record stay as they
            // are.
            Btnid = -1;
        }
    }
}
