/*
 * Relays Texas hold'em server messages into DZPKEvent dispatches and sends the local player's
 * actions to the server. Init registers nine message handlers and OnReset removes the same nine.
 * Each handler casts the event's mData to its message type. Where the round has moved on, the
 * handler updates the shared DZPKGameController (local seat, countdown, game state) and then calls
 * simpleDispatch with the same data object under the matching DZPKEvent constant. The send methods
 * each build a packet carrying a command code and pass it to NetWorkManager.
 */
using Assets.Scripts.Core.foundation;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.Event;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.DZPk;
using System;
using UnityEngine;
namespace Assets.Scripts.Game.DZPK.Manager
{
    public class DZPKGameManager : GameSingle<DZPKGameManager>
    {
        /// <summary>
        /// Every listener added here is paired with a removal in OnReset. A handler added without
        /// its matching removal would stay attached after a reset.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBEHEnterGameRs>(DZPKRoomInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<SynOperation>(OperationCallBack);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<SynPublicCard>(PublicCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<SyndealRoleCard>(RoleCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<SyncaclResult>(GameResult);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSSynOperation>(NowOperation);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(UserEnter);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(UserLeft);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDZPKQuitGame>(QuitGame);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBEHEnterGameRs>(DZPKRoomInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<SynOperation>(OperationCallBack);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<SynPublicCard>(PublicCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<SyndealRoleCard>(RoleCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<SyncaclResult>(GameResult);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSSynOperation>(NowOperation);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(UserEnter);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(UserLeft);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDZPKQuitGame>(QuitGame);
        }

        /// <summary>
        /// 接收扑克房间信息
        /// </summary>
        /// <param name="obj"></param>
        private void DZPKRoomInfo(EventX obj)
        {
            // The cast assumes mData is a PBEHEnterGameRs; any other payload type throws
            // InvalidCastException here.
            PBEHEnterGameRs data = (PBEHEnterGameRs)obj.mData;
            GameDebug.Log("德州扑克房间信息");
            // Looks for the seat entry whose param1 equals the local user id and takes that
            // entry's param2 as the local seat, stopping at the first match. If nothing matches,
            // LocalPlayerSeat keeps whatever value it had before.
            foreach (PBFourLong values in data.listPos)
            {
                if (values.param1 == CommonManager.UserId)
                {
                    GameSingle<DZPKGameController>.Instance.LocalPlayerSeat = values.param2;
                    GameDebug.LogGame("本地玩家逻辑号：" + values.param2);
                    break;
                }
            }
            GameSingle<DZPKGameController>.Instance.TotalCountDown = data.totalcountdown;
            // Enum.ToObject turns the raw gamestate number into DZPKGameState without a range
            // check, so a number the enum does not define still gets through.
            GameSingle<DZPKGameController>.Instance.GameState = (DZPKGameState)Enum.ToObject(typeof(DZPKGameState), data.gamestate);
            // The controller fields are written before the dispatch, so RoomInfo listeners read
            // the updated seat, countdown and state.
            simpleDispatch(DZPKEvent.RoomInfo, data);
        }

        /// <summary>
        /// 当前操作玩家
        /// </summary>
        /// <param name="obj"></param>
        private void NowOperation(EventX obj)
        {
            PBSSynOperation data = (PBSSynOperation)obj.mData;
            simpleDispatch(DZPKEvent.NowOperation, data);
        }

        /// <summary>
        /// 玩家操作回调
        /// </summary>
        /// <param name="obj"></param>
        private void OperationCallBack(EventX obj)
        {
            SynOperation data = (SynOperation)obj.mData;
            simpleDispatch(DZPKEvent.SynOperation, data);
        }

        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="obj"></param>
        private void RoleCard(EventX obj)
        {
            GameDebug.Log("发牌");
            SyndealRoleCard data = (SyndealRoleCard)obj.mData;
            // Dealing the hole cards resets the state to FirstAdd before listeners run, whatever
            // the state was before.
            GameSingle<DZPKGameController>.Instance.GameState = DZPKGameState.FirstAdd;
            simpleDispatch(DZPKEvent.SyndealRoleCard, data);
        }

        /// <summary>
        /// 同步公共牌
        /// </summary>
        /// <param name="obj"></param>
        private void PublicCard(EventX obj)
        {
            GameDebug.Log("公共牌");
            SynPublicCard data = (SynPublicCard)obj.mData;
            // The number of public cards picks the stage. Three cards set Game1, four set Game2
            // and five set Game3. Any other length leaves GameState unchanged, but the event is
            // still dispatched.
            if (data.cards.Length == 3)
            {
                GameSingle<DZPKGameController>.Instance.GameState = DZPKGameState.Game1;
            }
            else if (data.cards.Length == 4)
            {
                GameSingle<DZPKGameController>.Instance.GameState = DZPKGameState.Game2;
            }
            else if (data.cards.Length == 5)
            {
                GameSingle<DZPKGameController>.Instance.GameState = DZPKGameState.Game3;
            }
            simpleDispatch(DZPKEvent.SynPublicCard, data);
        }

        /// <summary>
        ///比牌结算 
        /// </summary>
        /// <param name="obj"></param>
        private void GameResult(EventX obj)
        {
            GameDebug.Log("结算信息");
            SyncaclResult data = (SyncaclResult)obj.mData;
            // A settlement puts the controller into WaitforNext before result listeners see the
            // data.
            GameSingle<DZPKGameController>.Instance.GameState = DZPKGameState.WaitforNext;
            simpleDispatch(DZPKEvent.SyncaclResult, data);
        }

        /// <summary>
        /// 用户离开
        /// </summary>
        /// <param name="obj"></param>
        private void UserLeft(EventX obj)
        {
            PBSynPlayerLeave data = (PBSynPlayerLeave)obj.mData;
            // GamePosToSeat converts the server position in roleLeave.two only for this log line;
            // the dispatched data is passed on unchanged.
            GameDebug.Log("用户离开："+GameSingle<DZPKGameController>.Instance.GamePosToSeat(data.roleLeave.two));
            simpleDispatch(DZPKEvent.UserLeft, data);
        }

        /// <summary>
        /// 用户进入
        /// </summary>
        /// <param name="obj"></param>
        private void UserEnter(EventX obj)
        {
            PBSynTBEnterGame data = (PBSynTBEnterGame)obj.mData;
            // As with UserLeft, the position conversion and the gold and nickname values are used
            // only for logging.
            GameDebug.Log(string.Format("用户进入：{0} gold:{1} {2}",GameSingle<DZPKGameController>.Instance.GamePosToSeat(data.pos),data.role.gold,data.role.nick_name));
            simpleDispatch(DZPKEvent.UserEnter, data);
        }

        /// <summary>
        /// 定时退出
        /// </summary>
        /// <param name="obj"></param>
        private void QuitGame(EventX obj)
        {
            // Nothing is read from the incoming message, so QuieGameByServer listeners receive
            // null data.
            simpleDispatch(DZPKEvent.QuieGameByServer, null);
        }
        /// <summary>
        /// 请求游戏基本信息
        /// </summary>
        public void SendGameInfo()
        {
            // Only the command code 1000 is set; the request carries no body.
            CPacket packet = new CPacket()
            {
                cmd = 1000
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
            GameDebug.LogGame("请求德州扑克房间信息");
        }

        /// <summary>
        /// 直接投币
        /// </summary>
        public void AddCoin(long coin)
        {
            // The amount to bet travels in value, next to command 1201.
            PBLong data = new PBLong()
            {
                cmd = 1201,
                value = coin
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(data);
        }

        /// <summary>
        /// AllIn
        /// </summary>
        public void AllIn()
        {
            // Uses the same PBLong type as AddCoin, but value is never assigned, so command 1206
            // is the only field set here.
            PBLong data = new PBLong()
            {
                cmd = 1206
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(data);
        }

        /// <summary>
        /// 跟注
        /// </summary>
        public void FollowCoin()
        {
            // Follow (1202), check (1203) and fold (1204) all send a bare CPacket holding just the
            // command code, with no amount attached.
            CPacket packet = new CPacket()
            {
                cmd = 1202
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 让牌
        /// </summary>
        public void RangCard()
        {
            CPacket packet = new CPacket()
            {
                cmd = 1203
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        /// <summary>
        /// 弃牌
        /// </summary>
        public void DropCard()
        {
            CPacket packet = new CPacket()
            {
                cmd = 1204
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
    }
}
