/*
 * A panel with three fixed-price order buttons. Each button requests a recharge order from the
 * server and then opens the payment URL the server returns. OnStart wires the close button and the
 * three order buttons, and each order button calls SendCzUrl with type "iosiap", an id and an
 * amount. SendCzUrl builds the request, starts a PhpLoader kept in MyUrlData, and its success
 * callback reads that same field back to decide where payUrl goes. Losing application focus stops
 * the waiting indicator.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class ChongZhiPanel2 : NBasePanel
    {
        public GameObject BtnX;
        public GameObject CZBtn1;
        public GameObject CZBtn2;
        public GameObject CZBtn3;



        /// <summary>
        /// Set to true when focus is lost and cleared when it returns; only OnApplicationFocus
        /// reads it.
        /// </summary>
        private bool _isPaused;
        public PhpLoader<PhpPaymentNormalMyT<CzBackUrl>> MyUrlData;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(CZBtn1).onClick += OnCZBtn1;
            UGUIEventTriggerListener.Get(CZBtn2).onClick += OnCZBtn2;
            UGUIEventTriggerListener.Get(CZBtn3).onClick += OnCZBtn3;

        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }
        private void OnCZBtn1(GameObject obj)
        {
            // Button 1 orders id 0 for an amount of 1; buttons 2 and 3 use ids 1 and 2 with
            // amounts 6 and 18.
            SendCzUrl("iosiap", 0, 1);
        }
        private void OnCZBtn2(GameObject obj)
        {
            SendCzUrl("iosiap", 1, 6);
        }
        private void OnCZBtn3(GameObject obj)
        {
            SendCzUrl("iosiap", 2, 18);
        }
        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }

        /// <summary>
        /// When hasFocus is false the waiting indicator is stopped; regaining focus only clears the
        /// flag.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            _isPaused = !hasFocus;

            if (_isPaused)
            {
                UGUITool.StopWaiting();
            }
        }
        /// <summary>
        /// id is not sent to the server; it is only checked in the callback, where 8 opens payUrl
        /// directly.
        /// </summary>
        public void SendCzUrl(string type, int id, float money)
        {
            const string phpName = @"/api/recharge/order";
            var myPhp = new PhpUrl(AppConfig.WebUrl + phpName, true);
            myPhp.AddParameter("uid", CommonManager.UserId.ToString());
            myPhp.AddParameter("type", type);
            myPhp.AddParameter("system", @"andriod");
            // An amount of -1 leaves out anyMoney. Other amounts use the invariant culture, so 1.5
            // is sent as "1.5" even under a locale with decimal commas.
            if (money != -1)
            {
                myPhp.AddParameter("anyMoney", money.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }


            // The callback reads the loader through the MyUrlData field, not a local, so it
            // returns early if the field has been cleared or holds no data yet.
            MyUrlData = new PhpLoader<PhpPaymentNormalMyT<CzBackUrl>>(myPhp.GetPhpUrl(), () =>
            {
                if (MyUrlData == null || MyUrlData.PhpLoaderData == null)
                    return;
                GameDebug.LogError("MyUrlData=" + MyUrlData.PhpLoaderData);
                if (MyUrlData.PhpLoaderData.code == 200)
                {
                    if (id == 8)
                        Application.OpenURL(MyUrlData.PhpLoaderData.data.payUrl);
                    else
                    {
                        // For these buttons type is "iosiap", so neither branch matches and the
                        // URL goes to Application.OpenURL. Only "zhifubao" or "weixin" with the
                        // matching AppConfig flag set are handed to WeiXinMananger.chongzhi.
                        if (type == "zhifubao" && AppConfig.haveAlipay)
                            WeiXinMananger.Instance.chongzhi(MyUrlData.PhpLoaderData.data.payUrl);
                        else if (type == "weixin" && AppConfig.haveWechat)
                            WeiXinMananger.Instance.chongzhi(MyUrlData.PhpLoaderData.data.payUrl);
                        else
                            Application.OpenURL(MyUrlData.PhpLoaderData.data.payUrl);
                    }

                }
                else
                {
                    // Any code other than 200 shows the server's msg and clears the field.
                    UGUITool.ShowSingleMessage(MyUrlData.PhpLoaderData.msg);
                    MyUrlData = null;
                }
            }, false, false,
            () =>
            {
                // This second callback runs when the response data type is wrong.
                UGUITool.ShowMessageLog("请求充值 - 数值数据类型错误", false);
            });
        }
    }
}
