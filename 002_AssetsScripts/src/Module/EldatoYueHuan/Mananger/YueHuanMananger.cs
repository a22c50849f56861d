/*
 * Keeps the player's bound payout accounts in a singleton and sends the server requests that query
 * them, change a binding and ask for a withdrawal. GetBindQuery deserializes the query reply into
 * MyBdData. On a code of 200, SetBdNumbers copies the alipay and bank entries into BdZfbNumber and
 * BdYhkNumber, and a ChaXunBd event is dispatched so listeners can refresh. SendPhpSetBd patches
 * the cached channel list in place, while SendPhpSetBdOrGg re-runs the query instead. PhpDxBdData
 * reads through MyBdData, so code using it depends on an earlier GetBindQuery having stored a
 * reply.
 */
using System;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueHuan.Mananger
{
    public class YueHuanMananger : AlwaySingle<YueHuanMananger>
    {
        public string BdZfbNumber = "";
        public string BdYhkNumber = "";
        /// <summary>
        /// The last parsed bind query reply. It is null until GetBindQuery parses one and is
        /// replaced by every reply that parses, whatever its code.
        /// </summary>
        public PhpPaymentNormalMyT<DxBdData> MyBdData;
        public PhpLoader<PhpPaymentMyT<PhpBdData>> MyTxData;

        public const string BdUrlChaXun = "/api/extract/bindquery";
        public const string BdUrl = "/api/extract/bind";
        public const string TxUrl = "/api/extract/daifu";

        /// <summary>
        /// Throws a NullReferenceException while MyBdData is still null, so SendPhpSetBd and
        /// SetBdNumbers rely on a query having been stored first.
        /// </summary>
        public DxBdData PhpDxBdData
        {
            get { return MyBdData.data; }
        }

        protected override void Init()
        {

        }


        protected override void OnReset()
        {

        }

        public void SendPhpBd(bool showWaiting = true, Action callback = null)
        {

        }


        public void GetBindQuery(bool showWaiting = true, Action callback = null)
        {
            if (showWaiting)
            {
                UGUITool.ShowTimeWaiting(6);
            }

            HttpManager.Instance.GetBindQuery((response) =>
            {
                GameDebug.Log("GetBindQuery " + response);
                try
                {
                    MyBdData =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<PhpPaymentNormalMyT<DxBdData>>(response);

                    if (showWaiting)
                    {
                        UGUITool.StopWaiting(0);
                    }

                    // Any code other than 200 shows the message with the code in brackets; msg "x"
                    // with code 500 gives "x[500]". BdZfbNumber and BdYhkNumber then keep their
                    // old values and no event is sent.
                    if (this.MyBdData.code == 200)
                    {
                        SetBdNumbers();
                        this.simpleDispatch("ChaXunBd");
                    }
                    else
                    {
                        UGUITool.ShowSingleStaticMessage(string.Format("{0}[{1}]", this.MyBdData.msg, this.MyBdData.code));
                    }

                }
                catch (Exception e)
                {
                    // Any exception from deserializing or from SetBdNumbers ends here, for example
                    // a reply with no data. A fixed message is shown and no event is dispatched.
                    UGUITool.ShowSingleStaticMessage("数据异常");
                }

            }, (err) =>
            {
                if (showWaiting)
                {
                    UGUITool.StopWaiting(0);
                }

                UGUITool.ShowSingleStaticMessage(err);
            });
        }

        public void SendPhpSetBd(string channelName, string accounts, string idName, Action<bool> callback = null)
        {
            UGUITool.ShowTimeWaiting(6);

            HttpManager.Instance.SendDuihuanBd(channelName, accounts, idName, (response) =>
            {
                UGUITool.StopWaiting(0);
                GameDebug.Log("SendPhpSetBd response: " + response);
                var mydata = Newtonsoft.Json.JsonConvert
                    .DeserializeObject<PhpPaymentNormalMyT<object>>(response);
                UGUITool.ShowSingleStaticMessage(mydata.msg);
                bool suc = mydata.code == 200;
                if (suc)
                {
                    // Writes the new account into the first cached channel whose name equals
                    // channelName, so listeners see it without a new query. A name that is not in
                    // the list changes nothing.
                    for (int i = 0; i < this.PhpDxBdData.channels.Count; i++)
                    {
                        if (this.PhpDxBdData.channels[i].name == channelName)
                        {
                            this.PhpDxBdData.channels[i].bind = accounts;
                            break;
                        }
                    }
                    SetBdNumbers();
                    this.simpleDispatch("ChaXunBd");
                }
                if (callback != null)
                {
                    callback(suc);
                }
            }, (err) =>
            {
                UGUITool.StopWaiting(0);
            });
        }

        /// <summary>
        /// Copies the bound alipay and bank-card accounts out of the channel list.
        /// </summary>
        private void SetBdNumbers()
        {
            // A channel missing from the list leaves its field at the previous value. If a name
            // appears twice, the later entry wins.
            foreach (var channel in PhpDxBdData.channels)
            {
                if (channel.name == Ui.ExchangeType.s_alipay)
                {
                    BdZfbNumber = channel.bind;
                }
                else if (channel.name == Ui.ExchangeType.s_bank)
                {
                    BdYhkNumber = channel.bind;
                }
            }
        }

        /// <summary>
        /// Sends the bind request and shows the reply's message; on a code of 200 it re-queries
        /// the bound accounts and calls callback.
        /// </summary>
        public void SendPhpSetBdOrGg(int type, string accounts, string idName, Action callback = null)
        {
            var url = new PhpUrl(AppConfig.WebUrl + BdUrl, true);

            url.AddParameter("uid", CommonManager.UserId.ToString());
            url.AddParameter("type", type.ToString());
            url.AddParameter("accounts", accounts);
            url.AddParameter("name", idName);

            var urlstr = url.GetPhpUrl();

            GameDebug.Log("SendPhpSetBdOrGg " + urlstr);
            // No waiting overlay is shown here. On a code of 200, GetBindQuery(false) refreshes
            // silently and dispatches ChaXunBd only when its own reply arrives, so callback runs
            // before that refresh finishes.
            HttpManager.Instance.SendRequest(urlstr, (HttpResponseBase response) =>
            {
                UGUITool.ShowSingleStaticMessage(response.msg);
                if (response.code == 200)
                {
                    GetBindQuery(false);
                    callback?.Invoke();
                }
            });
        }

        public void SendPhpTiXian(int money, string payment, Action<bool> callback = null)
        {
            UGUITool.ShowTimeWaiting(6);

            HttpManager.Instance.SendTiXian(money, payment, (response) =>
            {
                UGUITool.StopWaiting(0);
                GameDebug.Log("SendTiXian " + response);
                var rs = Newtonsoft.Json.JsonConvert
                    .DeserializeObject<PhpPaymentNormalMyT<object>>(response);
                UGUITool.ShowSingleStaticMessage(rs.msg);
                // callback gets true whenever a reply arrives, whatever its code, and false only
                // from the error path.
                if (callback != null)
                {
                    callback(true);
                }
            },
                (err) =>
                {
                    UGUITool.StopWaiting(0);
                    if (callback != null)
                    {
                        callback(false);
                    }
                });

        }


        public void OpenDuiHuanJiLu()
        {
            var url = new UrlTool(AppConfig.PayUrl + "/game/record.html", true);
            url.AddParameterBaseInfo();
            var urlstr = url.GetPhpUrl();
                
            GameDebug.Log("duihuan url: " + urlstr);

            UGUITool.ShowH5Panel(urlstr, true);
        }

    }
}
