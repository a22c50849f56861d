/*
 * Handles CSD network traffic as a singleton. Init subscribes to room-info and result messages and
 * to the reconnection event, and OnReset removes the same three handlers. StartGame sends a start
 * request carrying the stake, and SendGameInfo sends a bare command packet. Reconnecting resends
 * that info request, and incoming results are re-dispatched from this manager as a GameResult
 * event.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.CSD;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.Manager
{
    public class CSDGameManager : GameSingle<CSDGameManager>
    {
        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<CSDRoomInfo>(CSDRoomInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<RichesResult>(GameResult);
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectMessage);
        }

        protected override void OnReset()
        {
            // Removal mirrors Init handler for handler; one left out here would keep firing after
            // a reset.
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<CSDRoomInfo>(CSDRoomInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<RichesResult>(GameResult);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectMessage);
        }

        private void ReConectMessage(EventX obj)
        {
            // Repeats the same info request the scene sends at startup.
            SendGameInfo();
        }

        public void StartGame(int moneycost)
        {
            RichStart m = new RichStart();
            m.money = moneycost;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(m);
        }
        public void SendGameInfo()
        {
            CPacket packet = new CPacket();
            // The packet carries only this command number and no body.
            packet.cmd = 1000;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }

        private void CSDRoomInfo(EventX obj)
        {
            Debug.Log("财神到房间信息");
        }

        private void GameResult(EventX obj)
        {
            // The cast holds because this handler is registered only for RichesResult messages.
            RichesResult m = (RichesResult)obj.mData;
            // The string must match CSDEvent.GameResult for listeners keyed on that constant.
            simpleDispatch("GameResult", m);
        }
    }
}
