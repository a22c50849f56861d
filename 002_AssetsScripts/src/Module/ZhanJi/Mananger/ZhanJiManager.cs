/*
 * Keeps the player's game-record summary pages, keyed by page number, and starts detail views and
 * shared replays from them. Summary reply pages are gathered in totalRecordSheetResList until
 * their count reaches the server's uRecordTotal; the finished set is then copied into
 * TotalRecordSheetResDictionary under the current Page and RefreshZhanJi is dispatched. A
 * share-code reply passes its user id and file URL to ZhanJiDetailManager, which downloads the
 * replay. The class also caches head textures per user id, along with a list of ids whose download
 * is pending. Init adds three listeners and OnReset removes the same three.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.ZhanJi.Event;
using Assets.Scripts.Module.ZhanJi.Ui;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Game;
using Assets.Scripts.Manager;

namespace Assets.Scripts.Module.ZhanJi.Mananger
{
    public class ZhanJiManager : AlwaySingle<ZhanJiManager>
    {
        /// <summary>
        /// Finished summary pages keyed by page number; each value is a copy that does not depend
        /// on the accumulation list.
        /// </summary>
        public Dictionary<int, List<MSG_GP_GetTotalRecordSheetRes>> TotalRecordSheetResDictionary =
            new Dictionary<int, List<MSG_GP_GetTotalRecordSheetRes>>();
        /// <summary>
        /// Rows of the page that is still arriving; cleared once the page is stored.
        /// </summary>
        private List<MSG_GP_GetTotalRecordSheetRes> totalRecordSheetResList;
        /// <summary>
        /// uRecordTotal from the latest summary reply.
        /// </summary>
        public int TotalRecordSheetResCount = 0;
        //保存用户头像，供战绩头像显示
        public Dictionary<int, Texture> userHeadImage = new Dictionary<int, Texture>();
        /// <summary>
        /// User ids whose head download is pending; HeadImageIsDown adds entries here as a side
        /// effect.
        /// </summary>
        public List<int> userHeadImageIsDown = new List<int>();


        //公会ID
        public int _clubId = 0;
        //我是会长
        public bool _isMaster = false;
        public List<MSG_GP_GetTotalRecordSheetRes> ClubRecordSheetResList;

        #region 显示头像
        /// <summary>
        /// Scans the keys one by one and returns null when the id has no texture, so a stored null
        /// texture looks the same as a missing one.
        /// </summary>
        public Texture HaveId(int UserId)
        {
            foreach (int ID in userHeadImage.Keys)
            {
                if (UserId == ID)
                {
                   return userHeadImage[ID];
                }
            }
            return null;
        }
        public void AddHeadId(int UserId, Texture data)
        {
            // Only the first texture for a user is kept; later calls are ignored once a texture is
            // stored.
            if (HaveId(UserId) == null)
            {
                // A pending id is taken off the pending list before its texture is stored.
                if (HeadImageIsDown(UserId))
                {
                    RemoveHeadDownTask(UserId);
                }
                userHeadImage.Add(UserId, data);
            }
        }
        /// <summary>
        /// Returns true when the id is already pending; otherwise it records the id as pending and
        /// returns false, so the first caller for an id claims its download.
        /// </summary>
        public bool HeadImageIsDown(int UserId)
        {
            foreach (int ID in userHeadImageIsDown)
            {
                if (UserId == ID)
                {
                    return true;
                }
            }
            userHeadImageIsDown.Add(UserId);
            return false;
        }
        public void RemoveHeadDownTask(int UserId)
        {
            if (HeadImageIsDown(UserId))
            {
                userHeadImageIsDown.Remove(UserId);
            }
        }
        #endregion


        private int page = 1;

        public int Page
        {
            get
            {
                return page;
            }

            set
            {
                // Clamps to at least 1: setting 0 or -3 gives 1.
                if (value < 1)
                {
                    page = 1;
                }
                else
                {
                    page = value;

                }
            }
        }

        public override void Restart()
        {
            // Registers the detail panel type with its prefab path so it can later be opened by
            // type.
            NuiManager.Instance.RegisterPanel<ZhanJiDetailPanel>(typeof(ZhanJiDetailPanel), "Module/ZhanJi/ZhanJiDetailPanel");
        }

        protected override void Init()
        {

            totalRecordSheetResList = new List<MSG_GP_GetTotalRecordSheetRes>();
            ClubRecordSheetResList = new List<MSG_GP_GetTotalRecordSheetRes>();
            EventManager.Instance.AddVoEventListener<MSG_GP_TotalRecordSheetRes>(GetTotalRecordSheetRes);
            EventManager.Instance.AddVoEventListener<MSG_GP_RET_SHARE_VIDEOFILEURL>(GetShareData);
            EventManager.Instance.AddVoEventListener<MSG_GP_GET_JIFEN>(GetTotalRecordRes);
        }
        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<MSG_GP_TotalRecordSheetRes>(GetTotalRecordSheetRes);
            EventManager.Instance.RemoveVoEventListener<MSG_GP_RET_SHARE_VIDEOFILEURL>(GetShareData);
            EventManager.Instance.RemoveVoEventListener<MSG_GP_GET_JIFEN>(GetTotalRecordRes);
        }
        /// <summary>
        /// 清空战绩缓存
        /// </summary>
        public void TotalRecordSheetResDictionaryClear()
        {
            TotalRecordSheetResDictionary.Clear();
            ClubRecordSheetResList.Clear();
        }
        private void sortClubZhanji()
        {
            ClubRecordSheetResList.Clear();
        }
        public void GoToZhanJi()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.ZhanJi);


        }
        public void GoToClubRecordZhanJi()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.ClubRecordZhanJi);
        }


        public void GoToZhanJiDetialPanel(MSG_GP_GetTotalRecordSheetRes GetTotalRecordSheetRes)
        {
            // The panel is added before the request is sent; the rows come back through
            // ZhanJiDetailManager and its RefreshZhanJiDetail event.
            NuiManager.Instance.AddStaticPanel<ZhanJiDetailPanel>(typeof(ZhanJiDetailPanel));
            AlwaySingle<ZhanJiDetailManager>.Instance.SendZhanJiDetailData(GetTotalRecordSheetRes);
        }

        public void SendShareData(string text)
        {
            // Length in UTF-16 characters, not encoded bytes.
            int len = text.Length;
            MSG_GP_GET_SHARE_DATA_R ShareData = new MSG_GP_GET_SHARE_DATA_R();
            ShareData.uLen = len;
            ShareData.chShareData = text;
            NetWorkManager.Instance.SendPacket(ShareData);
        }
        public void SendZhanJiData(int page, bool IsRecord = false)
        {
            print("请求战绩数据: " + page);
            // A cached page is shown again without a server request: the club list is emptied and
            // RefreshZhanJi is dispatched.
            if (TotalRecordSheetResDictionary.ContainsKey(page))
            {
                sortClubZhanji();
                simpleDispatch(ZhanJiEvent.RefreshZhanJi);
                return;
            }
        }
        public void SendZhanJiData1(byte Type)
        {
        }



        private void GetShareData(foundation.EventX obj)
        {
            MSG_GP_RET_SHARE_VIDEOFILEURL GetShareData = (MSG_GP_RET_SHARE_VIDEOFILEURL)obj.mData;
            // Any nonzero return code shows an error message, and no download starts.
            if (GetShareData.bRetCode != 0)
            {
                UGUITool.ShowSingleMessage("分享回放码错误");
                return;
            }
            // The reply's user id is stored on the detail manager before the replay file at
            // chFileUrl is fetched.
            AlwaySingle<ZhanJiDetailManager>.Instance.ReplayUserId = GetShareData.uUserID;
            AlwaySingle<ZhanJiDetailManager>.Instance.GetPlaybackData(GetShareData.chFileUrl);
        }

        private void GetTotalRecordSheetRes(foundation.EventX x)
        {

            MSG_GP_TotalRecordSheetRes TotalRecordSheetRes = (MSG_GP_TotalRecordSheetRes)x.mData;
            Debug.Log("----------接收数据" + TotalRecordSheetRes.TotalRecordSheetRes.Count + "  -  " + TotalRecordSheetRes.hdrl.uRecordTotal);
            // Updated on every reply, including pages that do not complete the set.
            TotalRecordSheetResCount = TotalRecordSheetRes.hdrl.uRecordTotal;
            if (TotalRecordSheetRes.hdrl.uRecordTotal != 0)
            {
                totalRecordSheetResList.AddRange(TotalRecordSheetRes.TotalRecordSheetRes);
            }
            // Example: a total of 12 sent as 10 rows then 2 rows completes on the second reply and
            // is stored under the current Page.
            if (totalRecordSheetResList.Count == TotalRecordSheetRes.hdrl.uRecordTotal)
            {
                Debug.Log("----------数据已经接收完成" + totalRecordSheetResList.Count);
                // An empty result past page 1 means the requested page lies beyond the last one,
                // so Page steps back and nothing is stored.
                if (totalRecordSheetResList.Count == 0 && Page != 1)
                {
                    UGUITool.ShowMessageLog("已达最大页", false);
                    Page--;
                    return;
                }

                // Add throws if Page is already a key. The list is copied because it is cleared
                // after the dispatch.
                TotalRecordSheetResDictionary.Add(Page, new List<MSG_GP_GetTotalRecordSheetRes>(totalRecordSheetResList));
                // A nonzero _clubId means a club view, whose list is emptied before the refresh.
                if (_clubId != 0)
                {
                    sortClubZhanji();
                }
                simpleDispatch(ZhanJiEvent.RefreshZhanJi);
                totalRecordSheetResList.Clear();
            }
        }
        private void GetTotalRecordRes(foundation.EventX x)
        {
            MSG_GP_GET_JIFEN GetTotalRecord = (MSG_GP_GET_JIFEN)x.mData;
            // Forwards the score reply unchanged as the data of RefreshRecordZhanJi.
            simpleDispatch(ZhanJiEvent.RefreshRecordZhanJi, GetTotalRecord);
        }
    }
}
