/*
 * Runs the client side of a mahjong table. Init subscribes one handler per server packet type, and
 * OnReset removes the same set. Each handler casts the event payload and drives the desk, game and
 * player panels. The public request methods send the local player's actions to the server as
 * command-numbered packets. The panel fields are fetched in OnStart, and the handlers use them
 * without null checks, so OnStart has to run before any packet arrives. The static seat, id and
 * turn fields and the private isPlaying flag carry table state between handlers.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.ERMJ;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.ERMJ;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// Singleton table controller. GameSingle calls the Init, OnReset and OnStart overrides, and
    /// the event manager dispatches packets to the public handlers below.
    /// </summary>
    public class GameManager : GameSingle<GameManager> {
        #region Runtime

        /// <summary>
        /// Filled by OnStart from the static panel registry and used by every handler that touches
        /// the desk.
        /// </summary>
        public DeskPanel deskPanel = null;
        public PlayerPanel playerPanel = null;
        public GamePanel gamePanel = null;
        /// <summary>
        /// Not fetched in OnStart. GameClean removes it only when it is non-null.
        /// </summary>
        public ResultPanel resultPanel= null;

        /// <summary>
        /// Starts true. In this class only GameReset reassigns it, by comparing the packet's
        /// current turn with mySeat.
        /// </summary>
        public static bool isMyTurn = true;
        /// <summary>
        /// Local seat index. GameStart and GameReset overwrite it. GameOperation starts the
        /// countdown on it, and PlayerMultiple compares packet keys against it.
        /// </summary>
        public static int mySeat = 0;
        /// <summary>
        /// Set from CommonManager.UserId each time a deal arrives in GameStart.
        /// </summary>
        public static long myId = 0;
        public static int otherDisCard;
        #endregion
        
        /// <summary>
        /// True from a deal or a reconnect snapshot until a win or a drawn game. PlayerOutLine
        /// reads it to choose between marking a player offline and removing them.
        /// </summary>
        private bool isPlaying = false;
        /// <summary>
        /// 初始化游戏
        /// </summary>
        protected override void Init() {
            // Every subscription here has a matching removal in OnReset with the same method
            // group. A handler added here without its removal would stay attached to the event
            // manager after a reset.
            EventManager.Instance.AddVoEventListener<PBSynTBEnterGame>(BackPBSynTBEnterGame);
            EventManager.Instance.AddVoEventListener<PBSynPlayerLeave>(PBSynPlayerLeave);
            EventManager.Instance.AddVoEventListener<PBMJStart>(GameStart);
            EventManager.Instance.AddVoEventListener<PBDisCard>(PlayerDisCard);
            EventManager.Instance.AddVoEventListener<PBOperation>(GameOperation);
            EventManager.Instance.AddVoEventListener<PBChowCard>(PlayerChi);
            EventManager.Instance.AddVoEventListener<PBPongCard>(PlayerPeng);
            EventManager.Instance.AddVoEventListener<PBKongCard>(PlayerGang);
            EventManager.Instance.AddVoEventListener<PBWin>(PlayerWin);
            EventManager.Instance.AddVoEventListener<PBDrawCard>(PlayerDraw);
            EventManager.Instance.AddVoEventListener<PBDrawGame>(GameDraw);
            EventManager.Instance.AddVoEventListener<PBOnReadyHand>(ResHuInfo);
            EventManager.Instance.AddVoEventListener<PBOutLine>(PlayerOutLine);
            EventManager.Instance.AddVoEventListener<PBMJReset>(GameReset);
            EventManager.Instance.AddVoEventListener<PBOnLine>(PlayerOnLine);
            EventManager.Instance.AddVoEventListener<PBTing>(PlayerTing);
            EventManager.Instance.AddVoEventListener<PBMJOtherCard>(PlayerTingAll);
            EventManager.Instance.AddVoEventListener<PBAutoCard>(PlayerAutoCard);
            EventManager.Instance.AddVoEventListener<PBMultiple>(PlayerMultiple);
            // The reconnection notice is a string-named event on the network manager rather than a
            // typed packet on the event manager.
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
        }
        
        /// <summary>
        /// 重置回调
        /// </summary>
        protected override void OnReset () {
            // Mirrors Init one for one, including the string-named reconnection listener at the
            // end.
            EventManager.Instance.RemoveVoEventListener<PBSynTBEnterGame>(BackPBSynTBEnterGame);
            EventManager.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PBSynPlayerLeave);
            EventManager.Instance.RemoveVoEventListener<PBMJStart>(GameStart);
            EventManager.Instance.RemoveVoEventListener<PBDisCard>(PlayerDisCard);
            EventManager.Instance.RemoveVoEventListener<PBOperation>(GameOperation);
            EventManager.Instance.RemoveVoEventListener<PBChowCard>(PlayerChi);
            EventManager.Instance.RemoveVoEventListener<PBPongCard>(PlayerPeng);
            EventManager.Instance.RemoveVoEventListener<PBKongCard>(PlayerGang);
            EventManager.Instance.RemoveVoEventListener<PBWin>(PlayerWin);
            EventManager.Instance.RemoveVoEventListener<PBDrawCard>(PlayerDraw);
            EventManager.Instance.RemoveVoEventListener<PBDrawGame>(GameDraw);
            EventManager.Instance.RemoveVoEventListener<PBOnReadyHand>(ResHuInfo);
            EventManager.Instance.RemoveVoEventListener<PBOutLine>(PlayerOutLine);
            EventManager.Instance.RemoveVoEventListener<PBMJReset>(GameReset);
            EventManager.Instance.RemoveVoEventListener<PBOnLine>(PlayerOnLine);
            EventManager.Instance.RemoveVoEventListener<PBTing>(PlayerTing);
            EventManager.Instance.RemoveVoEventListener<PBMJOtherCard>(PlayerTingAll);
            EventManager.Instance.RemoveVoEventListener<PBAutoCard>(PlayerAutoCard);
            EventManager.Instance.RemoveVoEventListener<PBMultiple>(PlayerMultiple);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
        }

        /// <summary>
        /// 游戏开始
        /// </summary>
        protected override void OnStart () {
            // The game, desk and player panels are looked up by type from the UI manager here and
            // nowhere else in this class.
            deskPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<DeskPanel>(typeof(DeskPanel));
            gamePanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<GamePanel>(typeof(GamePanel));
            playerPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<PlayerPanel>(typeof(PlayerPanel));
            // The table opens in the matching state until the server deals.
            deskPanel.GameMatching();
        }

        //游戏重置
        private void GameClean()
        {
            // A leftover result panel exists only after a finished round. Removing it also returns
            // the desk to matching, so a first deal skips this branch.
            if (resultPanel != null)
            {
                resultPanel.RemoveStaticPanel();
                deskPanel.GameMatching();
            }

            // Cards are cleared and the background loop restarted on every clean, whether or not a
            // result panel was shown.
            gamePanel.CardsReset();
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioPool.Instance.GetCommonAudio(AudioCommon.bg));
        }

        #region  客户端发请求
        
        /// <summary>
        /// 请求服务器发牌
        /// </summary>
        public void ClientReadyToServer() {
            // First ready request, with no payload. Only the command number 1000 tells the server
            // what is asked.
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioPool.Instance.GetCommonAudio(AudioCommon.bg));
            CPacket packet = new CPacket
            {
                cmd = 1000
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 重新开始游戏
        /// </summary>
        public void Ready()
        {
            // Clears the local table before asking for the next round, so the old cards and result
            // panel are gone before the server's reply. GameStart cleans again when the deal
            // arrives.
            GameClean();
            CPacket packet = new CPacket
            {
                cmd = 1001
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 出牌
        /// </summary>
        public void DisCard(int card)
        {
            GameDebug.Log("chupai");
            // PBInt carries one int. The actions that need a card or choice (1002, 1003, 1005,
            // 1006, 1009, 1011) use it, while 1000, 1001, 1004, 1007 and 1008 send a bare CPacket.
            PBInt packet = new PBInt
            {
                cmd = 1002,
                value = card
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 吃牌
        /// </summary>
        /// <param name="sub_type"></param>
        public void OperateChi(int sub_type)
        {
            GameDebug.Log("chi");
            // The chow variant chosen by the player goes in the value field unchanged.
            PBInt packet = new PBInt
            {
                cmd = 1003,
                value = sub_type
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 碰牌
        /// </summary>
        public void OperatePeng()
        {
            GameDebug.Log("peng");
            CPacket packet = new CPacket
            {
                cmd = 1004
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 杠牌
        /// </summary>
        /// <param name="card"></param>
        public void OperateGang(int card)
        {
            GameDebug.Log("gang");
            PBInt packet = new PBInt
            {
                cmd = 1005,
                value = card
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 请求听牌详情
        /// </summary>
        /// <param name="card"></param>
        public void ReqHuInfo(int card)
        {
            GameDebug.Log("huinfos");
            // Asks the server which cards would complete the hand if this card were discarded. The
            // reply arrives as PBOnReadyHand and is shown by ResHuInfo.
            PBInt packet = new PBInt
            {
                cmd = 1006,
                value = card
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 胡牌
        /// </summary>
        public void OperateHu()
        {
            GameDebug.Log("hu");
            CPacket packet = new CPacket
            {
                cmd = 1007
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 取消
        /// </summary>
        public void OperateGuo()
        {
            GameDebug.Log("guo");
            CPacket packet = new CPacket
            {
                cmd = 1008
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 听牌
        /// </summary>
        public void OperateTing(int card)
        {
            GameDebug.Log("ting");
            PBInt packet = new PBInt
            {
                cmd = 1009,
                value = card
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        /// <summary>
        /// 重新加载游戏场景
        /// </summary>
        public void ReConnect()
        {
            // Reloads the whole ERMJ scene. Table state is not rebuilt here but by GameReset when
            // the server sends the reset snapshot.
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.GameERMJ,true);
        }

        public void AutoCard(int v)
        {
            // Sends the player's own auto-play request with command 1011. PlayerAutoCard shows the
            // server's echo for any seat.
            PBInt packet = new PBInt
            {
                cmd = 1011,
                value = v
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        
        //断线重连重回房间
        private void ReConectRoom(EventX obj)
        {
            // A network reconnection always reloads the scene rather than patching the current
            // panels.
            ReConnect();
        }
        #endregion
        
        #region  服务端回调
        
        /// <summary>
        /// 服务器发送牌的信息  进入游戏  下一把
        /// </summary>
        public void GameStart(EventX obj) {
            // The event payload is cast directly. A payload of another type would throw
            // InvalidCastException before anything is drawn.
            var packet = (PBMJStart) obj.mData;
            GameDebug.LogGame("发牌...");
            GameDebug.LogJson(packet);
            
            // The previous round's cards and result panel are cleared before the new deal is laid
            // out.
            GameClean();

            // The local seat is read from the packet's banker_pos field, as GameReset also does.
            mySeat = packet.banker_pos;
            isPlaying = true;
            GameDebug.LogGreen("我的位置：" + mySeat);
            
            //牌桌显示发牌
            deskPanel.GameStart(packet);

            // A fresh game fills both seats from the deal, as a reconnect does from PBMJReset.
            myId = CommonManager.UserId;
            // The player list is optional in this packet. When it is null, the player panel keeps
            // whatever it showed before.
            if (packet.player_info_list != null)
            {
                playerPanel.SetPlayers(packet.player_info_list);
            }
        }

        /// <summary>
        /// 断线重连
        /// </summary>
        public void GameReset(EventX obj)
        {
            var packet = (PBMJReset) obj.mData;
            GameDebug.LogGame("断线重连...");
            GameDebug.LogJson(packet);
            PacketDebug.Log(packet, true);
            
            // isMyTurn is derived below from this seat. With current_turn 1 and banker_pos 1 it
            // becomes true, and with current_turn 0 it becomes false.
            mySeat = packet.banker_pos;
            isPlaying = true;
            GameDebug.LogGreen("我的位置：" + mySeat);
            isMyTurn = packet.current_turn == mySeat;
            
            //牌桌刷新剩余牌
            deskPanel.SetDesk(packet.card_num,packet.current_state);
            deskPanel.SwitchRound(packet.current_turn,false);
            
            //刷新游戏区
            gamePanel.SetGameInfo(packet.desk_info_list,packet.last_discard_pos);
            gamePanel.ShowOptration(packet.operation_list,packet.discard_to_ready_hand);
            
            //玩家显示
            playerPanel.SetPlayers(packet.player_info_list);
        }

        /// <summary>
        /// 玩家身份进入游戏
        /// </summary>
        public void BackPBSynTBEnterGame(EventX obj) {
            GameDebug.Log("有人进来了。。。");
            var packet = (PBSynTBEnterGame) obj.mData;
            // Only the role from the packet is forwarded. The seat itself is left to the player
            // panel.
            playerPanel.PlayerComeIn(packet.role);
        }

        /// <summary>
        /// 玩家离开房间
        /// </summary>
        public void PBSynPlayerLeave(EventX obj) {
            GameDebug.Log("有人离开了。。。");
            // The packet content is not read. The player panel decides which player leaves.
            playerPanel.PlayerExit();
        }
        
        /// <summary>
        /// 玩家抓牌
        /// </summary>
        public void PlayerDraw(EventX obj)
        {
            var packet = (PBDrawCard) obj.mData;
            GameDebug.LogGame(packet.pos + ": 抓牌");
            PacketDebug.Log(packet);

            // Order per draw: the card is added, the turn marker moves to the drawer, and the
            // drawer's countdown starts.
            gamePanel.DrawCard(packet);
            deskPanel.SwitchRound(packet.pos);
            playerPanel.CountDown(packet.pos);
            
            // The waiting indicator is hidden on every draw, including draws by the other seat.
            deskPanel.waiting.setActive(false);
        }
        
        /// <summary>
        /// 玩家出牌
        /// </summary>
        public void PlayerDisCard(EventX obj)
        {
            var packet = (PBDisCard) obj.mData;
            GameDebug.LogGame(packet.key + ": 出牌");
            PacketDebug.Log(packet);
            
            gamePanel.OutCard(packet.key,packet.value);
        }

        /// <summary>
        /// 提示玩家能干嘛
        /// </summary>
        public void GameOperation(EventX obj)
        {
            var packet = (PBOperation) obj.mData;
            // Only a null list is dropped, silently. A non-null empty list still reaches the panel
            // and restarts the countdown.
            if (packet.list == null)
            {
                return;
            }
            GameDebug.LogGame("操作提示");
            PacketDebug.Log(packet);
            
            gamePanel.ShowOptration(packet.list);
            // The countdown runs on mySeat, not a seat from the packet, because operation prompts
            // are for the local player.
            playerPanel.CountDown(mySeat);
        }

        /// <summary>
        /// 有人吃牌了
        /// </summary>
        public void PlayerChi(EventX obj)
        {
            var packet = (PBChowCard) obj.mData;
            GameDebug.LogGame(packet.base_info.one + ": 吃");
            PacketDebug.Log(packet);
            
            // Meld kind codes used by these handlers: 2 for chow, 1 for pong, 3 for kong. For a
            // chow, base_info.one is the seat, and two and three are passed through as the meld's
            // values.
            var meld = new PBMeld(2,packet.base_info.two,packet.base_info.three);
            gamePanel.OperateCard(packet.base_info.one,meld);
            
            deskPanel.SwitchRound(packet.base_info.one,false);
            playerPanel.CountDown(packet.base_info.one);
            
            // Follow-up prompts are shown only when the list is non-null and non-empty. Unlike
            // GameOperation, an empty list is skipped here.
            if (packet.operation_list!=null&&packet.operation_list.Length!=0)
            {
                gamePanel.ShowOptration(packet.operation_list,packet.discard_to_ready_hand);
            }
        }
        
        /// <summary>
        /// 有人碰牌了
        /// </summary>
        public void PlayerPeng(EventX obj)
        {
            var packet = (PBPongCard) obj.mData;
            GameDebug.LogGame(packet.base_info.key + ": 碰");
            PacketDebug.Log(packet);
            
            // A pong has a single card value from the key/value pair, so the third meld argument
            // is 0.
            var meld = new PBMeld(1,packet.base_info.value,0);
            gamePanel.OperateCard(packet.base_info.key,meld);
            
            deskPanel.SwitchRound(packet.base_info.key,false);
            playerPanel.CountDown(packet.base_info.key);
            
            if (packet.operation_list!=null&&packet.operation_list.Length!=0)
            {
                gamePanel.ShowOptration(packet.operation_list,packet.discard_to_ready_hand);
            }
        }

        /// <summary>
        /// 有人杠牌了
        /// </summary>
        public void PlayerGang(EventX obj)
        {
            var packet = (PBKongCard) obj.mData;
            GameDebug.LogGame(packet.base_info.one + ": 杠");
            PacketDebug.Log(packet);
            
            // A kong carries the same one/two/three triple as a chow but with kind 3.
            var meld = new PBMeld(3,packet.base_info.two,packet.base_info.three);
            gamePanel.OperateCard(packet.base_info.one,meld);
            
            deskPanel.SwitchRound(packet.base_info.one,false);
            playerPanel.CountDown(packet.base_info.one);
            
            if (packet.operation_list!=null&&packet.operation_list.Length!=0)
            {
                gamePanel.ShowOptration(packet.operation_list,packet.discard_to_ready_hand);
            }
        }
                
        /// <summary>
        /// 有人赢了
        /// </summary>
        public void PlayerWin(EventX obj)
        {
            var packet = (PBWin) obj.mData;
            PacketDebug.Log(packet);

            // The round ends with the game-over display, the countdown stops, and isPlaying is
            // cleared. After this, PlayerOutLine treats a disconnect as a departure.
            gamePanel.GameOver(packet);
            playerPanel.StopCountDown();
            isPlaying = false;
        }
        
        /// <summary>
        /// 平局
        /// </summary>
        public void GameDraw(EventX obj)
        {
            var packet = (PBDrawGame) obj.mData;
            // Only the packet's other_card field is forwarded to the draw display.
            gamePanel.GameDraw(packet.other_card);
            
            playerPanel.StopCountDown();
            isPlaying = false;
        }

        /// <summary>
        /// 显示听牌信息
        /// </summary>
        public void ResHuInfo(EventX obj)
        {
            var packet = (PBOnReadyHand) obj.mData;
            // Receives the reply to ReqHuInfo and passes the list of winning cards to the game
            // panel.
            gamePanel.ShowHuInfo(packet.ready_cards.list);
        }

        /// <summary>
        /// 有人掉线了
        /// </summary>
        public void PlayerOutLine(EventX obj)
        {
            
            // During a round the player is only flagged offline so the seat is kept. Between
            // rounds the player is removed, as on a leave.
            if (isPlaying)
            {
                playerPanel.PlayerOffline(true);
            }
            else
            {
                playerPanel.PlayerExit();
            }
        }
        
        /// <summary>
        /// 有人上线了
        /// </summary>
        public void PlayerOnLine(EventX obj)
        {
            // Clears the offline flag set by PlayerOutLine. Nothing is re-added if the player was
            // removed between rounds.
            playerPanel.PlayerOffline(false);
        }
        
        /// <summary>
        /// 有人听牌了
        /// </summary>
        public void PlayerTing(EventX obj)
        {
            var packet = (PBTing) obj.mData;
            GameDebug.LogGame(packet.key+"：听牌");
            GameDebug.LogJson(packet);
            
            // The key is the seat and the value the card it discarded when declaring ready.
            gamePanel.OutTingCard(packet.key,packet.value);
            
        }

        /// <summary>
        /// 全部人听牌了
        /// </summary>
        public void PlayerTingAll(EventX obj)
        {
            var packet = (PBMJOtherCard) obj.mData;
            GameDebug.LogGame("全听");
            GameDebug.LogJson(packet);
            
            gamePanel.SetAllTing(packet);
        }
        
        /// <summary>
        /// 有人托管
        /// </summary>
        public void PlayerAutoCard(EventX obj)
        {
            var packet = (PBAutoCard) obj.mData;
            GameDebug.LogJson(packet);
            // Only a value of exactly 1 turns auto-play on. For example, 0 or 2 both show it off.
            playerPanel.AutoCardState(packet.key,packet.value == 1);
        }

        /// <summary>
        /// 有人加倍
        /// </summary>
        public void PlayerMultiple(EventX obj)
        {
            var packet = (PBMultiple) obj.mData;
            GameDebug.LogGame(packet.key+": 加倍");
            GameDebug.LogJson(packet);
            gamePanel.SetMultiple(packet.key,packet.value);
            // Every seat's multiplier is shown in the game area, but the desk score is updated
            // only when the multiplier is the local player's.
            if (packet.key == mySeat)
            {
                deskPanel.DoubleScore(packet.value);
            }
        }
        #endregion
    }
}
