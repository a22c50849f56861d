/*
 * Relays messages between the network layer and the game's listeners. Init registers one handler
 * per server message type on the shared EventManager, and OnReset removes the same six, so the two
 * lists must stay matched. Each handler casts the payload, may cache the seat or chip data, and
 * re-dispatches it under a QHBEvent name. The Send methods push bet, room-info and player-list
 * requests through NetWorkManager.
 */
namespace Assets.Scripts.Game.QHB.Manager
{
    using UnityEngine;
    using Assets.Scripts.Core.foundation;
    using Assets.Scripts.NetWork.Common;
    using Game.QHB.Event;
    using foundation;
    using NetWork.QHB;
    using NetWork.SDModel;
    using Core.UI;
    using Assets.Scripts.Manager.NetWork.Manager;

    /// <summary>
	/// 抢红包当前类
	/// </summary>
    public class QHBGameManager : GameSingle<QHBGameManager>
    {
        /// <summary>
        /// Both RoomInfo and GameStart replace the whole array rather than merging into it.
        /// </summary>
        public PlayerBase[] TablePlayerList;
        /// <summary>
        /// Only RoomInfo sets this, so after a GameStart it still holds the chip data from the last
        /// room info.
        /// </summary>
        public PBPairLong[] TablePlayerChip;

		#region 重置,销毁等，用于生命周期的管理
		/// <summary>
		/// 初始化
		/// </summary>
		protected override void Init()
		{
            // Handlers are keyed by payload type, and each one expects mData to be an instance of
            // the type it was registered with.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<QHBPBRoomInfo>(RoomInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<QHBPBSynMoneyChange>(SynMoneyChange);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<QHBPBHongBaoResult>(HongBaoResult);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<QHBAddCoinReturn>(AddCoinReturn);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<QHBGameStart>(GameStart);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPlayerList>(PBPlayerListData);
        }

        protected override void OnReset()
        {
            // This removes exactly the handlers added in Init; if one were left out, it would stay
            // on the shared EventManager after a reset.
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<QHBPBRoomInfo>(RoomInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<QHBPBSynMoneyChange>(SynMoneyChange);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<QHBPBHongBaoResult>(HongBaoResult);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<QHBAddCoinReturn>(AddCoinReturn);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<QHBGameStart>(GameStart);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPlayerList>(PBPlayerListData);
        }
		#endregion

		#region 消息响应

		/// <summary>
		/// 房间信息
		/// </summary>
		/// <param name="obj"></param>
		private void RoomInfo(EventX obj)
        {
            Debug.Log("返回房间信息");
            // With a direct cast, a payload of the wrong type throws InvalidCastException, and a
            // null payload throws on the next line.
            QHBPBRoomInfo data = (QHBPBRoomInfo)obj.mData;
            TablePlayerList = data.player_list;
            TablePlayerChip = data.show_chip;
            // The same object that supplied the cached arrays is forwarded, so listeners and these
            // fields see the same data.
            simpleDispatch(QHBEvent.RoomInfo, data);
        }

        /// <summary>
        /// 玩家列表返回
        /// </summary>
        /// <param name="obj"></param>
        private void PBPlayerListData(EventX obj)
        {
            PBPlayerList player = (PBPlayerList)obj.mData;
            // If list is null, reading Length throws before anything is dispatched.
            Debug.Log("收到玩家回包+" + player.list.Length);
            simpleDispatch(QHBEvent.OnliePlayerList, player);
        }

        /// <summary>
        /// 开始游戏返回
        /// </summary>
        /// <param name="obj"></param>
        private void GameStart(EventX obj)
        {
            QHBGameStart data = (QHBGameStart)obj.mData;
            // The seat list is refreshed here, but TablePlayerChip is left as it was.
            TablePlayerList = data.player_list;
            simpleDispatch(QHBEvent.GameStart, data);
        }

        /// <summary>
        /// 加钱返回-一条数据自己,一条数据其他人
        /// </summary>
        /// <param name="obj"></param>
        private void AddCoinReturn(EventX obj)
        {
            Debug.Log("下注回调,玩家剩余金币"+ ((QHBAddCoinReturn)obj.mData).playermoney);
            // Only the remaining balance, a plain long, is forwarded; listeners never receive the
            // message object itself.
            simpleDispatch(QHBEvent.AddCoinCallBack, ((QHBAddCoinReturn)obj.mData).playermoney);
        }

        /// <summary>
        /// 游戏结果返回
        /// </summary>
        /// <param name="obj"></param>
        private void HongBaoResult(EventX obj)
        {
            Debug.Log("红包结果");
            QHBPBHongBaoResult data = (QHBPBHongBaoResult)obj.mData;
            // The result is forwarded without caching, so this class keeps no state about it.
            simpleDispatch(QHBEvent.GameResult, data);
        }

        /// <summary>
        /// 彩池变更
        /// </summary>
        /// <param name="obj"></param>
        private void SynMoneyChange(EventX obj)
        {
            QHBPBSynMoneyChange data = (QHBPBSynMoneyChange)obj.mData;
            Debug.Log("彩池变更,现在金额：" + data.money);
            // Listeners get the whole message, not just money.
            simpleDispatch(QHBEvent.SynMoneyChange, data);
        }

        /// <summary>
        /// 发送下注
        /// </summary>
        /// <param name="money"></param>
        public void SendAddCoinMessage(long money)
        {
            Debug.Log("请求下注");
            QHBAddCoin data = new QHBAddCoin();
            data.money = money;
            // No reply is returned here; the server's answer arrives later through AddCoinReturn.
            AlwaySingle<NetWorkManager>.Instance.SendPacket(data, false);
        }

        /// <summary>
        /// 发送房间信息
        /// </summary>
        public void SendGameInfo()
        {
            // The packet carries only command number 1000 and no body.
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new CPacket { cmd = 1000 }, false);
            Debug.Log("请求房间信息");
        }

        /// <summary>
        /// 发送玩家列表
        /// </summary>
        public void SendGamePlayerListInfo()
        {
            // As with the room-info request, this sends a bare CPacket, here with command number
            // 409.
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new CPacket { cmd = 409}, false);
            Debug.Log("请求玩家列表信息");
        }
		#endregion
	}

}
