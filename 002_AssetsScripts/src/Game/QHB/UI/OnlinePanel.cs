/*
 * Panel listing online players. On init it hooks the close button, asks QHBGameManager for the
 * player list and listens for the "OnliePlayerList" event. That event's PBPlayerList fills the
 * scroll view, and the listener is dropped when the panel is removed.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.QHB.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using foundation;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetWork.Common;
using System.Collections;

namespace Assets.Scripts.Game.QHB.UI
{
    public class OnlinePanel : NBasePanel
    {
        public BaseScrollView BaseScrollView;
        public Button CloseButton;
        protected override void OnStart()
        {

        }


        protected override void OnInit()
        {
            CloseButton.onClick.AddListener(Close);
            GameSingle<QHBGameManager>.Instance.SendGamePlayerListInfo();
            GameSingle<QHBGameManager>.Instance.addEventListener("OnliePlayerList", OnliePlayerList);
        }

        private void OnliePlayerList(EventX obj)
        {
            PBPlayerList data = (PBPlayerList)obj.mData;
            // The list is stored as an ArrayList in objectsDataArr before the refresh builds the
            // rows from it.
            BaseScrollView.objectsDataArr = new ArrayList(data.list);
            BaseScrollView.RefreshPrefabs(data.list);
        }

        protected override void OnRemove()
        {
            // Removing the listener stops later list events from reaching this removed panel.
            GameSingle<QHBGameManager>.Instance.removeEventListener("OnliePlayerList", OnliePlayerList);
        }

        private void Close()
        {
            RemoveStaticPanel();
        }
    }
}
