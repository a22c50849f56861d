/*
 * Handles the YueRuBaiWan button and its HongDian marker. A click opens YueRuBaiWanPanel, or shows
 * the AppConfig.unlimited_status text instead when that text is non-empty. HongDian is shown only
 * while the YueRuDot flag on the EldatoHallManager instance is false, and any click sets that flag
 * true. A coroutine can query a web endpoint with the user id and hide YueRuBaiWan based on the
 * response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoHall.HallUi
{
    public class EldatoLeftDown : MonoBehaviour
    {
        public GameObject YueRuBaiWan;
        public GameObject HongDian;
        private static bool IsHongDian;

        // Use this for initialization
        void Start()
        {

            // HongDian starts from the manager's flag rather than a local field, so its state
            // carries over to any new instance of this component.
            UGUIEventTriggerListener.Get(YueRuBaiWan).onClick += OnYueRuBaiWan;
            HongDian.SetActive(!AlwaySingle<EldatoHallManager>.Instance.YueRuDot);
        }

        void OnYueRuBaiWan(GameObject g)
        {
            // A null or empty status means the panel may open; any other text is shown to the user
            // instead of opening it.
            if (string.IsNullOrEmpty(AppConfig.unlimited_status))
            {
                //打开页面 无限代
                AlwaySingle<NuiManager>.Instance.AddStaticPanel<YueRuBaiWanPanel>(typeof(YueRuBaiWanPanel), 0, 0, 0);
            }
            else
            {
                //弹输tips
                UGUITool.ShowSingleMessage(AppConfig.unlimited_status);
            }

            // The flag is set on both branches, so HongDian hides even when only the message was
            // shown.
            AlwaySingle<EldatoHallManager>.Instance.YueRuDot = true;
            HongDian.SetActive(!AlwaySingle<EldatoHallManager>.Instance.YueRuDot);
        }

        /// <summary>
        /// Runs only when started as a coroutine. It builds the request URL with the uid parameter
        /// and waits for the WWW download to finish.
        /// </summary>
        IEnumerator GetYueRuBaiWan()
        {
            PhpUrl PostInfo = new PhpUrl(AppConfig.WebUrl + "/api/Promote/bindStatus", true, "?", "=", "&");
            PostInfo.AddParameter("uid", CommonManager.UserId.ToString());
            string url = PostInfo.GetPhpUrl();
            GameDebug.Log("GetYueRuBaiWan url: " + url);
            WWW www = new WWW(url);
            yield return www;
            GameDebug.Log("GetYueRuBaiWan " + www.text);
            // On an error, YueRuBaiWan's visibility is left unchanged.
            if (www.error == null)
            {
                // This is a substring test on the raw response text, not a parsed field. "200"
                // anywhere in the body hides the button.
                YueRuBaiWan.SetActive(!www.text.Contains("200"));
            }
            else
            {
                print("error:" + www.error);
            }
        }
    }
}
