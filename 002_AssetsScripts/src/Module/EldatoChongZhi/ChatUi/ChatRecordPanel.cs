/*
 * A panel that lists recent chat rooms. RedChatRecordData copies the rooms from a
 * PBChatLatelyContact into a list and hands it to the scroll view, which builds one ChatRecordItem
 * per room. BtnX closes the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    public class ChatRecordPanel : NBasePanel
    {
        public BaseScrollView TaskScrollView;
        public GameObject BtnX;

        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }
        protected override void OnRemove()
        {

        }
        protected override void OnStart()
        {
        }
        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }

        /// <summary>
        /// The array is copied into a List in its original order before the scroll view is
        /// refreshed. An empty array refreshes the view with zero rows. A null list throws on
        /// Length.
        /// </summary>
        public void RedChatRecordData(PBChatLatelyContact data)
        {
            List<PBChatRoomInfo> list = new List<PBChatRoomInfo>();
            for (int i = 0; i < data.list.Length; i++)
            {
                list.Add(data.list[i]);
            }
            GameDebug.Log("聊天记录数据长度" + list.Count);
            TaskScrollView.RefreshPrefabs(list);
        }
    }
}
