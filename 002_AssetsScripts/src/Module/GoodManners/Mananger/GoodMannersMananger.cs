/*
 * Drives the gift-exchange flow: it requests the gift configuration from the web API, dispatches
 * RefreshGoodManners once a 200 reply arrives, and holds the last chosen gift and whether its
 * coupons suffice. Sharing that gift to WeChat Moments goes through WeiXinMananger, whose
 * completed, cancel and error callbacks the panel routes back to the three InstanceOn handlers;
 * the completed handler then posts the exchange request built from the same last gift. Gift
 * pictures are cached as sprites keyed by gift id, so list items can reuse downloads.
 * LastGoodManners must be set before SendShareUrl or InstanceOnOnCompleted run, since both read
 * its fields directly.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.GoodManners.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;

namespace Assets.Scripts.Module.GoodManners.Mananger
{
    /// <summary>
    /// Reply of the gift_conf request, read through PhpLoaderData; code 200 means success, and
    /// otherwise msg is shown to the player.
    /// </summary>
    public class PhpGoodManners
    {
        public int code;
        public string msg;
        public PhpGoodMannersData[] data;
    }

    public class PhpGoodMannersData
    {
        public string id;
        public string gift_name;
        public string price;
        public string stock;
        public string coupon;
        public string sort;
        public string pic;
    }


    /// <summary>
    /// Reply of the exchange request; data.Lotteries is parsed as a long only when code is 200.
    /// </summary>
    public class PhpShareSuccess
    {
        public int code;
        public string msg;
        public PhpShareSuccessData data;
    }

    public class PhpShareSuccessData
    {
        public string Lotteries;
    }

    public class GoodMannersMananger : AlwaySingle<GoodMannersMananger>
    {
        private PhpLoader<PhpGoodManners> goodMannersPhp;

        private PhpLoader<PhpShareSuccess> phpLoaderShare;
        /// <summary>
        /// Both this flag and lastGoodManners are reset by InitValue on every gift-list request;
        /// while LastGoodManners is null, the panel's share button only shows a message.
        /// </summary>
        private bool lastLqEnough = false;
        private GoodMannersItemData lastGoodManners = null;

        public PhpLoader<PhpGoodManners> GoodMannersPhp
        {
            get { return goodMannersPhp; }
            private set { goodMannersPhp = value; }
        }

        public PhpLoader<PhpShareSuccess> PhpLoaderShare
        {
            get { return phpLoaderShare; }
            private set { phpLoaderShare = value; }
        }

        /// <summary>
        /// 最近一次的礼券是否足够
        /// </summary>
        public bool LastLqEnough
        {
            get { return lastLqEnough; }
            private set { lastLqEnough = value; }
        }

        /// <summary>
        /// 最近一次的奖品数据
        /// </summary>
        public GoodMannersItemData LastGoodManners
        {
            get { return lastGoodManners; }
            private set { lastGoodManners = value; }
        }

        /// <summary>
        /// Sprite cache keyed by gift id, filled by list items after a picture download and checked
        /// before starting one.
        /// </summary>
        public Dictionary<string, Sprite> GoodManners = new Dictionary<string, Sprite>();

        protected override bool MyDontDestroyOnLoad
        {
            get { return false; }
        }

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }


        public void GoToGoodPanel()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.HuanHaoLi);
        }
        #region  组装请求礼品

        /// <summary>
        /// 发送礼品请求
        /// </summary>
        public void SendGoodManners()
        {
            // Clears the last selection first so coupon state from an earlier list cannot carry
            // over to the new one.
            InitValue();
            string url = AppConfig.WebUrl + "/api/Gift/gift_conf";
            // The callback reads GoodMannersPhp, so the field has to be assigned before the reply
            // arrives; SendPhpUrl is called only after this assignment.
            GoodMannersPhp = new PhpLoader<PhpGoodManners>(url, () =>
            {
                if (GoodMannersPhp.PhpLoaderData.code != 200)
                {
                    UGUITool.ShowSingleMessage(GoodMannersPhp.PhpLoaderData.msg);
                    return;
                }

                // Listeners on the manager refresh only on success; a non-200 code shows msg and
                // stops here.
                simpleDispatch("RefreshGoodManners");
            }, true, true);
            GoodMannersPhp.SendPhpUrl();
        }

        /// <summary>
        /// 分享兑换的奖品到朋友圈
        /// </summary>
        public void SendShareUrl()
        {
            // Title and description are built from the last gift's coupon count and name, and its
            // picture URL is the thumbnail; OnBtnShare checks that LastGoodManners is set before
            // calling this.
            AlwaySingle<WeiXinMananger>.Instance.Btn_WeChatMoments("我在大楚晃晃使用" + LastGoodManners.LiQuan + "礼券兑换了" + LastGoodManners.GoodsName + "，玩游戏还能领实物大奖，快来和我一起玩吧！", "我获得了奖品" + LastGoodManners.GoodsName, AppConfig.ShareUrl, LastGoodManners.HeadUrl, 3);
        }


        public void InstanceOnOnError()
        {
            UGUITool.ShowSingleMessage("分享失败");
        }

        public void InstanceOnOnCanel()
        {
            UGUITool.ShowMessageLog("取消兑换");
        }

        public void InstanceOnOnCompleted()
        {
            // Exchange request, sent only after the share completed: gift id, name and coupon
            // count are added as query parameters joined with ?, = and &, e.g.
            // …/api/Gift/exchange?gift_id=5&gift_name=…&coupon=100.
            PhpUrl url = new PhpUrl(AppConfig.WebUrl + "/api/Gift/exchange", true, "?", "=", "&");

            url.AddParameter("gift_id", LastGoodManners.Id);
            url.AddParameter("gift_name", LastGoodManners.GoodsName);
            url.AddParameter("coupon", LastGoodManners.LiQuan);

            Debug.Log(url.GetPhpUrl());

            PhpLoaderShare = new PhpLoader<PhpShareSuccess>(url.GetPhpUrl(), () =>
            {
                // The sent message and the parse step run only for code 200; other codes show the
                // server message.
                if (PhpLoaderShare.PhpLoaderData.code == 200)
                {
                    UGUITool.ShowMessageLog("已将获奖信息发送至官方客服，请等待客服联系");
                    long id = long.Parse(PhpLoaderShare.PhpLoaderData.data.Lotteries);
                }
                else
                {
                    UGUITool.ShowSingleMessage(PhpLoaderShare.PhpLoaderData.msg);
                }
            }, false, false, () =>
            {
                // Fourth delegate handed to PhpLoader; it shows the exchange-failed message.
                UGUITool.ShowSingleMessage("兑换失败");
            });
            PhpLoaderShare.SendPhpUrl();
        }
        #endregion
        #region  直接调用

        /// <summary>
        /// Overwrites any sprite already stored under the key, so a repeated download of one gift
        /// keeps the latest sprite.
        /// </summary>
        public void SetGoodMannersDicttionary(string key, Sprite sprite)
        {
            GoodManners[key] = sprite;
        }

        /// <summary>
        /// 直接获取图片
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Sprite GetGoodMannersDicttionary(string key)
        {
            // A missing id returns null, which GoodMannersItem takes as the signal to download the
            // picture.
            if (!GoodManners.ContainsKey(key))
                return null;

            return GoodManners[key];

        }

        #endregion

        #region Tool
        private void InitValue()
        {
            LastGoodManners = null;
            LastLqEnough = false;
        }

        #endregion
    }
}
