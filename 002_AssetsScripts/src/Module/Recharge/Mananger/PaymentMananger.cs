/*
 * Fetches the recharge price list and builds payment orders over HTTP through PhpLoader.
 * SendPaymentList caches its loader: once data has arrived, later calls hand the cached data to
 * the callback without a new request, and Reset drops that cache. SendPayMent builds a createorder
 * URL from the chosen item; on success it marks a payment as started and opens the returned pay
 * URL. ShowTitle just clears that mark.
 */
using System;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Paihangbang.Manager;
using Assets.Scripts.Module.Tool;
using UnityEngine;

namespace Assets.Scripts.Module.Recharge.Mananger
{
    public class PaymentMananger : AlwaySingle<PaymentMananger>
    {
        public PhpLoader<PhpPaymentMyT<PhpMoneyOrMasryListData>> PhpLoaderMoneyOrMasryList;

        public PhpLoader<CreatePayment> PhpCreatePayMent;

        private bool _isPayment;

        protected override void Init()
        {
			
        }

        public void Reset()
        {
            PhpLoaderMoneyOrMasryList = null;
        }

        protected override void OnReset()
        {
        }

        public void SendPaymentList(Action<PhpPaymentMyT<PhpMoneyOrMasryListData>> action)
        {
            // Reuse needs both the loader and its data; while a loader is still waiting its data
            // is null, so a second call starts a new request and replaces the field.
            if (PhpLoaderMoneyOrMasryList != null && PhpLoaderMoneyOrMasryList.PhpLoaderData != null)
            {
                if (action != null)
                {
                    action(PhpLoaderMoneyOrMasryList.PhpLoaderData);
                }
                return;
            }
            PhpUrl phpUrl = new PhpUrl(AppConfig.WebUrl + "/api/recharge/cashcoin/", true);
            // The success callback reads the field rather than a local, so it reads whichever
            // loader the field holds when it fires.
            PhpLoaderMoneyOrMasryList = new PhpLoader<PhpPaymentMyT<PhpMoneyOrMasryListData>>(phpUrl.GetPhpUrl(), () =>
                {
                    if (action != null)
                    {
                        action(PhpLoaderMoneyOrMasryList.PhpLoaderData);
                    }
                }, true, true, () => { }, () => { });
            PhpLoaderMoneyOrMasryList.SendPhpUrl();
        }

        public void SendPayMent(int index,bool weiXin,bool isJb, int rmb, int value)
        {
            bool isiOSPay= false;

            PhpUrl phpUrl = new PhpUrl(AppConfig.WebUrl + "/api/recharge/createorder", true);
            if (isiOSPay)
            {
                phpUrl.AddParameter("type", "apple");
            }
            else
            {
                // weiXin true selects "w_h5", false selects "z_h5".
                phpUrl.AddParameter("type", weiXin ? "w_h5" : "z_h5");
                Debug.Log("======跳转地址==="+phpUrl);
            }

            // isJb selects class "2" and the coin wording in the order body, otherwise class "1"
            // and the diamond wording; for value 100 with isJb true the body reads 购买100金币.
            phpUrl.AddParameter("class", isJb ? "2" : "1");
            phpUrl.AddParameter("cash", rmb.ToString());
            phpUrl.AddParameter("system", "android");
            phpUrl.AddParameter("body", "购买" + value + (isJb ? "金币" : "钻石"));
            string path = phpUrl.GetPhpUrl();
            PhpCreatePayMent = new PhpLoader<CreatePayment>(path, () =>
            {
                _isPayment = true;
                if (isiOSPay)
                {
                    return;
                }
                Application.OpenURL(PhpCreatePayMent.PhpLoaderData.data.payUrl);
            }, true, false, () =>
            {
                // On failure, shows the server's msg field, or a fixed parse-failure message when
                // the response can't be read in that shape.
                try
                {
                    UGUITool.ShowSingleMessage(PhpCreatePayMent.GetJosnMyT<PhpPaymentNormalMyT<string>>().msg);
                }
                catch (Exception e)
                {
                    UGUITool.ShowSingleMessage("数据解析失败");
                }
            }, () => { });
        }

        public void ShowTitle()
        {
            if (_isPayment==false)
            {
                return;
            }
            _isPayment = false;
        }
    }
}
