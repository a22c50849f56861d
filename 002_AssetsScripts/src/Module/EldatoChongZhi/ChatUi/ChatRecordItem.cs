/*
 * A scroll-view row for one recent chat room. RefreshChildData takes a PBChatRoomInfo and shows
 * the other participant's name and avatar, the latest message text and a formatted time. Clicking
 * the row closes the ChatRecordPanel and asks the chat manager to open that room's history with
 * its id and user list. A coroutine can also load a texture from a URL into a RawImage on ChatIcon
 * and save it as a PNG under the streaming assets folder.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    public class ChatRecordItem : Common.Ui.BaseScrollView.ViewItem
    {
        public Button BtnClick;
        public Text ChatName;
        public Text ChatText;
        public Text ChatTime;
        public GameObject ChatIcon;
        private bool downloadOK;
        private void Awake()
        {
            // Placeholders stay visible if a refresh never sets these fields.
            ChatName.text = "无数据";
            ChatText.text = "无数据";
            ChatTime.text = "无数据";
        }
        /// <summary>
        /// 接收委托
        /// </summary>
        public override void OnReceived(bool isMine)
        {
        }
        protected override void OnInit()
        {
            BtnClick.onClick.AddListener(OnBtnClick);
        }
        protected override void OnRemove()
        {

        }
        protected override void OnStart()
        {

        }

        /// <summary>
        /// The room from the last refresh; OnBtnClick needs it, so the row must be refreshed before
        /// it is clicked.
        /// </summary>
        PBChatRoomInfo PBChatRoomInfoData;
        protected override void RefreshChildData(object data)
        {
            string stamp;
            var item = (PBChatRoomInfo)data;
            PBChatRoomInfoData = item;
            // The first user whose id is not the current user's gives the name and icon. If every
            // user is the current user, these fields keep their earlier values.
            for (int i = 0; i < item.users.Length; i++)
            {
                if (item.users[i].id != CommonManager.UserId)
                {
                    ChatName.text = item.users[i].name;
                    ChatIcon.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + item.users[i].headIcon);
                    break;
                }
            }
            ChatText.text = item.lately;
            stamp = StampToDateTime(item.time);
            ChatTime.text = stamp;
        }
        /// <summary>
        /// DownLoad puts the fetched texture into the RawImage. LocalLoad reuses whatever texture
        /// the RawImage already has. In both cases the result is encoded as PNG and written to
        /// "1.png", and downloadOK is set.
        /// </summary>
        private IEnumerator DownLoadTexture(string url, GetPicType getType)
        {
            var www = new WWW(url);
            yield return www;
            if (www.isDone)
            {
                // When the request fails, no texture is assigned, no file is written and
                // downloadOK is left unchanged.
                if (www.error == null)
                {
                    Texture2D tex2d;
                    switch (getType)
                    {
                        case GetPicType.DownLoad:
                            ChatIcon.GetComponent<RawImage>().texture = www.texture;
                            tex2d = (Texture2D)ChatIcon.GetComponent<RawImage>().texture;
                            Debug.Log(tex2d.width + "  " + tex2d.height);
                            break;
                        case GetPicType.LocalLoad:
                            tex2d = (Texture2D)ChatIcon.GetComponent<RawImage>().texture;
                            break;
                        default:
                            tex2d = null;
                            break;
                    }
                    if (tex2d != null)
                    {
                        byte[] bytes = tex2d.EncodeToPNG();
                        System.IO.File.WriteAllBytes(Application.streamingAssetsPath + "/1.png", bytes);
                        downloadOK = true;
                    }
                }
            }
        }
        string imgurl = "http://fd.topitme.com/d/b7/03/1120513656acc03b7dl.jpg";
        private string StampToDateTime(long time)
        {
            // The stamp is divided by 1000 before conversion, so it is treated as milliseconds and
            // truncated to whole seconds.
            DateTime dateTime = TimeHelp.ConvertStringToDateTime(time / 1000);
            // The "u" format gives "yyyy-MM-dd HH:mm:ssZ"; removing the Z leaves "yyyy-MM-dd
            // HH:mm:ss".
            return dateTime.ToString("u").Replace("Z", "");
        }
        private void OnBtnClick()
        {
            // The record list panel is looked up through AddStaticPanel and removed at once,
            // before the history view is requested.
            Core.UI.AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChatRecordPanel>(typeof(ChatRecordPanel), 0, 0, 0).RemoveStaticPanel();
            AlwaySingle<CzChatMananger>.Instance.LiShiChatPanel(PBChatRoomInfoData.id, PBChatRoomInfoData.users);
        }
    }
}
