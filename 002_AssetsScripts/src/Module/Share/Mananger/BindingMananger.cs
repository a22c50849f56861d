/*
 * Asks the web API for the player's invite code and submits a code to bind to. Both results are
 * reported through a "BindingRefresh" dispatch. Each send builds its URL with PhpUrl, stores a new
 * PhpLoader in a public field, and sends it. The callbacks read that field when they run, so it
 * must still hold the same loader at that point. On success the reply's invite_code is dispatched;
 * on failure the waiting indicator is stopped and "0" is dispatched instead.
 */
using System;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Hall.Ui;
using Assets.Scripts.Module.Login.Ui;
using Assets.Scripts.Module.Share.Ui;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Module.Share.Mananger
{
    /// <summary>
    /// 绑定管理器
    /// </summary>
    public class BindingMananger : AlwaySingle<BindingMananger>
    {
        /// <summary>
        /// 邀请码Loader
        /// </summary>
        public PhpLoader<PhpBindingQuery<PhpBindingQueryData>> QueryLoader;
        /// <summary>
        /// 绑定邀请码Loader
        /// </summary>
        public PhpLoader<PhpBindingQuery<PhpStartBindingData>> StartLoader;

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
        }

        /// <summary>
        /// 重新设置
        /// </summary>
        protected override void OnReset()
        {
        }

        /// <summary>
        /// 请求邀请码
        /// </summary>
        public void SendBindingQuery()
        {
            String url = AppConfig.WebUrl + "/api/distribution/querycode/";
            PhpUrl phpUrl = new PhpUrl(url);
            // The query adds no parameters; the string returned here is the one the loader
            // requests.
            url = phpUrl.GetPhpUrl();
            // Arguments in order: success callback, two flags, failure callback, and an empty
            // third callback.
            QueryLoader = new PhpLoader<PhpBindingQuery<PhpBindingQueryData>>(url,
            () =>
            {
                // Reads QueryLoader at callback time and assumes the parsed reply carries a data
                // object.
                simpleDispatch("BindingRefresh", QueryLoader.PhpLoaderData.data.invite_code);
            }, true, false,
            () =>
            {
                // "0" is the value BindingRefresh listeners receive when no code could be fetched.
                UGUITool.StopWaiting(0);
                simpleDispatch("BindingRefresh", "0");
            },
            () =>
            {
            });
            QueryLoader.SendPhpUrl();
        }

        /// <summary>
        /// 开始绑定邀请码
        /// </summary>
        public void SendStartBinding(string code)
        {
            String url = AppConfig.WebUrl + "/api/distribution/bindcode/";
            PhpUrl phpUrl = new PhpUrl(url);
            // The entered code is sent unchanged as the invite_code parameter.
            phpUrl.AddParameter("invite_code", code);
            url = phpUrl.GetPhpUrl();
            StartLoader = new PhpLoader<PhpBindingQuery<PhpStartBindingData>>(url,
            () =>
            {
                // Success is decided by comparing msg with the server's success text, not by a
                // status code; any other msg on this path dispatches nothing.
                if (StartLoader.PhpLoaderData.msg == "绑定成功")
                {
                    simpleDispatch("BindingRefresh", StartLoader.PhpLoaderData.data.invite_code);
                }
            }, true, false,
            () =>
            {
                // 提示信息
                try
                {
                    // The failure body is parsed again with a plain string data field. A parse
                    // exception is only logged, and the steps after the catch still run.
                    var json = StartLoader.GetJosnMyT<PhpBindingQuery<string>>();
                    if ("绑定的邀请码不存在" == json.msg)
                    {
                        // Only these two server messages produce a toast; any other failure
                        // message shows nothing.
                        UGUITool.ShowMessageLog("邀请码错误");
                    }
                    else if ("绑定的邀请码错误" == json.msg)
                    {
                        UGUITool.ShowMessageLog("绑定的邀请码错误");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }

                // Runs whether or not the message parse succeeded.
                UGUITool.StopWaiting(0);
                simpleDispatch("BindingRefresh", "0");
            },
            () =>
            {
            });
            StartLoader.SendPhpUrl();
        }
    }
}
