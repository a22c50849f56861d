/*
 * Runs the client side of a multiplayer betting table with two variants, picked by lobby game id,
 * and holds the round's shared state: balance, betting flag, chosen chip and area, and saved bets
 * for re-betting. Restart sends the login packet, registers the variant's prefabs, opens the table
 * panels and loads the chip config, and Init subscribes each server packet type to a handler. Each
 * handler updates the shared fields and passes the data on as named events through simpleDispatch.
 * Every chip to draw, whether replayed or live, goes through SendBetsData as one "BetsEvent". Bets
 * go out as a PBPairInt with cmd 401 carrying the area and chip id, and the balance is only
 * lowered when the server confirms the bet.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using foundation;

using LitJson;

using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.Game.LongHuDou.UI.ShowCard;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LHDHistroy;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.LongHuDou.UI.LHDRule;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Game.LongHuDou.UI.LHDTexiao;

using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;

using UnityEngine.UI;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Game.LongHuDou.Manger
{
    /// <summary>
    /// Set by the handlers before they replay chips: This_ before the local player's chips and
    /// Other_ before everyone else's.
    /// </summary>
    public enum WhoBetsType
    {
        This_,
        Other_,
        None_
    }
    /// <summary>
    /// The values match the lobby game ids that Restart casts into this enum.
    /// </summary>
    public enum SonGameType
    {
        LHD = 13,
        HH = 15,
    }
    /// <summary>
    /// Game-scoped singleton; Init and OnReset pair the packet subscriptions, and Restart sets up
    /// the table each time the game starts.
    /// </summary>
    public class LHDManger : GameSingle<LHDManger>
    {
        /// <summary>
        /// Becomes Gamestart when room info arrives and GameSettlement at either settlement;
        /// OnApplicationFocus reads it to decide whether to reload.
        /// </summary>
        public GameState RecordGameState = GameState.None;
        public WhoBetsType RecordWhoBetsType = WhoBetsType.None_;
        public SonGameType SonGameType_ = SonGameType.LHD;
        /// <summary>
        /// Selected chip amount in display units (config amount / 1000); ChooseChip sets it, both
        /// settlements zero it, and a zero makes RequestBets and RequestReBets refuse.
        /// </summary>
        public int My_NowBets = 0;
        /// <summary>
        /// Betting area of the last confirmed bet, taken from the server's key in
        /// ReceiveBetsSuccess; RequestBets sends it as the packet key.
        /// </summary>
        public ChipType My_NowChip;

        /// <summary>
        /// Both settlement handlers reset all three entries to 0.
        /// </summary>
        public int[] MoneySum = new int[3];//龙押注和 //虎押注和 //和押注和

        public ChipType _NowChip;//龙虎和目前放在第几个筹码

        /// <summary>
        /// True from the round's room info until a settlement arrives; both bet requests refuse
        /// while it is false.
        /// </summary>
        public bool IsBets = false;//否能下注

        /// <summary>
        /// Keyed by area, each value the summed display amount. Room info marks a non-empty
        /// dictionary as saved, and the first confirmed bet of the next round clears it, so it is
        /// rebuilt from that round. A round with no bets keeps it, so re-betting stays offered.
        /// </summary>
        public Dictionary<ChipType,int> SavedMyBetInfo=new Dictionary<ChipType,int>();//存個人的下注資訊,目前只需知道下了誰跟多少就行需要續押用

        /// <summary>
        /// Grows by the display amount of each confirmed bet.
        /// </summary>
        public int ThisBetsSum = 0;//存玩家這輪總共下注多少
        /// <summary>
        /// Set when a round starts with saved bets; the first confirmed bet afterwards clears
        /// SavedMyBetInfo and resets this flag.
        /// </summary>
        public bool IsSavedBets = false;//本輪是否有使用過續押

        /// <summary>
        /// Chip id of the selected chip, sent as the packet value by RequestBets; room info sets it
        /// to -1 when the balance is below 50.
        /// </summary>
        public int BtnID = -1;
        public int BtnChip_ = -1;

        /// <summary>
        /// Null until the first room info arrives, so RequestBets refuses before then;
        /// ReceiveChipChange and ReceiveBetsSuccess read the local role id from it.
        /// </summary>
        public PBBankerRoomInfo PBBankerRoomInfo_;
        PBChipInfoEx PBChipInfoEx_;
        PBTripleList PBTripleList_;
        List<PBSynTBEnterGame> PBSynTBEnterGameList;
        PBPairInt PBPairInt_;
        public PBDragonResult PBDragonResult_;
        public ConfigJson[] _ConfigJson;
        /// <summary>
        /// Balance in display units, server gold / 1000; gold 125000 gives 125. Confirmed bets
        /// subtract from it locally, and room info and both settlements overwrite it from the
        /// server.
        /// </summary>
        public float ThisMoney;
        public float BetsSum;
        public float UserBesSum_1;
        public float UserBesSum_2;

        /// <summary>
        /// True once the local player's chips are on the table this round; both settlements clear
        /// it.
        /// </summary>
        public bool ThisInput = false;
        public BetItem[] m_BetItemlist = new BetItem[5];
        public LHDPlayerInfo[] F_LHDPlayerInfo;
        /// <summary>
        /// 0 until a packet arrives; room info turns 0 into 1, a settlement turns 0 into 2. Only a
        /// 2, meaning a settlement was the first packet seen, makes that settlement replay the
        /// table's chips, after which it returns to 0.
        /// </summary>
        int EnterTheGame;
        /// <summary>
        /// Forces the settlement chip replay, is passed with live chip events as their reconnect
        /// flag, and is cleared at the end of each room info.
        /// </summary>
        public bool IsReconnect;
        // 玩家越押分數閥值
        private int LimitedQuantity = 1;
        // 收到遊戲結算時間
        public int GameSurplusTime = 3;
        PBTriple[] PBTriple_;
        public LongHuDouBGPanel Lhdpanel;
        public LHDPlayerPanel playerpanel;
        public List<ChipItem> m_ChipItemList;
        public PBRedBlackResult PBRedBlackResult_;
        /// <summary>
        /// Both flags are cleared when an HH settlement arrives.
        /// </summary>
        public bool IsHong;
        public bool IsHei;
        /// <summary>
        /// A list despite its name; GetHundredsPeople removes duplicates and orders it by pos.
        /// </summary>
        public List<PBSynTBEnterGame> HundredsPeople_Dic;
        /// <summary>
        /// Prefix joined with an LHDAudioType name to form the bet sound path in SendBetsData.
        /// </summary>
        public string AudioPath = "Common/Lobby/Audio/Sound/";

        /// <summary>
        /// Sends login first so the server starts pushing table packets, then builds the UI for the
        /// variant the lobby selected.
        /// </summary>
        public override void Restart()
        {
            SendPacket_();
            // The lobby's selected game id is cast straight to SonGameType: 13 is LHD and 15 is HH.
            // Any other id matches no case and leaves SonGameType_ at its previous value, which is
            // LHD on first entry.
            SonGameType _tempType = (SonGameType)AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id;
            switch (_tempType)
            {
                case SonGameType.LHD:
                    SonGameType_ = SonGameType.LHD;
                    break;
                case SonGameType.HH:
                    SonGameType_ = SonGameType.HH;
                    break;
            }
            // Both variants register LongHuDouBGPanel as the table type, each from its own prefab,
            // so code that asks for LongHuDouBGPanel works in either variant.
            if (SonGameType_ == SonGameType.LHD)
            {
                AlwaySingle<NuiManager>.Instance.RegisterPanel<LongHuDouBGPanel>(typeof(LongHuDouBGPanel), "Game/LHD/Prefabs/LongHuDouBGPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDShowCardPanel>(typeof(LHDShowCardPanel), "Game/LHD/Prefabs/LHDShowCardPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDHistroyPanel>(typeof(LHDHistroyPanel), "Game/LHD/Prefabs/LHDHistroyPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDHistroyScrollPanel>(typeof(LHDHistroyScrollPanel), "Game/LHD/Prefabs/LHDHistroyScrollPanel");
            }
            else if (SonGameType_ == SonGameType.HH)
            {
                AlwaySingle<NuiManager>.Instance.RegisterPanel<LongHuDouBGPanel>(typeof(LongHuDouBGPanel), "Game/HH/Prefabs/HHDouBGPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<HHShowCardPanel>(typeof(HHShowCardPanel), "Game/HH/Prefabs/HHShowCardPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<HHHistroyPanel>(typeof(HHHistroyPanel), "Game/HH/Prefabs/HHHistroyPanel");
                AlwaySingle<NuiManager>.Instance.RegisterPanel<HHHistroyScrollPanel>(typeof(HHHistroyScrollPanel), "Game/HH/Prefabs/HHHistroyScrollPanel");
            }
            // These panels are shared by both variants and registered whichever one was chosen.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDPlayerPanel>(typeof(LHDPlayerPanel), "Common/Chip/Prefab/LHDPlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDRulePanel>(typeof(LHDRulePanel), "Common/Chip/Prefab/LHDRulePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel), "Common/Lobby/Prefab/OtherPlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TexiaoPanel>(typeof(TexiaoPanel), "Common/Chip/Prefab/TexiaoPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ChongZhiPanel>(typeof(ChongZhiPanel), "Common/Module/ChongZhi/ChongZhiPanel");

            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.LHDBG);
            // OpenPanel sets Lhdpanel, which ReadJsonData dereferences next, so the panel must be
            // opened before the JSON is read.
            OpenPanel(LHDType.DefaultPanel);
            ReadJsonData();
            GameSingle<BRPlayerManager>.Instance.Register();
        }
        /// <summary>
        /// Creates the player lists and subscribes each server packet type and local event to its
        /// handler; packets that arrive before this runs reach no handler here.
        /// </summary>
        protected override void Init()
        {
            PBSynTBEnterGameList = new List<PBSynTBEnterGame>();
            HundredsPeople_Dic = new List<PBSynTBEnterGame>();

            m_ChipItemList = new List<ChipItem>();
            HundredsPeople_Dic.Clear();
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBankerRoomInfo>(ReceiveDesktopInformation);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBChipInfoEx>(ReceiveChipChange);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTripleList>(ReceiveDesktopChipChange);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(ReceiveUserAccessToGame);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairInt>(ReceiveBetsSuccess);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDragonResult>(GameSettlement);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBRedBlackResult>(HHGameSettlement);
            AlwaySingle<EventManager>.Instance.addEventListener("ChooseChip", ChooseChip);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(Playleave);
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPlayerList>(PBPlayerListData);
        }

        /// <summary>
        /// Removes exactly the subscriptions Init adds; a subscription added to one list and not
        /// the other would keep firing after reset or be added twice on the next Init.
        /// </summary>
        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBankerRoomInfo>(ReceiveDesktopInformation);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBChipInfoEx>(ReceiveChipChange);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBTripleList>(ReceiveDesktopChipChange);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(ReceiveUserAccessToGame);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairInt>(ReceiveBetsSuccess);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDragonResult>(GameSettlement);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBRedBlackResult>(HHGameSettlement);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(Playleave);
            AlwaySingle<EventManager>.Instance.removeEventListener("ChooseChip", ChooseChip);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPlayerList>(PBPlayerListData);
        }

        //開面板
        public void OpenPanel(LHDType _type)
        {
            switch (_type)
            {
                //背景桌面
                case LHDType.DefaultPanel:
                    // The default case builds the whole table: background, history scroll and card
                    // panel for the variant, then the shared player and effect panels.
                    if (SonGameType_ == SonGameType.LHD)
                    {
                        Lhdpanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LongHuDouBGPanel>(typeof(LongHuDouBGPanel), 0, 0, 0);
                        LHDHistroyScrollPanel lHDHistroyScrollPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDHistroyScrollPanel>(typeof(LHDHistroyScrollPanel), 0, 0, 0);
                        lHDHistroyScrollPanel.BaseNMaskCollider.IsCollider = false;
                        lHDHistroyScrollPanel.BaseNMaskCollider.IsColor = false;
                        LHDShowCardPanel lHDHistroyPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDShowCardPanel>(typeof(LHDShowCardPanel), 0, 0, 0);
                        lHDHistroyPanel.BaseNMaskCollider.IsCollider = false;
                        lHDHistroyPanel.BaseNMaskCollider.IsColor = false;
                    }
                    else if (SonGameType_ == SonGameType.HH)
                    {
                        Lhdpanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LongHuDouBGPanel>(typeof(LongHuDouBGPanel), 0, 0, 0);
                        HHHistroyScrollPanel lHDHistroyScrollPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<HHHistroyScrollPanel>(typeof(HHHistroyScrollPanel), 0, 0, 0);
                        lHDHistroyScrollPanel.BaseNMaskCollider.IsCollider = false;
                        lHDHistroyScrollPanel.BaseNMaskCollider.IsColor = false;
                        HHShowCardPanel lHDHistroyPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<HHShowCardPanel>(typeof(HHShowCardPanel), 0, 0, 0);
                        lHDHistroyPanel.BaseNMaskCollider.IsCollider = false;
                        lHDHistroyPanel.BaseNMaskCollider.IsColor = false;
                    }
                    playerpanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDPlayerPanel>(typeof(LHDPlayerPanel), 0, 0, 0);
                    playerpanel.BaseNMaskCollider.IsCollider = false;
                    playerpanel.BaseNMaskCollider.IsColor = false;
                    TexiaoPanel TexiaoPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TexiaoPanel>(typeof(TexiaoPanel), 0, 0, 0);
                    TexiaoPanel.BaseNMaskCollider.IsCollider = false;
                    TexiaoPanel.BaseNMaskCollider.IsColor = false;
                    break;


                //歷史記錄
                case LHDType.HistroyRecord:
                    // Only the history panel differs between variants; the other cases open shared
                    // panels.
                    if (SonGameType_ == SonGameType.LHD)
                    {
                        AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDHistroyPanel>(typeof(LHDHistroyPanel), 0, 0, 0);
                    }
                    else if (SonGameType_ == SonGameType.HH)
                    {
                        AlwaySingle<NuiManager>.Instance.AddStaticPanel<HHHistroyPanel>(typeof(HHHistroyPanel), 0, 0, 0);
                    }
                    break;

                //玩家列表
                case LHDType.OnLine:
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel), 0, 0, 0);
                    break;

                //規則
                case LHDType.Rules:
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDRulePanel>(typeof(LHDRulePanel), 0, 0, 0);
                    break;

                //設定
                case LHDType.Setting:
                    LHDSettingPanel lHDSettingPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), 0, 0, 0);
                    lHDSettingPanel.BaseNMaskCollider.IsCollider = false;
                    lHDSettingPanel.BaseNMaskCollider.IsColor = false;
                    break;

                //充值
                case LHDType.ChongZhi:
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0, 0, 0);
                    break;
            }
        }
        //當遊戲關閉的時候
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus && RecordGameState == GameState.GameSettlement)
            {
                Debug.Log("返回到游戏，重新刷新");
                SendPacket_();
                var _activeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_activeScene.name);
            }
            Debug.Log("离开游戏");
        }
        //读取json
        public void ReadJsonData()
        {
            TextAsset json_data = ResourceManager.LoadABTextAsset("Common/Chip/Config/Chip");
            ConfigJson[] configjson = LitJson.JsonMapper.ToObject<ConfigJson[]>(json_data.text);
            Lhdpanel.SetBetsItem(configjson);
        }
        //选择筹码
        public void ChooseChip(EventX x)
        {
            ConfigJson config = ((ConfigJson)x.mData);
            My_NowBets = config.amount / 1000;
            BtnID = config.chip_id;
        }
        //通过ID查找筹码
        public int ChipToMoney(int chipid)
        {
            for (int _i = 0; _i < 5; _i++)
            {
                if (GameSingle<LHDManger>.Instance._ConfigJson != null && chipid == GameSingle<LHDManger>.Instance._ConfigJson[_i].chip_id)
                {
                    return GameSingle<LHDManger>.Instance._ConfigJson[_i].amount / 1000;
                }
            }
            return 0;
        }
        /// <summary>
        /// 通过金额查找筹码id
        /// </summary>
        /// <param name="money"></param>
        /// <returns></returns>
        public int MoneyToChip(int money)
        {
            for (int _i = 0; _i < 5; _i++)
            {
                if (GameSingle<LHDManger>.Instance._ConfigJson != null && money == GameSingle<LHDManger>.Instance._ConfigJson[_i].amount / 1000)
                {
                    return GameSingle<LHDManger>.Instance._ConfigJson[_i].chip_id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Wraps one chip placement in a ChipData and dispatches it as "BetsEvent" for the panels
        /// to draw; Amount comes from the chip id, and Sum is the count each caller passes, 1 for a
        /// live bet.
        /// </summary>
        public void SendBetsData(int Userid, int Region, int Chipid, int sum, bool isreconnect = false)
        {
            ChipData CD = new ChipData();
            CD.Region = Region;
            CD.Chipid = Chipid;
            CD.Userid = Userid;
            CD.Amount = ChipToMoney(Chipid);
            CD.IsReconnect = isreconnect;
            CD.Sum = sum;
            simpleDispatch("BetsEvent", CD);
            // The bet sound plays only when the previous call was more than 0.5 s ago, and every
            // call stores the time. Replaying 20 chips in one frame gives at most one sound, and
            // calls every 0.3 s play only the first.
            if (PlayerPrefs.GetFloat("lhdtime") + 0.5f < Time.time)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + LHDAudioType.bet.ToString());
            }
            PlayerPrefs.SetFloat("lhdtime", Time.time);
        }



        //请求下注
        public void RequestBets()
        {
            if (PBBankerRoomInfo_ == null)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }

            // Balances below 50 display units, that is gold below 50000, are refused here.
            if (ThisMoney < 50)
            {
                UGUITool.ShowMessageLog("少于50元不能下注");
                return;
            }
            else if (ThisMoney <= 0)
            {
                UGUITool.ShowMessageLog("余额不足");
                return;
            }
            if (!IsBets)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }
            if (My_NowBets == 0)
            {
                UGUITool.ShowMessageLog("未设置金额");
                return;
            }
            PBPairInt BetsPacket = new PBPairInt();
            // 401 is the bet command: key is the area, value is the chip id.
            BetsPacket.cmd = 401;

            BetsPacket.key = (int)My_NowChip;
            BetsPacket.value = BtnID;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(BetsPacket, false);
            Debug.Log("请求下注金额" + My_NowBets + "//id" + BtnID);
        }
        //续押
        public void RequestReBets(int nowBets, ChipType nowChip)
        {
            // The server takes a chip id. ReBet passes only the table's own chip amounts, so each
            // converts to its chip id; any other amount would convert to id 0.
            int ConvertedBets = MoneyToChip(nowBets);
            if (PBBankerRoomInfo_ == null)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }

            if (ThisMoney < 50)
            {
                UGUITool.ShowMessageLog("少于50元不能下注");
                return;
            }
            else if (ThisMoney <= 0)
            {
                UGUITool.ShowMessageLog("余额不足");
                return;
            }
            if (!IsBets)
            {
                UGUITool.ShowMessageLog("非下注时间");
                return;
            }
            if (My_NowBets == 0)
            {
                UGUITool.ShowMessageLog("未设置金额");
                return;
            }
            // For example, a balance of 60 refuses a saved amount of 100 here.
            if (ThisMoney < nowBets)
            {
                UGUITool.ShowMessageLog("余额不足");
                return;
            }

            PBPairInt BetsPacket = new PBPairInt();
            BetsPacket.cmd = 401;

            BetsPacket.key = (int)nowChip;
            BetsPacket.value = ConvertedBets;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(BetsPacket, false);
            Debug.Log("请求下注金额" + nowBets + "//id" + ConvertedBets);
        }
        //请求玩家资讯
        public void RequestPlayer()
        {
            CPacket _Packet = new CPacket();
            _Packet.cmd = 409;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(_Packet);
        }

        //login 游戏登录
        public void SendPacket_()
        {
            CPacket packet = new CPacket();
            packet.cmd = 1000;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        //断線重連
        public void ReConectRoom(EventX x)
        {
            Debug.Log("说明断线重连");
            SendPacket_();
            var _activeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_activeScene.name);
        }

        /// <summary>
        /// 收到玩家资讯
        /// </summary>
        /// <param name="x"></param>
        public void PBPlayerListData(EventX x)
        {
            PBPlayerList _PBPlayerList_ = ((PBPlayerList)x.mData);
            if (_PBPlayerList_.list != null)
            {
                Debug.Log("收到玩家回包+" + _PBPlayerList_.list.Length);
                simpleDispatch("RefreshPBPlayerListData", _PBPlayerList_);
            }
        }

        /// <summary>
        /// 收到玩家离开
        /// </summary>
        /// <param name="x"></param>
        public void Playleave(EventX x)
        {
            PBSynPlayerLeave _PBSynPlayerLeave = ((PBSynPlayerLeave)x.mData);

            simpleDispatch("Playleave", _PBSynPlayerLeave);
        }

        /// <summary>
        /// 收到桌台资讯
        /// </summary>
        /// <param name="x"></param>
        public void ReceiveDesktopInformation(EventX x)
        {
            GameDebug.LogYellow("遊戲開始囉!!!!!");
            GameDebug.LogGreen("測試看看有沒有存下注資訊 "+SavedMyBetInfo.Count);
            if (SavedMyBetInfo.Count > 0)
            {
                IsSavedBets = true;
                Lhdpanel.OpenReBetBtn = true;
                GameDebug.LogYellow("續押按鈕開啟了");
            }
            else
            {
                Lhdpanel.OpenReBetBtn = false;
            }
            PBBankerRoomInfo_ = ((PBBankerRoomInfo)x.mData);
            RecordGameState = GameState.Gamestart;
            IsBets = true;
            // For example, gold 125000 gives a balance of 125.0.
            ThisMoney = (float)PBBankerRoomInfo_.self_info.gold / 1000;
            if (ThisMoney < 50)
            {
                // A balance too small to bet also clears the selected chip, and "RefreshBtnAsh"
                // below passes that -1 on.
                BtnID = -1;
            }
            if (EnterTheGame == 0)
            {
                EnterTheGame = 1;
            }
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshdesktopData", PBBankerRoomInfo_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshHistroyData", PBBankerRoomInfo_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshPlayer", PBBankerRoomInfo_);
            // The start effect runs only when more than GameSurplusTime seconds remain: 10 gives
            // true, 3 gives false.
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshStartTexiao", PBBankerRoomInfo_.remain_time > GameSurplusTime ? true : false);
            simpleDispatch("RefreshChip", (float)PBBankerRoomInfo_.self_info.gold / 1000);
            simpleDispatch("RefreshBtnAsh", BtnID);
            if (PBBankerRoomInfo_.chip_info.self_chip.list != null)
            {
                RecordWhoBetsType = WhoBetsType.This_;
                // Every entry of the player's own chip list is replayed, its third field as the
                // count; an empty list replays nothing.
                for (int _i = 0; _i < PBBankerRoomInfo_.chip_info.self_chip.list.Length; _i++)
                {
                    SendBetsData((int)PBBankerRoomInfo_.self_info.roleId, PBBankerRoomInfo_.chip_info.self_chip.list[_i].one, PBBankerRoomInfo_.chip_info.self_chip.list[_i].two, PBBankerRoomInfo_.chip_info.self_chip.list[_i].three, true);
                    ThisInput = true;
                }
            }
            // Other players' chips are replayed under user id 0, so they are not tied to any seat.
            if (PBBankerRoomInfo_.chip_info.total_but_self.list != null)
            {
                RecordWhoBetsType = WhoBetsType.Other_;
                for (int _i = 0; _i < PBBankerRoomInfo_.chip_info.total_but_self.list.Length; _i++)
                {
                    SendBetsData(0, PBBankerRoomInfo_.chip_info.total_but_self.list[_i].one, PBBankerRoomInfo_.chip_info.total_but_self.list[_i].two, PBBankerRoomInfo_.chip_info.total_but_self.list[_i].three, true);
                }
            }
            IsReconnect = false;
        }
        /// <summary>
        /// 筹码发生改变
        /// </summary>
        /// <param name="x"></param>
        public void ReceiveChipChange(EventX x)
        {
            PBChipInfoEx_ = ((PBChipInfoEx)x.mData);
            if (PBChipInfoEx_.showPlayerChip != null && PBChipInfoEx_.showPlayerChip != null && PBBankerRoomInfo_ != null)
            {
                for (int _i = 0; _i < PBChipInfoEx_.showPlayerChip.Length; _i++)
                {
                    if (PBChipInfoEx_.showPlayerChip[_i].one != PBBankerRoomInfo_.self_info.roleId)
                    {
                        SendBetsData((int)PBChipInfoEx_.showPlayerChip[_i].one, PBChipInfoEx_.showPlayerChip[_i].two, PBChipInfoEx_.showPlayerChip[_i].three, PBChipInfoEx_.showPlayerChip[_i].four, IsReconnect);
                    }
                }
            }
        }
        /// <summary>
        /// 下注动作发生改变
        /// </summary>
        /// <param name="x"></param>
        public void ReceiveDesktopChipChange(EventX x)
        {
            PBTripleList_ = ((PBTripleList)x.mData);
            //刷新筹码
            RecordWhoBetsType = WhoBetsType.Other_;
            if (PBTripleList_.list != null)
            {
                for (int _i = 0; _i < PBTripleList_.list.Length; _i++)
                {
                    SendBetsData(0, PBTripleList_.list[_i].one, PBTripleList_.list[_i].two, PBTripleList_.list[_i].three, IsReconnect);
                }
            }
        }
        /// <summary>
        /// 有用户进入游戏
        /// </summary>
        public void ReceiveUserAccessToGame(EventX x)
        {
            PBSynTBEnterGame _PBSynTBEnterGame = ((PBSynTBEnterGame)x.mData);
            simpleDispatch("RefreshSynchronizationUser", _PBSynTBEnterGame);
        }
        /// <summary>
        /// 下注成功
        /// </summary>
        /// <param name="x"></param>
        public void ReceiveBetsSuccess(EventX x)
        {
            PBPairInt_ = ((PBPairInt)x.mData);
            RecordWhoBetsType = WhoBetsType.This_;
            My_NowChip = (ChipType)PBPairInt_.key;
            int tempamount_ = PBPairInt_.value;
            // For a chip worth 10 display units, a balance of 125 becomes 115.
            ThisMoney -= ChipToMoney(tempamount_);

            ThisBetsSum += ChipToMoney(tempamount_);
            ThisInput = true;
            
            Debug.Log("收到下注筹码id" + tempamount_);
            // Any confirmed bet hides the re-bet button for the rest of the round.
            Lhdpanel.OpenReBetBtn = false;
            GameDebug.LogYellow("續押按鈕關閉了");
            if (IsSavedBets)//看是否有用過續押如果有從這輪下注開始重新紀錄本輪有用過續押
            {
                SavedMyBetInfo.Clear();
                IsSavedBets = false;
            }
            // Bets are summed per betting area. Two bets of 10 on the same area are stored as one
            // entry of 20, and ReBet later splits that 20 into table chips again.
            if (SavedMyBetInfo.ContainsKey(My_NowChip))//判断是否有这个钥匙
            {
                SavedMyBetInfo[My_NowChip] += ChipToMoney(tempamount_);//有就修改他的值
            }
            else//没有就重新添加一个
            {
                SavedMyBetInfo.Add(My_NowChip, ChipToMoney(tempamount_));
            }
            foreach (KeyValuePair<ChipType, int> item in SavedMyBetInfo)
            {
                GameDebug.LogGreen(" "+ item.Key + ": " + item.Value);
            }
            GameDebug.LogRed("存玩家這輪總共下注多少     " + ThisBetsSum);
            SendBetsData((int)PBBankerRoomInfo_.self_info.roleId, PBPairInt_.key, PBPairInt_.value, 1, IsReconnect);
            simpleDispatch("RefreshChip", ThisMoney);

        }
        /// <summary>
        /// 游戏结算
        /// </summary>
        /// <param name="x"></param>
        public void GameSettlement(EventX x)
        {
            PBDragonResult_ = ((PBDragonResult)x.mData);
            GameSingle<LHDManger>.Instance.My_NowBets = 0;
            // Reached with 0 only when no room info came first, which makes the replay below run.
            if (EnterTheGame == 0)
            {
                EnterTheGame = 2;
            }
            RecordGameState = GameState.GameSettlement;
            ThisMoney = (float)PBDragonResult_.calc_base.self_info.gold / 1000;
            IsBets = false;
            ThisInput = false;
            //刷新路单
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshPlayer", PBDragonResult_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshChip", 0f);
            // Too little time is left to show this settlement: 4 seconds remaining dispatches 3
            // and skips the chip replay and history update.
            if (PBDragonResult_.calc_base.remain_time <= 4)
            {
                simpleDispatch("RefreshIng_", PBDragonResult_.calc_base.remain_time - 1);
                Debug.Log("等待遊戲開始");
                IsBets = false;
                EnterTheGame = 0;
                return;
            }


            if (EnterTheGame == 2 || IsReconnect)
            {
                EnterTheGame = 0;
                if (PBDragonResult_.calc_base.chip_info.self_chip.list != null)
                {
                    for (int _i = 0; _i < PBDragonResult_.calc_base.chip_info.self_chip.list.Length; _i++)
                    {
                        SendBetsData((int)PBDragonResult_.calc_base.self_info.roleId, PBDragonResult_.calc_base.chip_info.self_chip.list[_i].one,
                            PBDragonResult_.calc_base.chip_info.self_chip.list[_i].two, PBDragonResult_.calc_base.chip_info.self_chip.list[_i].three, true);
                    }
                }
            
                if (PBDragonResult_.calc_base.chip_info.total_but_self.list != null)
                {
                    RecordWhoBetsType = WhoBetsType.Other_;
                    for (int _i = 0; _i < PBDragonResult_.calc_base.chip_info.total_but_self.list.Length; _i++)
                    {
                        SendBetsData(0, PBDragonResult_.calc_base.chip_info.total_but_self.list[_i].one,
                            PBDragonResult_.calc_base.chip_info.total_but_self.list[_i].two, PBDragonResult_.calc_base.chip_info.total_but_self.list[_i].three, true);
                    }
                }
            }
            for (int _i = 0; _i < MoneySum.Length; _i++)
            {
                MoneySum[_i] = 0;
            }
            if (!IsReconnect)
            {
                // Reconnecting clients skip the countdown, so "RefreshLongHuColliding" is not
                // dispatched for them.
                StartCoroutine(SurplusTime(PBDragonResult_.calc_base.remain_time));
            }
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshHistroyScrollData", GameSingle<LHDManger>.Instance.PBDragonResult_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshStopTexiao", 0);

        }
        /// <summary>
        /// 下注倒数时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        IEnumerator SurplusTime(int time)
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                time--;
                if (time <= 3)
                {
                    GameSingle<LHDManger>.Instance.simpleDispatch("RefreshLongHuColliding");
                    break;
                }
            }
        }
        /// <summary>
        /// 红黑大战点数 结算
        /// </summary>
        /// <param name="x"></param>
        public void HHGameSettlement(EventX x)
        {
            PBRedBlackResult_ = ((PBRedBlackResult)x.mData);
            ThisMoney = (float)PBRedBlackResult_.calc_base.self_info.gold / 1000;
            IsHong = false;
            IsHei = false;
            IsBets = false;
            ThisInput = false;
            //刷新路单
            GameSingle<LHDManger>.Instance.My_NowBets = 0;
            RecordGameState = GameState.GameSettlement;
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshPlayer", PBRedBlackResult_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshChip", 0f);

            if (EnterTheGame == 0)
            {
                EnterTheGame = 2;
            }


            // With 4 seconds or less left, only the countdown to the next round is dispatched, as
            // in GameSettlement.
            if (PBRedBlackResult_.calc_base.remain_time <= 4)
            {
                simpleDispatch("RefreshIng_", PBRedBlackResult_.calc_base.remain_time - 1);
                Debug.Log("等待遊戲開始");
                IsBets = false;
                EnterTheGame = 0;
                return;
            }
            RecordGameState = GameState.GameSettlement;
            if (EnterTheGame == 2 || IsReconnect)
            {
                EnterTheGame = 0;
                if (PBRedBlackResult_.calc_base.chip_info.self_chip.list != null)
                {
                    for (int _i = 0; _i < PBRedBlackResult_.calc_base.chip_info.self_chip.list.Length; _i++)
                    {
                        SendBetsData((int)PBRedBlackResult_.calc_base.self_info.roleId, PBRedBlackResult_.calc_base.chip_info.self_chip.list[_i].one,
                            PBRedBlackResult_.calc_base.chip_info.self_chip.list[_i].two, PBRedBlackResult_.calc_base.chip_info.self_chip.list[_i].three, true);
                    }
                }
            
                if (PBRedBlackResult_.calc_base.chip_info.total_but_self.list != null)
                {
                    for (int _i = 0; _i < PBRedBlackResult_.calc_base.chip_info.total_but_self.list.Length; _i++)
                    {
                        SendBetsData(0, PBRedBlackResult_.calc_base.chip_info.total_but_self.list[_i].one,
                            PBRedBlackResult_.calc_base.chip_info.total_but_self.list[_i].two, PBRedBlackResult_.calc_base.chip_info.total_but_self.list[_i].three, true);
                    }
                }
            }
            for (int _i = 0; _i < MoneySum.Length; _i++)
            {
                MoneySum[_i] = 0;
            }
            if (!IsReconnect)
            {
                StartCoroutine(SurplusTime(PBRedBlackResult_.calc_base.remain_time));
            }
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshHHSettlement", PBRedBlackResult_);
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshStopTexiao", 0);
        }
        /// <summary>
        /// Appends the packet as given, keeping its own pos.
        /// </summary>
        public void AddHundredsPeople(PBSynTBEnterGame _PBSynTBEnterGame)
        {
            HundredsPeople_Dic.Add(_PBSynTBEnterGame);
        }
        /// <summary>
        /// Wraps a bare player with pos equal to the current count, so after sorting it follows
        /// those already present: a list of 3 gives pos 3.
        /// </summary>
        public void AddHundredsPeople(PlayerBase _PlayerBase)
        {
            var _Count = HundredsPeople_Dic.Count;
            HundredsPeople_Dic.Add(new PBSynTBEnterGame() { role = _PlayerBase, pos = _Count });
        }
        /// <summary>
        /// 百人 玩家表
        /// </summary>
        /// <returns></returns>
        public List<PBSynTBEnterGame> GetHundredsPeople()
        {
            List<PBSynTBEnterGame> LHDPBSynTBEnterGameList = new List<PBSynTBEnterGame>();
            foreach (PBSynTBEnterGame item in HundredsPeople_Dic)
            {
                if (!LHDPBSynTBEnterGameList.Contains(item))
                {
                    LHDPBSynTBEnterGameList.Add(item);
                }
            }
            HundredsPeople_Dic.Clear();
            HundredsPeople_Dic = LHDPBSynTBEnterGameList;
            HundredsPeople_Dic.Sort((a, b) => a.pos > b.pos ? 1 : a.pos == b.pos ? 0 : -1);
            return HundredsPeople_Dic;
        }
        /// <summary>
        /// 获取特殊牌型
        /// </summary>
        /// <returns></returns>
        public string SpecialCardType(int data)
        {
            int _data = data % 10;
            _data = _data == 0 ? 6 : _data;
            string _Str = string.Empty;
            if (_data == 6)
            {
                _Str = "Special_1_" + _data;
            }
            else
            {
                _Str = "Special_2_" + _data;
            }
            return _Str;
        }

        /// <summary>
        /// Same digit mapping as SpecialCardType, always as "card_type_" plus the digit: 20 gives
        /// "card_type_6", 34 gives "card_type_4".
        /// </summary>
        public string SpecialCardEffect(int data)
        {
            int _data = data % 10;
            _data = _data == 0 ? 6 : _data;
            string _Str = string.Empty;
            if (_data == 6)
            {
                _Str = "card_type_" + _data;
            }
            else
            {
                _Str = "card_type_" + _data;
            }
            return _Str;
        }
        /// <summary>
        /// 红黑大战音效
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public HHAudioType GetAudioType(int data)
        {
            int _data = data % 10;
            _data = _data == 0 ? 6 : _data;
            return (HHAudioType)_data;
        }
    }
}
