/*
 * Runs one table of a banker-style card betting game on the client. It listens for server messages
 * and keeps the player's gold, banker flag, game phase and chosen chip. It turns server updates
 * into simpleDispatch events and panel calls. Restart sends a cmd 1000 packet and creates the
 * panels, while Init and OnReset add and remove the same listeners, so the two lists must stay
 * paired. SetDeskInfo opens betting and replays stored bets, and every bet, live or replayed, goes
 * out through SendBetsData as "BetsEvent". GameEnd deals the cards, then Liang reveals them, waits
 * out the remaining time and calls GameInit, which resets the panels and sends cmd 1000 again.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.BRNN;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using foundation;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Game.BRNN.UI;

namespace Assets.Scripts.Game.BRNN.Ui
{
    /// <summary>
    /// Panels and managers reach this through GameUIManager.Instance, and its simpleDispatch events
    /// (BetsEvent, the Refresh events, GameStartAmt, GameStopAmt, GameWaitFor, CollectingChips) are
    /// how it drives the UI.
    /// </summary>
    public class GameUIManager : GameSingle<GameUIManager>
    {
        public PlayerPanel playerPanel;
        public ChipPanel chipPanel;
        public DeskPanel deskPanel;
        public CardPanel cardPanel;
        public TexiaoPanel texiaoPanel;
        public BRNNWin_LosePanel BRNNWin_LosePanel_;

        /// <summary>
        /// Last chip chosen through the "ChooseChip" event, and btnid is set from it at the same
        /// moment. RequestBets checks btnid before it reads chip_id from here.
        /// </summary>
        ConfigJson ChipData;

        public GameState gameState;
        public string AudioPath = "Common/Lobby/Audio/Sound/";
        public ConfigJson[] _ConfigJson;

        /// <summary>
        /// Seconds left, copied from room info in SetDeskInfo. Liang takes its own parameter of the
        /// same name, which hides this field inside that method.
        /// </summary>
        public int remain_time;
        public PBBankerRoomInfo PBBankerRoomInfo_;
        public PBNiu100Result PBNiu100ResultInfo_;
        public bool IsReconnect = false;//是否断线重连
        public bool ThisInput = false;//筹码是否点击
        /// <summary>
        /// Gold in display units (server gold divided by 1000). ReceiveBetsSuccess lowers it by the
        /// chip value on each confirmed bet, and SetDeskInfo and GameEnd overwrite it from the
        /// server.
        /// </summary>
        public float ThisMoney;//本人当前金额
        public int ThisID;//本人ID
        /// <summary>
        /// Starts at 0, and SetDeskInfo sets it to 1. GameEnd switches it to 2 only when it is not
        /// already 1, so once room info has arrived it stays 1. A 2 means the first message seen
        /// was a result, so GameEnd fills in the players and replays bets itself.
        /// </summary>
        int EnterTheGame;//1是初次进入游戏2是其他
        public bool ThisISZhuang = false;
        public float BesSum;

        /// <summary>
        /// Same scale as ThisMoney but not lowered by bets. SetDeskInfo compares it with 50 to
        /// switch the bet buttons.
        /// </summary>
        public float Money; //可用金币 
        /// <summary>
        /// OpenPanel sets this to 1 when the recharge panel opens, and OnApplicationFocus skips its
        /// scene reload while it is 1 or 2.
        /// </summary>
        public int m_value;

        /// <summary>
        /// The panels are stored through Instance, so other code reading GameUIManager.Instance
        /// fields sees them. Handlers below null-check deskPanel and cardPanel for messages that
        /// arrive before these lines have run.
        /// </summary>
        public override void Restart()
        {
            ClientReadyToServer();

            GameUIManager.Instance.deskPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel));
            GameUIManager.Instance.chipPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChipPanel>(typeof(ChipPanel));
            GameUIManager.Instance.playerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel));
            GameUIManager.Instance.cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
            GameUIManager.Instance.texiaoPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TexiaoPanel>(typeof(TexiaoPanel));
            BRNNWin_LosePanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BRNNWin_LosePanel>(typeof(BRNNWin_LosePanel));

            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.LHDBG);
        }

        /// <summary>
        /// Each listener added here has a matching removal in OnReset. A new handler needs both, or
        /// it stays subscribed after a reset.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBankerRoomInfo>(SetDeskInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(PlayerEnter);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerExit);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBNiu100Result>(GameEnd);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairInt>(ReceiveBetsSuccess);
            AlwaySingle<EventManager>.Instance.addEventListener("ChooseChip", ChooseChip);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTripleList>(ReceiveDesktopChipChange);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBChipInfoEx>(AllUserSendChip);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBankerInfo>(ZhuangChange);
            
            // This listener sits on NetWorkManager, not EventManager, so its removal in OnReset
            // targets NetWorkManager too.
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBankerRoomInfo>(SetDeskInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(PlayerEnter);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerExit);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBNiu100Result>(GameEnd);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairInt>(ReceiveBetsSuccess);
            AlwaySingle<EventManager>.Instance.removeEventListener("ChooseChip", ChooseChip);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBChipInfoEx>(AllUserSendChip);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBTripleList>(ReceiveDesktopChipChange);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBankerInfo>(ZhuangChange);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
        }

        //选择筹码
        void ChooseChip(EventX obj)
        {
            // The cast expects the "ChooseChip" payload to be a ConfigJson, and any other type
            // throws InvalidCastException.
            ChipData = (ConfigJson)obj.mData;
            btnid = ChipData.chip_id;
        }

        /// <summary>
        /// Waits 3 s, then flips the card at index 3 of each hand, which GameEnd dealt face down.
        /// The card type for each hand appears after its own delay, spaced 0.8 s apart.
        /// </summary>
        public IEnumerator Liang(int[] card, int[] type, int remain_time, PBNiu100Result _PBNiu100Result)
        {
            yield return new WaitForSeconds(3);
            for (int i = 0; i < card.Length; i++)
            {
                int j = i; int h = i;
                bool jies = true;
                // j and h are plain copies of i. ListData[3] is the face-down card built in
                // GameEnd.
                cardPanel.CardView[i].ListData[3].GetComponent<CardItem>().ShuffleCard(card[i], j, h, jies);
                // Delay for hand h is h*0.8+0.5 s, so hand 2 shows its type at 2.1 s.
                var times = h * 0.8f + 0.5f;
                StartCoroutine(cardPanel.DelaySetCardType(type[i], i, "Game/BRNN/Images/", times));
            }
            // Time left after the 3 s wait. Above 9 it waits 4.5 s, starts chip collection, waits
            // 4.5 s more, then shows a wait timer for the rest minus 2. For example, remain_time
            // 20 gives 17, then 9 s of waits and a 6 s timer. Otherwise it just waits all of it,
            // so remain_time 10 waits 7 s.
            int fanpaijian = remain_time - 3;
            if (fanpaijian > 9)
            {
                yield return new WaitForSeconds(2);
                yield return new WaitForSeconds(2.5f);
                Debug.Log("----------");
                simpleDispatch("CollectingChips", _PBNiu100Result);
                yield return new WaitForSeconds(4.5f);
                if (deskPanel != null)
                {
                    StartCoroutine(deskPanel.SetTimer(fanpaijian - 9 - 2, $"Game/BRNN/Images/wait_text"));
                }
            }
            else
            {
                yield return new WaitForSeconds(fanpaijian);
            }
            // Ends the round. GameInit resets the panels and sends cmd 1000 for the next round.
            GameInit();
        }

        /// <summary>
        /// Returns tracked chip objects to the pool unless EnterTheGame is 2. It then sets
        /// IsReconnect so that later bet broadcasts carry the reconnect flag and GameEnd replays
        /// stored bets, until SetDeskInfo clears it again.
        /// </summary>
        public void IntData()
        {
            if (GameSingle<BRChipManger>.Instance.m_ChipObjs != null && EnterTheGame != 2)
            {
                for (int j = 0; j < GameSingle<BRChipManger>.Instance.m_ChipObjs.Count; j++)
                {
                    if (GameSingle<BRChipManger>.Instance.m_ChipObjs[j] != null)
                    {
                        // Null entries are skipped, and m_ChipObjs itself is not emptied here.
                        GameSingle<GamePoolManager>.Instance.IntoPool(GameSingle<BRChipManger>.Instance.m_ChipObjs[j].gameObject);
                    }
                }
            }
            IsReconnect = true;
            GameInit();
        }

        /// <summary>
        /// Resets cards, refreshes the bet totals and the chip-recovery state, then sends cmd 1000.
        /// playerPanel is used without a null check, so Restart must have created it first.
        /// </summary>
        public void GameInit()
        {
            if (cardPanel != null)
            {
                cardPanel.StartAnewRound();
            }
            GameUIManager.Instance.simpleDispatch("RefreshBetsSum", null);
            GameUIManager.Instance.simpleDispatch("RefreshThisSum", null);

            simpleDispatch("RefreshRecoveryChip", null);
            playerPanel.Clone_Xingxing_Dic();
            ClientReadyToServer();
        }

        /// <summary>
        /// -1 means no chip chosen, and RequestBets refuses to bet while it holds -1. SetDeskInfo
        /// sends it to RefreshSetChipSelect so the selection is shown again.
        /// </summary>
        public int btnid = -1;

        /// <summary>
        /// Only the Chongzhi case sets m_value, which keeps OnApplicationFocus from reloading the
        /// scene when focus returns. Enum values not listed here do nothing.
        /// </summary>
        public void OpenPanel(BRNNPanelType BRNNPanelType_)
        {
            switch (BRNNPanelType_)
            {
                case BRNNPanelType.Chongzhi:
                    m_value = 1;
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
                    break;
                case BRNNPanelType.Shezhi:
                    LHDSettingPanel lHDSettingPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel));
                    // The settings panel opens with its mask collider and mask colour turned off.
                    lHDSettingPanel.BaseNMaskCollider.IsCollider = false;
                    lHDSettingPanel.BaseNMaskCollider.IsColor = false;
                    break;
                case BRNNPanelType.Shengfu:
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<BRNNRecordPanel>(typeof(BRNNRecordPanel));
                    break;
            }
        }

        /// <summary>
        /// When focus returns, unless m_value is 1 or 2, this removes this manager and BRChipManger
        /// and reloads the active scene by name. State is then rebuilt from new server messages,
        /// the same steps ReConectRoom takes.
        /// </summary>
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                if (m_value != 1 && m_value != 2)
                {
                    // DestroyImmediate removes the objects within this call rather than at the end
                    // of the frame, as Destroy would.
                    DestroyImmediate(GameUIManager.Instance.transform.gameObject);
                    DestroyImmediate(GameSingle<BRChipManger>.Instance.transform.gameObject);
                    Scene currentScene = SceneManager.GetActiveScene();
                    SceneManager.LoadScene(currentScene.name);
                }
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }

        /// <summary>
        /// 玩家信息初始化
        /// </summary>
        private void PlayerInfoInit(PlayerBase[] player_list, PlayerBase bank_info, PlayerBase self_info)
        {
            GameSingle<BRPlayerManager>.Instance.LinkInit(player_list);

            int count = player_list.Length;
            if(count > 6)
            {
                count = 6;
            }
            PlayerBase[] list = new PlayerBase[count + 2];
            list[0] = bank_info;
            list[1] = self_info;
            for (int i = 0; i < count; i++)
            {
                list[i+2] = player_list[i];
            }
            if (playerPanel != null)
            {
                playerPanel.UpdateUser(list);
            }
        }

        /// <summary>
        /// 筹码id转换为金额
        /// </summary>
        /// <param name="chipid"></param>
        /// <returns></returns>
        public int ChipToMoney(int chipid)
        {
            for (int i = 0; i < 5; i++)
            {
                if (_ConfigJson != null && chipid == _ConfigJson[i].chip_id)
                {
                    return (_ConfigJson[i].amount / 1000);
                }
            }
            return 0;
        }

        /// <summary>
        /// 发送下注数据（信息下发给BRChipManger）
        /// </summary>
        /// <param name="Userid"></param>
        /// <param name="Region"></param>
        /// <param name="Chipid"></param>
        /// <param name="sum"></param>
        public void SendBetsData(int Userid, int Region, int Chipid, int sum,bool isreconnect=false)
        {
            ChipData chipData = new ChipData();
            chipData.Region = Region;
            chipData.Chipid = Chipid;
            chipData.Userid = Userid;
            chipData.Amount = ChipToMoney(Chipid);
            chipData.IsReconnect = isreconnect;
            chipData.Sum = sum;
            simpleDispatch("BetsEvent", chipData);
            // The bet sound plays only when more than 0.5 s have passed since the stored time. The
            // time is stored on every call, even a silent one: with a stored 10.0, a call at 10.3
            // is silent and stores 10.3, and one at 10.9 plays.
            if (PlayerPrefs.GetFloat("brnntime") + 0.5f < Time.time)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + BRNNAudioType.bet.ToString());
            }
            PlayerPrefs.SetFloat("brnntime", Time.time);
        }

        //请求下注
        public void RequestBets(int BetArea)
        {
            if (ThisISZhuang)
            {
                UGUITool.ShowMessageLog("庄家不能下注");
                return;
            }
            if (gameState != GameState.GameConduct)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }
            if (ThisMoney < 50)
            {
                UGUITool.ShowMessageLog("少于50不能下注");
                return;
            }
            if (btnid == -1)
            {
                UGUITool.ShowMessageLog("未选择筹码");
                return;
            }
            if (ThisMoney < 0)
            {
                UGUITool.ShowMessageLog("金币不足");
                return;
            }
            // cmd 401 carries the bet area as key and the chosen chip id as value.
            PBPairInt pPIS = new PBPairInt();
            pPIS.cmd = 401;
            pPIS.key = BetArea;
            pPIS.value = ChipData.chip_id;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(pPIS);
            Debug.Log("请求下注区域" + BetArea.ToString() + " //id" + ChipData.chip_id.ToString());
        }

        //客户端准备 
        private void ClientReadyToServer()
        {
            CPacket _CPacket = new CPacket();
            _CPacket.cmd = 1000;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(_CPacket);
        }

        //发送上庄
        public void SendShangZhuang()
        {
            // The message below shows straight after sending, without waiting for a reply. The
            // banker flag is set later by SetDeskInfo comparing role ids.
            CPacket _CPacket = new CPacket();
            _CPacket.cmd = 402;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(_CPacket);
            UGUITool.ShowMessageLog("您已申请上庄，等待下局游戏开始确认庄家");
        }
        /// <summary>
        /// Sends cmd 409 with no payload. Its reply is not handled in this class.
        /// </summary>
        public void RequestPlayer()
        {
            CPacket _CPacket = new CPacket();
            _CPacket.cmd = 409;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(_CPacket);
        }
        public void ReConectRoom(EventX x)
        {
            Debug.Log("说明断线重连");
            DestroyImmediate(GameUIManager.Instance.transform.gameObject);
            DestroyImmediate(GameSingle<BRChipManger>.Instance.transform.gameObject);
            Scene currentScene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(currentScene.name);
        }

        #region 游戏事件监听
        /// <summary>
        /// Only logs the banker's roleId. ThisISZhuang is set from room info in SetDeskInfo, not
        /// here.
        /// </summary>
        public void ZhuangChange(EventX x)
        {
            PBBankerInfo vo = (PBBankerInfo)x.mData;
            Debug.Log("-收到庄家信息--" + vo.bank_player.roleId.ToString());
        }
        //桌子信息
        public void SetDeskInfo(EventX obj)
        {
            PBBankerRoomInfo_ = (PBBankerRoomInfo)obj.mData;
            GameDebug.Log("桌子信息");
            gameState = GameState.GameConduct;
            // The start animation plays only when more than 3 s are left.
            if (PBBankerRoomInfo_.remain_time > 3)
            {
                simpleDispatch("GameStartAmt", null);
            }
            // Server gold is divided by 1000f, so 123450 becomes 123.45.
            ThisMoney = PBBankerRoomInfo_.self_info.gold / 1000f;
            Money = PBBankerRoomInfo_.self_info.gold / 1000f;
            simpleDispatch("RefreshSetZhuang", false);
            PlayerInfoInit(PBBankerRoomInfo_.player_list, PBBankerRoomInfo_.bank_info.bank_player, PBBankerRoomInfo_.self_info);
            // Banker status comes from comparing the banker's roleId with the player's own.
            if (PBBankerRoomInfo_.bank_info.bank_player.roleId == PBBankerRoomInfo_.self_info.roleId)
            {
                ThisISZhuang = true;
                // The banker gets 0 for the button refresh, while everyone else gets their gold
                // below.
                simpleDispatch("RefreshBtnIsOn", 0f);
                UGUITool.ShowMessageLog("恭喜上庄成功!");
                simpleDispatch("RefreshSetZhuang", false);
            }
            ThisID = (int)PBBankerRoomInfo_.self_info.roleId;
            remain_time = PBBankerRoomInfo_.remain_time;
            EnterTheGame = 1;
            if (remain_time > 0)
            {
                simpleDispatch("RefreshSetChipSelect", btnid);
                gameState = GameState.GameConduct;
                if (deskPanel != null)
                {
                    // The betting timer runs for remain_time - 1 seconds.
                    StartCoroutine(deskPanel.SetTimer(remain_time - 1, $"Game/BRNN/Images/bet_text"));
                }
            }
            // Every entry of the player's own chip list is replayed here. The reconnect
            // flag is set for it and for the others' totals.
            if (PBBankerRoomInfo_.chip_info.self_chip.list != null)
            {
                for (int i = 0; i < PBBankerRoomInfo_.chip_info.self_chip.list.Length; i++)
                {
                   SendBetsData((int)PBBankerRoomInfo_.self_info.roleId, PBBankerRoomInfo_.chip_info.self_chip.list[i].one, PBBankerRoomInfo_.chip_info.self_chip.list[i].two, PBBankerRoomInfo_.chip_info.self_chip.list[i].three, true);
                }
            }
            if (PBBankerRoomInfo_.chip_info.total_but_self.list != null)
            {
                for (int i = 0; i < PBBankerRoomInfo_.chip_info.total_but_self.list.Length; i++)
                {
                   SendBetsData(0, PBBankerRoomInfo_.chip_info.total_but_self.list[i].one, PBBankerRoomInfo_.chip_info.total_but_self.list[i].two, PBBankerRoomInfo_.chip_info.total_but_self.list[i].three, true);
                }
            }
            // Cleared after the replay, so later broadcasts arrive as live bets.
            IsReconnect = false;
            if (!ThisISZhuang)
            {
                simpleDispatch("RefreshBtnIsOn", PBBankerRoomInfo_.self_info.gold / 1000f);
            }
            // Money under 50 turns the buttons off through RefreshBtnIsOn_, the same 50 floor
            // RequestBets uses.
            if (GameUIManager.Instance.Money < 50)
            {
                GameUIManager.Instance.simpleDispatch("RefreshBtnIsOn_", 0f);
            }
            
        }

        //玩家进入
        public void PlayerEnter(EventX obj)
        {
            PBSynTBEnterGame vo = (PBSynTBEnterGame)obj.mData;
            // Passes the seat and role straight to BRPlayerManager.
            GameSingle<BRPlayerManager>.Instance.AddPlayer(vo.pos, vo.role);
        }

        //局内其他用户发送筹码
        public void AllUserSendChip(EventX x)
        {
            PBChipInfoEx vo = (PBChipInfoEx)x.mData;
            if (vo.showPlayerChip != null)
            {
                for (int i = 0; i < vo.showPlayerChip.Length; i++)
                {
                    SendBetsData((int)vo.showPlayerChip[i].one, vo.showPlayerChip[i].two, vo.showPlayerChip[i].three, vo.showPlayerChip[i].four, IsReconnect);
                }
            }
        }

        //接收桌面筹码信息
        public void ReceiveDesktopChipChange(EventX x)
        {
            // Other players' totals use Userid 0, with one as area, two as chip id and three as
            // count.
            PBTripleList vo = (PBTripleList)x.mData;
            if (vo.list != null)
            {
                for (int i = 0; i < vo.list.Length; i++)
                {
                    SendBetsData(0, vo.list[i].one, vo.list[i].two, vo.list[i].three, IsReconnect);
                }
            }
        }

        //收到下注成功                
        public void ReceiveBetsSuccess(EventX x)
        {
            // Needs PBBankerRoomInfo_ from an earlier SetDeskInfo for the player's own roleId. It
            // shows one chip and lowers ThisMoney by that chip's value from ChipToMoney.
            PBPairInt vo = (PBPairInt)x.mData;
            Debug.Log("收到下注筹码id" + vo.value.ToString());
            ThisMoney = ThisMoney - ChipToMoney(vo.value);
            SendBetsData((int)PBBankerRoomInfo_.self_info.roleId, vo.key, vo.value, 1);
        }

        /// <summary>
        /// 玩家离开游戏
        /// </summary>
        /// <param name="obj"></param>
        public void PlayerExit(EventX obj)
        {
            PBSynPlayerLeave vo = (PBSynPlayerLeave)obj.mData;
            // roleLeave.two is passed as the id of the leaving player.
            GameSingle<BRPlayerManager>.Instance.DelectPlayer(vo.roleLeave.two);
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="obj"></param>
        public void GameEnd(EventX obj)
        {
            PBNiu100Result vo = (PBNiu100Result)obj.mData;
            GameDebug.Log("结果信息" + EnterTheGame.ToString());
            PBNiu100ResultInfo_ = vo;
            Money = vo.calc_base.self_info.gold / 1000f;
            simpleDispatch("RefreshBtnIsOn", 0f);
            ThisMoney = vo.calc_base.self_info.gold / 1000f;
            gameState = GameState.GameSettlement;
            ThisID = (int)vo.calc_base.self_info.roleId;
            simpleDispatch("RefreshSetZhuang", true);
            simpleDispatch("RefreshSettlement", vo);
            // If room info was never received, the player list is filled from the result instead.
            if (EnterTheGame != 1)
            {
                EnterTheGame = 2;
                PlayerInfoInit(vo.calc_base.player_list, vo.calc_base.bank_info.bank_player, vo.calc_base.self_info);
            }
            if (vo.calc_base.remain_time > 7)
            {
                Vector3 sizes = new Vector3(0.7f, 0.7f, 0.7f);
                //发牌
                int[] jies = new int[] { 0, 1, 2, 3, 4 };
                // Per hand, pai holds the card at index 3 and types holds niu_result. Liang uses
                // them to flip that card and show the type.
                int[] pai = new int[5];//牌值
                int[] types = new int[5];
                List<CardItemData> itemDataList = new List<CardItemData>();
                for (int i = 0; i < vo.result_list.Length; i++)
                {
                    List<CardItemData> dataList = new List<CardItemData>();
                    for (int j = 0; j < vo.result_list[i].poker_value.Length; j++)
                    {
                        CardItemData data = new CardItemData();
                        data.value = vo.result_list[i].poker_value[j];
                        data.num = j;
                        data.player = i;
                        // The card at index 3 is dealt face down, and Liang flips it later.
                        data.isLiang = j == 3 ? false : true;
                        data.isPlayAnim = false;
                        data.size = sizes;

                        dataList.Add(data);
                        itemDataList.Add(data);
                        if (j == 3)
                        {
                            pai[i] = vo.result_list[i].poker_value[j];
                            types[i] = vo.result_list[i].niu_result;
                        }
                    }
                    // Each hand's view gets its own list, while itemDataList gathers every hand
                    // for the deal animation.
                    cardPanel.CardView[i].RefreshPrefabs<CardItemData>(dataList);
                }
                GameDebug.LogGreen("游戏状态" + EnterTheGame.ToString() + IsReconnect.ToString());
                // Stored bets are replayed only when the first message was a result (2) or IntData
                // set IsReconnect.
                if (EnterTheGame == 2 || IsReconnect)
                {
                    if (vo.calc_base.chip_info.self_chip.list != null)
                    {
                        for (int i = 0; i < vo.calc_base.chip_info.self_chip.list.Length; i++)//玩家下注信息
                        {
                            SendBetsData((int)vo.calc_base.self_info.roleId, vo.calc_base.chip_info.self_chip.list[i].one, vo.calc_base.chip_info.self_chip.list[i].two, vo.calc_base.chip_info.self_chip.list[i].three, true);
                        }
                    }
                    if (vo.calc_base.chip_info.total_but_self.list != null)
                    {
                        for (int i = 0; i < vo.calc_base.chip_info.total_but_self.list.Length; i++)//总的下注信息
                        {
                            SendBetsData(0, vo.calc_base.chip_info.total_but_self.list[i].one, vo.calc_base.chip_info.total_but_self.list[i].two, vo.calc_base.chip_info.total_but_self.list[i].three, true);
                        }
                    }
                }
                // Dealing and revealing start together, and Liang's first 3 s wait lets the deal
                // play before the cards flip.
                StartCoroutine(cardPanel.SendCardAnim(jies, 5, 5, itemDataList, true));
                StartCoroutine(Liang(pai, types, vo.calc_base.remain_time, vo));
                BesSum = 0;
                simpleDispatch("GameStopAmt", null);
            }
            else
            {
                simpleDispatch("GameWaitFor", vo.calc_base.remain_time-1);
                // player[1] is the player's own slot set in PlayerInfoInit, and "#0.00" shows
                // 123.45 for 123450 gold.
                playerPanel.player[1].coin.text = (PBNiu100ResultInfo_.calc_base.self_info.gold / 1000f).ToString("#0.00");
                BesSum = 0;
            }
        }
        #endregion
    }
}
