/*
 * Holds the most recent leaderboard data. SendPaiHangBang records the requested type and sends it
 * as packet command 916. When a PBRankList arrives through the event manager, BackPbRankList
 * stores it and dispatches RefreshRankList, so listeners then read LastPbRankList. Init registers
 * that listener and OnReset removes it.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.Common;
using LitJson;
using UnityEngine.UI;

namespace Assets.Scripts.Module
{
    public class EldatoPaiHangEvent : foundation.EventX
    {
        public EldatoPaiHangEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
        }

        public const string RefreshRankList = "RefreshRankList";
    }

    public class EldatoPaiHangMananger : AlwaySingle<EldatoPaiHangMananger>
    {
        public PBRankList LastPbRankList;
        public int LastRankType;

        protected override void Init()
        {
            EventManager.Instance.AddVoEventListener<PBRankList>(BackPbRankList);
        }


        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<PBRankList>(BackPbRankList);
        }


        public void SendPaiHangBang(int type)
        {
            // The type is stored when the request is sent, and rows use it later as their type
            // label.
            LastRankType = type;

            PBInt value = new PBInt {value = type, cmd = 916};

            AlwaySingle<NetWorkManager>.Instance.SendPacket(value);
        }

        private void BackPbRankList(foundation.EventX obj)
        {
            // This is stored before the dispatch, so handlers of RefreshRankList already see the
            // new list.
            LastPbRankList = (PBRankList) obj.mData;
            simpleDispatch(EldatoPaiHangEvent.RefreshRankList);
        }

        //在item中刷新头像
        public void SetHeadAndFream(Image headImage, Image headFrame, int headId, int frameId)
        {
            // Paths are built from the ids, so head 3 and frame 5 load ".../icon_3" and
            // ".../frame_5".
            headImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + headId);
            headFrame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + frameId);
        }
    }
}
