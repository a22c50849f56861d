/*
 * Builds GET URLs for a set of web API endpoints and sends them through one shared retrying
 * coroutine. Each endpoint method makes a UrlTool from AppConfig.WebUrl, or from AppConfig.PayUrl
 * for recharge and withdrawal. Most methods add the base info parameters, add their own
 * parameters, get the URL from GetPhpUrl, log it and pass it to SendRequest with their callbacks
 * and retry settings. SendRequest starts SendRequestCoroutine, which tries the URL several times
 * and hands the trimmed body text to onSuccess, or an error message to onError once all attempts
 * fail. Some methods wrap onSuccess so that LitJson parses the body into HttpResponseBase first,
 * and SendCzUrl opens its URL instead of fetching it.
 */
using System;
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using LitJson;
using LuaFramework;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Tools
{
    /// <summary>
    /// Holds no request state of its own: each request's URL, callbacks and retry settings travel
    /// only through the coroutine's parameters, so several requests can be in flight at once.
    /// </summary>
    public class HttpManager : AlwaySingle<HttpManager>
    {
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {

        }
        
        protected override void OnReset()
        {
        }

        public void GetGameListBig(Action<string> onSuccess = null, Action<string> onError = null)
        {
            // The URL is rebuilt from AppConfig.WebUrl on each call, so a changed WebUrl takes
            // effect on the next request; every endpoint here passes the same true flag and ?, =
            // and & separators.
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/gamelist/get_game_list_big", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetGameListBig start " + url);
            // Three attempts two seconds apart: if all fail, onError fires after at most about 40
            // seconds (3 × 12 s timeout plus 2 × 2 s waits).
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void GetGameListSmall(int gameId, Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/gamelist/get_game_list_small", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("game_type", gameId.ToString());
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetGameListSmall start " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void GameListLoginThirdGames(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/gamelist/login_third_games", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GameListLoginThirdGames start " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void LoginThirdGames(string game_type, string game_code, Action<string> onSuccess = null,
            Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/game/login_third_games", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("game_type", game_type);
            myUrlTool.AddParameter("game_code", game_code);
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("LoginThirdGames " + url);
            // maxRetries 1 means a single attempt: a failure goes straight to onError with no
            // retry and no wait.
            SendRequest(url, onSuccess, onError, 1, 2);
        }

        public void LogoutThirdGames(string game_type, string game_code, Action onSuccess = null,
            Action onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/game/login_out_third_games", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("game_type", game_type);
            myUrlTool.AddParameter("game_code", game_code);
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("LogoutThirdGames " + url);
            // The response text and the error message are only logged here; the caller's callbacks
            // take no arguments and learn only which outcome happened.
            SendRequest(url, msg =>
            {
                GameDebug.Log("LogoutThirdGames success " + msg);
                onSuccess?.Invoke();
            }, err =>
            {
                GameDebug.Log("LogoutThirdGames error " + err);
                onError?.Invoke();
            }, 1, 2);
        }

        /// <summary>
        /// 银行转账 
        /// </summary>
        /// <param name="password">银行密码</param>
        /// <param name="target_uid">目标Id</param>
        /// <param name="transfer_amount">金额</param>
        public void Transfer(string password, string target_uid, int transfer_amount,
            Action<HttpResponseBase> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/transfer/bank_transfer", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("password", password);
            myUrlTool.AddParameter("target_uid", target_uid);
            myUrlTool.AddParameter("transfer_amount", transfer_amount.ToString());
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("Transfer " + target_uid);
            // Uses the default three attempts and two-second wait; LitJson parses the body into
            // HttpResponseBase inside the success path, so onSuccess receives the parsed object
            // rather than the text.
            SendRequest(url, msg =>
            {
                var value = JsonMapper.ToObject<HttpResponseBase>(msg);
                onSuccess?.Invoke(value);
            }, onError);
        }

        /// <summary>
        /// 设置银行密码
        /// </summary>
        public void SetBankPassword(string old_password, string new_password, Action<HttpResponseBase> onSuccess = null,
            Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/transfer/set_bank", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("old_password", old_password);
            myUrlTool.AddParameter("new_password", new_password);

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("SetBankPassword");
            // Same pattern as Transfer: default retries, and the body is parsed into
            // HttpResponseBase before onSuccess.
            SendRequest(url, msg =>
            {
                var value = JsonMapper.ToObject<HttpResponseBase>(msg);
                onSuccess?.Invoke(value);
            }, onError);
        }

        public void GetUnlimited(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/unlimited/get_unlimited", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetUnlimited " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }


        /// <summary>
        /// 获取无限代详细数据
        /// </summary>
        public void GetUnlimitedGetSet(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/unlimited/get_set", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetUnlimitedGetSet " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        /// <summary>
        /// 代理业绩详情 
        /// </summary>
        public void GetPerformance(QMPageRequestInfo info, Action<string> onSuccess = null, Action<string> onError = null)
        {
            //target_id_search // 代理id注册时间

            //registration_time  // （1：注册时间正序，2：注册时间倒序）

            //cur_page// (页数)

            // direct_subordinate  // 直属下级（1：是，2：不是）直属下级和本级不能传相同的值

            // second_level // 二级（1：是，2：不是）

            // third_level // 三级（1：是，2：不是）
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/unlimited4/get_performance", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            // A null or empty search id or sort order is left out of the query entirely, while the
            // page and the three level flags are always sent, even when they are zero.
            if (!string.IsNullOrEmpty(info.target_id_search))
            {
                myUrlTool.AddParameter("target_id_search", info.target_id_search);
            }

            if (!string.IsNullOrEmpty(info.registration_time))
            {
                myUrlTool.AddParameter("registration_time", info.registration_time);
            }

            myUrlTool.AddParameter("cur_page", info.cur_page.ToString());
            myUrlTool.AddParameter("direct_subordinate", info.direct_subordinate.ToString());
            myUrlTool.AddParameter("second_level", info.second_level.ToString());
            myUrlTool.AddParameter("third_level", info.third_level.ToString());
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetPerformance " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void GetCommissionRank(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/unlimited2/get_rankings", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetCommissionRank " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        /// <summary>
        /// 返点领取  
        /// </summary>
        public void GetCommission(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/unlimited1/receive", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetCommission " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void CheckTransferState(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/transfer/ifshow_transfer", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("CheckTransferState " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }


        public void GetVerificationCode(string phoneText, Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/platform/smscaptcha", true, "?", "=", "&");
            myUrlTool.AddParameter("mobile", phoneText);
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetVerificationCode " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        public void UnlimitedGetWebUrl(string suffix, Action<string> onSuccess = null, Action<string> onError = null)
        {
            // suffix is appended after /api/ as it stands; for example "unlimited/get_set" gives
            // the same path as GetUnlimitedGetSet.
            UrlTool myUrlTool = new UrlTool(AppConfig.WebUrl + "/api/" + suffix, true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("UnlimitedGetWebUrl " + url);
            SendRequest(url, onSuccess, onError, 3, 2);
        }

        /// <summary>
        /// 绑定上级 
        /// </summary>
        public void BindSuperior(string superiorid, Action<string> onSuccess = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/unlimited7/get_bind_superior", true, "?", "=", "&");
            myUrlTool.AddParameter("superiorid", superiorid);
            myUrlTool.AddParameterBaseInfo();
            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("BindSuperior " + url);
            // onSuccess is an Action<string>, so this resolves to the string overload with no
            // error callback: failures are only logged and shown to the user.
            SendRequest(url, onSuccess);
        }

        /// <summary>
        /// 充值商品列表
        /// </summary>
        public void GetRechargeGoods(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/rechargenew2/goodsnew2", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("package", AppConst.pcMail.ToString());
            myUrlTool.AddParameter("ver", "1");

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetRechargeGoods " + url);
            SendRequest(url, onSuccess, onError, 1, 2);
        }


        /// <summary>
        /// 优惠兑换 查询
        /// </summary>
        public void GetBindQuery(Action<string> onSuccess = null, Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/extractnew2/bindquery", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("GetRechargeGoods " + url);
            SendRequest(url, onSuccess, onError, 1, 2);
        }

        /// <summary>
        /// 优惠兑换 绑定账户
        /// </summary>
        public void SendDuihuanBd(string channelName, string accounts, string idName, Action<string> onSuccess = null,
            Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.WebUrl + "/api/extractnew2/bind", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("type", channelName);
            myUrlTool.AddParameter("accounts", accounts);
            myUrlTool.AddParameter("name", idName);

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("SendDuihuanBd " + url);
            SendRequest(url, onSuccess, onError, 1, 2);
        }

        /// <summary>
        /// Unlike the other endpoints, this method opens its URL with HelpUtils.OpenUrl instead of
        /// fetching it, so the caller gets no response and no callback.
        /// </summary>
        public void SendCzUrl(string type, int id, float money, int channel = 0, string channelName = "")
        {
            // Uses AppConfig.PayUrl rather than WebUrl.
            UrlTool myUrlTool =
                new UrlTool(AppConfig.PayUrl + "/api/rechargenew2/ordernew2", true, "?", "=", "&");
            myUrlTool.AddParameterBaseInfo();
            myUrlTool.AddParameter("type", type);
            myUrlTool.AddParameter("channel", channel.ToString());
            myUrlTool.AddParameter("channelName", channelName);
            // -1 marks "no goods id"; for example, id -1 with money 50 sends anyMoney=50 and no
            // goodsId.
            if (id != -1)
            {
                myUrlTool.AddParameter("goodsId", id.ToString());
            }

            // Compares the float with Mathf.Approximately rather than ==, so a value within float
            // rounding of -1 still counts as "no amount" and anyMoney is left out.
            if (!Mathf.Approximately(money, -1))
            {
                // InvariantCulture keeps a dot as the decimal separator, so 12.5 is sent as 12.5
                // whatever the device locale.
                myUrlTool.AddParameter("anyMoney", money.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("SendCzUrl " + url);
            HelpUtils.OpenUrl(url);
        }

        public void SendTiXian(int money, string payment, Action<string> onSuccess = null,
            Action<string> onError = null)
        {
            UrlTool myUrlTool =
                new UrlTool(AppConfig.PayUrl + "/api/extractnew2/daifu", true, "?", "=", "&");
            // No base info is added here; the user id comes from CommonManager.UserId and the
            // amount is sent as a whole number.
            myUrlTool.AddParameter("uid", CommonManager.UserId.ToString());
            myUrlTool.AddParameter("cash", money.ToString());
            myUrlTool.AddParameter("payment", payment);

            string url = myUrlTool.GetPhpUrl();
            GameDebug.Log("SendTiXian " + url);
            SendRequest(url, onSuccess, onError, 1, 2);
        }

        /// <summary>
        /// 下载文件并解析文本
        /// </summary>
        public void DownloadText(string url, Action<string> onSuccess = null, Action<string> onError = null)
        {
            // Fetches any URL with the default three attempts and two-second wait, and passes the
            // trimmed text to onSuccess.
            SendRequest(url, onSuccess, onError);
        }

        /// <summary>
        /// Returns at once; the callbacks run later from a coroutine started on this object, never
        /// before this call returns.
        /// </summary>
        public void SendRequest(string url, Action<string> onSuccess, Action<string> onError = null,
            int maxRetries = 3, float retryDelay = 2f)
        {
            StartCoroutine(SendRequestCoroutine(url, onSuccess, onError, maxRetries, retryDelay));
        }

        public void SendRequest(string url, Action<HttpResponseBase> onSuccess, int maxRetries = 3,
            float retryDelay = 2f)
        {
            // No error callback is passed to the coroutine, so after the last failed attempt
            // nothing reaches the caller; the failure is only logged and shown to the user.
            StartCoroutine(SendRequestCoroutine(url, msg =>
            {
                HttpResponseBase value = JsonMapper.ToObject<HttpResponseBase>(msg);
                onSuccess?.Invoke(value);
            }, null, maxRetries, retryDelay));
        }

        private IEnumerator SendRequestCoroutine(string url, Action<string> onSuccess, Action<string> onError,
            int maxRetries, float retryDelay)
        {
            // attempt counts the tries made so far; with maxRetries 0 or less the loop is skipped
            // and onError is called at once with "after 0 attempts".
            int attempt = 0;
            var result = UnityWebRequest.Result.ConnectionError;
            while (attempt < maxRetries)
            {
                attempt++;
                // Each attempt creates a new request, because a UnityWebRequest can be sent only
                // once; the using block disposes it before any retry wait.
                using (UnityWebRequest myWebRequest = UnityWebRequest.Get(url))
                {
                    // The timeout is in seconds, so one attempt can last up to 12 seconds before
                    // it counts as failed.
                    myWebRequest.timeout = 12;
                    yield return myWebRequest.SendWebRequest();
                    result = myWebRequest.result;
                    // Only Result.Success ends the loop; connection errors, protocol errors (for
                    // example an HTTP 404 or 500 status) and data processing errors all lead to a
                    // retry.
                    if (result == UnityWebRequest.Result.Success)
                    {
                        string msg = myWebRequest.downloadHandler.text;
                        // The body goes through HelpUtils.TrimZWNBSP before onSuccess, which runs
                        // once, after which yield break ends the coroutine without calling
                        // onError.
                        msg = HelpUtils.TrimZWNBSP(msg);
                        onSuccess?.Invoke(msg);
                        yield break;
                    }
                    else
                    {
                        GameDebug.LogYellow($"url:{url} \r\nAttempt {attempt} failed: {myWebRequest.error}");
                        // The error text is passed to UGUITool.ShowSingleStaticMessage after every
                        // failed attempt, not only the last one.
                        UGUITool.ShowSingleStaticMessage(myWebRequest.error, null);
                    }
                }

                // No wait follows the final attempt: with maxRetries 3 and retryDelay 2, the waits
                // come after attempts 1 and 2 and total 4 seconds.
                if (attempt < maxRetries)
                {
                    yield return new WaitForSeconds(retryDelay);
                }
            }

            // The message gives the URL and the attempt count but not the last request error,
            // which appears only in the per-attempt log lines.
            onError?.Invoke($"Failed to fetch data from {url} after {maxRetries} attempts.");
        }
    }
}
