/*
 * Pages through recharge order records fetched from the web API's order list. SendNextPage and
 * SendLastPage keep PageIndex inside 1..PageMaxCount and request that page. Each reply is kept in
 * PhpLoaderRecordList, sets PageMaxCount from its count and raises "RefreshRecord". After that,
 * GetRechargeRecordItemDataList turns the kept reply into display rows.
 */
using Assets.Scripts.Manager;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.RechargePanel.Ui;
using Assets.Scripts.Module.Tool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Module.RechargePanel.Mananger
{
    public class PhpRechargeRecordList
    {
        public int code;
        public string msg;
        public PhpRechargeCount data;
    }

    public class PhpRechargeCount
    {
        public int count;
        public PhpRechargeRecordData[] list;
    }

    public class PhpRechargeRecordData
    {
        public string orderid;
        public int firstid;
        public string cash;
        public string diamond;
        public string coin;
        public int classid;
        public int regtime;
        public int status;
    }

    public class RechargeRecordManager : AlwaySingle<RechargeRecordManager>
    {
        /// <summary>
        /// Holds the latest request and, once it succeeds, its reply, which
        /// GetRechargeRecordItemDataList reads.
        /// </summary>
        public PhpLoader<PhpRechargeRecordList> PhpLoaderRecordList;

        private int pageIndex;
        
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }
        
        /// <summary>
        /// Set from the reply's count and used as the last page number. It stays 0 until a reply
        /// arrives, so calling SendNextPage before that clamps PageIndex to 0.
        /// </summary>
        private int pageMaxCount;
        public int PageMaxCount
        {
            get { return pageMaxCount; }
            private set { pageMaxCount = value; }
        }

        protected override void Init()
        {
            PageIndex = 1;
        }

        protected override void OnReset()
        {
        }

        public void SendNextPage()
        {
            // Increments first, then undoes the step if it passes the end: with PageMaxCount 3 and
            // PageIndex 3, it becomes 4, is set back to 3, and only the message shows, with no
            // request sent.
            PageIndex++;
            if (PageIndex > PageMaxCount)
            {
                PageIndex = PageMaxCount;
                UGUITool.ShowMessageLog("已经是最大的页数", false);
                return;
            }
            SendPhpLoaderRecordList(PageIndex);
        }

        public void SendLastPage()
        {
            // Mirrors SendNextPage at the low end: from page 1 it drops to 0, is reset to 1, and
            // no request is sent.
            PageIndex--;
            if (PageIndex < 1)
            {
                PageIndex = 1;
                UGUITool.ShowMessageLog("已经是最小的页数", false);
                return;
            }
            SendPhpLoaderRecordList(PageIndex);
        }
        
        // 重新把购买记录的数据刷新
        public void SendPhpLoaderRecordList(int page)
        {
            // Page numbers below 1 are sent as 1; the clamped value does not update PageIndex.
            if (page <= 1)
            {
                page = 1;
            }
            string url = AppConfig.WebUrl + "/api/recharge/orderlist/";
            PhpUrl php = new PhpUrl(url);
            php.AddParameter("page", page.ToString());
            php.AddParameter("status", "5");
            url = php.GetPhpUrl();
            // After the URL, the first callback stores the count and raises "RefreshRecord" and
            // then "NotRecord" false. The second callback raises "NotRecord" true, and the last
            // shows a fetch-failed message.
            PhpLoaderRecordList = new PhpLoader<PhpRechargeRecordList>(url, () =>
            {
                PageMaxCount = PhpLoaderRecordList.PhpLoaderData.data.count;
                simpleDispatch("RefreshRecord", null);
                simpleDispatch("NotRecord", false);
            }, false, false, () =>
            {
                simpleDispatch("NotRecord", true);
            }, () =>
            {
                UGUITool.ShowSingleMessage("获取数据失败");
            });
            PhpLoaderRecordList.SendPhpUrl();
        }
        
        // 获取数据到集合中
        public List<RechargeRecordItemData> GetRechargeRecordItemDataList()
        {
            // Reads the last stored reply, so this is meant to run after the success callback
            // above has fired.
            var list = PhpLoaderRecordList.PhpLoaderData.data;
            var result = new List<RechargeRecordItemData>();
            foreach (var data in list.list)
            {
                // Status 1 shows as unpaid; every other status value shows as paid.
                var status = data.status == 1 ? "未支付" : "已支付";
                // The time is shown as the raw regtime number, and cash, coin and diamond keep
                // their reply strings as they are.
                var item = new RechargeRecordItemData()
                {
                    JinE = data.cash,
                    LiuShuiHao = data.orderid,
                    ShiJian = data.regtime.ToString(),
                    YaoQingMa = data.firstid.ToString(),
                    ZhuangTai = status,
                    classid = data.classid.ToString(),
                    coin = data.coin,
                    diamond = data.diamond
                };
                result.Add(item);
            }
            return result;
        }
    }
}
