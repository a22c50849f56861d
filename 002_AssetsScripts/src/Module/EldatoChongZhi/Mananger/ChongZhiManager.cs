/*
 * Holds the payment data types parsed from the recharge server's JSON, plus a singleton manager
 * that requests them. SendPhpLoad fetches the goods list. When a payment category is named
 * flashpay, it also fetches the quick-pay merchant list, and it reports back through the caller's
 * callbacks. SendCzUrl builds an order URL from the user id, payment type, optional goods id and
 * optional amount, and hands it to HelpUtils.OpenUrl. SendCzDingDan queries the order whose id is
 * held in MyUrlData and then clears that field; SendPhpLoad clears it as well.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoChongZhi.Mananger
{
    /// <summary>
    /// 充值相关的类
    /// </summary>
    public class PhpChongZhiData
    {
        public CzPaytype[] paytype;

    }
    public class PhpQuickPayData
    {
        public QuickPayList[] data;
    }

    public class CzPaytype
    {
        public string name;
        public string title;
        public string download;
        public List<CzPayChild> child;
    }

    public class CzPayChild
    {
        public string title;
        public string desc;
        public int min;
        public int max;
        public int channel;
        public string channelName;
        public List<CzList> list;
    }

    public class CzList
    {
        public int id;
        public string name;
        public string price;
    }

    public class CzBackUrl
    {
        public string queryurl;
        public bool applePay;
        public string orderid;
        public string payUrl;
    }
    //快充
    public class QuickPayList
    {
        public string id;
        public string name;
        public string[] pay_way;
        public string score;
        public string sort;
        public int headIcon;
        public int headFrame;
    }
    public class Record
    {
        public string order_id;//订单编号
        public string way;//充值方式
        public int cash;//金额
        public int merchant_id;//商户ID
        public int service_id;//客服ID
        public string ctime;//申请时间
        public int status;//状态
        public int type;//申请类型

    }

    public class ChongZhiMananger : AlwaySingle<ChongZhiMananger>
    {


        /// <summary>
        /// Each loader field holds the latest request of its kind, and the callbacks read their
        /// results back through these same fields, so a new request replaces the previous one.
        /// </summary>
        public PhpLoader<PhpPaymentNormalMyT<PhpChongZhiData>> MyPhpData;
        public PhpLoader<PhpPaymentMyT<QuickPayList>> QuickPayData;
        public PhpLoader<PhpPaymentNormalMyT<CzBackUrl>> MyUrlData;
        public PhpLoader<PhpPaymentMyT<CzPaytype>> MyCxDingDan;
        public PhpPaymentMyT<CzPaytype> MyData;


        public const string ChongZhiListUrl = "/api/recharge/goods"; //充值列表

        public const string QuickPayListUrl = "/api/merchant/merchant_list"; //闪付商户
        public const string ChongZhiUrl = "/api/recharge/order"; //充值
        public const string ChongZhiDingDan = "/api/recharge/query"; //充值查询订单


        public string LastZfType="";//支付宝微信 zhifubao weixin

        /// <summary>
        /// This is only usable after SendPhpLoad has found a flashpay category and created
        /// QuickPayData; before that the field is null.
        /// </summary>
        public PhpPaymentMyT<QuickPayList> QuickPayListData
        {
            get => QuickPayData.PhpLoaderData;
        }


        protected override void Init()
        {
        }

        protected override void OnReset()
        {

        }


        /// <summary>
        /// On a 200 response, initAction gets the goods JSON right after the category loop. If a
        /// flashpay category exists, initAction is called a second time with the same goods JSON
        /// once the merchant list returns 200. On any other code, errorAction gets the server
        /// message. The last lambda shows an error message when the loader reports a failure.
        /// </summary>
        public void SendPhpLoad(bool isBack = false, Action<string> initAction = null,Action<string> errorAction=null)
        {
            // Clearing this means SendCzDingDan returns at its guard until order data is set
            // again.
            MyUrlData = null;
            Debug.Log("SendPhpLoad pay1");

            Debug.Log("SendPhpLoad pay");


            var phpUrl = new UrlTool(AppConfig.PayUrl + ChongZhiListUrl, true, "?", "=", "&");
            phpUrl.AddParameter("package", LuaFramework.AppConst.pcMail.ToString());
            phpUrl.AddParameter("ver", "1");

            MyPhpData = new PhpLoader<PhpPaymentNormalMyT<PhpChongZhiData>>(phpUrl.GetPhpUrl(), () =>
            {

                if (MyPhpData.PhpLoaderData.code == 200)
                {

                    // The loop walks the payment categories of the goods data just loaded.
                    var paytypes = MyPhpData.PhpLoaderData.data.paytype;
                    for (int i = 0; i < paytypes.Length; i++)
                    {
                        var childData = paytypes[i];
                        if (childData.name == "flashpay") //闪付
                        {
                            // The goods URL is no longer needed, so the same variable is
                            // reassigned to the merchant-list URL, with the base parameters added
                            // before the package.
                            phpUrl = new UrlTool(AppConfig.PayUrl + QuickPayListUrl, true, "?", "=", "&");
                            phpUrl.AddParameterBaseInfo();
                            phpUrl.AddParameter("package", LuaFramework.AppConst.pcMail.ToString());

                            QuickPayData = new PhpLoader<PhpPaymentMyT<QuickPayList>>(phpUrl.GetPhpUrl(),
                                () =>
                                {
                                    if (QuickPayData.PhpLoaderData.code == 200) //请求数据成功
                                    {
                                        Debug.Log("请求闪付数据成功");
                                        if (initAction != null)
                                        {
                                            initAction.Invoke(MyPhpData.GetJson());
                                        }
                                    }
                                }, false, isBack, () =>
                                {
                                    UGUITool.ShowMessageLog("充值 - 闪付数值数据类型错误", false);
                                    Debug.Log("请求闪付数据失败");
                                });


                            // Only the first flashpay category starts a merchant request.
                            break;
                        }
                    }
                    // This call does not wait for the merchant list, so callers can receive the
                    // goods JSON before QuickPayListData is filled.
                    if (initAction != null)
                    {
                        initAction.Invoke(MyPhpData.GetJson());
                        return;
                    }


                }
                else
                {
                    // Without an errorAction, a non-200 response produces no feedback here.
                    if (errorAction!=null)
                    {
                        errorAction.Invoke(MyPhpData.PhpLoaderData.msg);
                        return;
                    }
                    
                }

            }, true, isBack, () =>
            {
                UGUITool.ShowMessageLog("充值 - 数值数据类型错误", false);
            });

        }

        /// <summary>
        /// id and money use -1 to mean that the parameter is left out. For example, SendCzUrl(t,
        /// -1, 50.5f) sends uid, type, system and anyMoney=50.5 but no goodsId.
        /// </summary>
        public void SendCzUrl(string type, int id, float money)
        {



            var phpUrl = new PhpUrl(AppConfig.PayUrl + ChongZhiUrl, true, "?", "=", "&");
            phpUrl.AddParameter("uid", CommonManager.UserId.ToString());
            phpUrl.AddParameter("type", type);
            if (id != -1)
            {
                phpUrl.AddParameter("goodsId", id.ToString());
            }
            phpUrl.AddParameter("system", "andriod");
            if (money != -1)
            {
                // money is formatted with the invariant culture.
                phpUrl.AddParameter("anyMoney", money.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // No response is read here; the finished URL is only passed to HelpUtils.OpenUrl.
            HelpUtils.OpenUrl(phpUrl.GetPhpUrl());
        }

        public void SendCzDingDan()
        {
            // A query needs the order id from loaded order data; without it there is nothing to
            // ask for.
            if (MyUrlData == null || MyUrlData.PhpLoaderData == null)
                return;
            var phpUrl = new PhpUrl(AppConfig.PayUrl + ChongZhiDingDan, true, "?", "=", "&");
            phpUrl.AddParameter("uid", CommonManager.UserId.ToString());
            phpUrl.AddParameter("orderid", MyUrlData.PhpLoaderData.data.orderid);
            // Only a non-200 code gives feedback, showing the server's message; a 200 response is
            // not inspected further.
            MyCxDingDan = new PhpLoader<PhpPaymentMyT<CzPaytype>>(phpUrl.GetPhpUrl(), () =>
            {
                if (MyCxDingDan.PhpLoaderData.code != 200)
                {
                    UGUITool.ShowSingleMessage(MyCxDingDan.PhpLoaderData.msg);
                }
            }, false, false, () =>
            {
                UGUITool.ShowMessageLog("查询订单 - 数值数据类型错误", false);
            });
            // The field is cleared right after the request is created, so a second call before new
            // order data arrives stops at the guard. The callback reads MyCxDingDan, so clearing
            // this does not affect it.
            MyUrlData = null;
        }
    }
}
