/*
 * Shows a web page in a UniWebView inside this panel and closes it on request. SetUrl is the entry
 * point: it stores the address, frames the view below a 100-pixel top strip, loads the page and,
 * when its flag is false, keeps the view hidden and hides the panel's background, close button and
 * title. OnStart wires the close button to OnBtnX, which hides and destroys the web view before
 * removing the panel. OnPageStarted checks each page load, hands the three listed app URL schemes
 * to the operating system, and then closes the panel the same way.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Manager;

namespace Assets.Scripts.Module
{
    public class H5Panel : NBasePanel
    {
        public GameObject BtnX;
        public RectTransform TransformBg;
        public GameObject Title;
        public UniWebView _webView;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        private void Update()
        {
        }

        private void SetH5Rect()
        {
        }

        public string url = "";
        public bool isShowView = true;

        public void SetUrl(string url, bool isZhiFu = true)
        {
            GameObject ui_Root_Local = GameObject.Find("Canvas");

            // The frame starts 100 pixels down and ends at the screen's bottom edge.
            Rect rect = new Rect(0, 100, Screen.width, Screen.height - 100);

            this.url = url;

            // This one flag controls two things: whether LoadUrl shows the view, and whether the
            // panel's background, close button and title are hidden below.
            isShowView = isZhiFu;
            LoadUrl(rect);

            if (isZhiFu == false)
            {
                TransformBg.gameObject.SetActive(false);
                BtnX.SetActive(false);
                Title.SetActive(false);
            }
        }

        private void OnBtnX(GameObject obj)
        {
            // If tearing down the view throws, for example because _webView is already null, the
            // catch still removes the panel.
            try
            {
                _webView.Hide(false);
                _webView.CleanCache();
                Destroy(_webView);
                _webView = null;
                RemoveStaticPanel();
            }
            catch (Exception)
            {
                RemoveStaticPanel();
            }
        }

        private void LoadUrl(Rect rect)
        {
            _webView.Load(url);
            _webView.Frame = rect;
            _webView.OnPageStarted += OnPageStarted;
            _webView.OnMessageReceived += OnReceivedMessage;
            // When isShowView is false, the page still loads but is never shown.
            if (isShowView) _webView.Show();
        }

        private void OnPageStarted(UniWebView webView, string url)
        {
            UnityEngine.Debug.Log("  OnPageStarted " + url);
            if (url.Contains("alipays://") || url.Contains("alipay://") || url.Contains("weixin://"))
            {
                webView.Stop();
                Application.OpenURL(url);

                // OnBtnX ignores its argument, so null is passed here.
                OnBtnX(null);
            }   
        }

    

        private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
        }
    }
}
