/*
 * Shows the announcement list and a customer-service message tab in one panel. OnInit asks
 * EldatoGongGaoMananger for the mail list and shows the "no announcements" hint until the
 * "RefreshMail" event delivers a result to BackRefreshMail. The listener is added in OnStart and
 * removed in OnRemove. The left tabs switch which right-hand panel is visible. The service tab
 * sends typed text through the manager, and the upload button asks the chat server for a page URL
 * to open in the browser.
 */
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoGongGao.Mananger;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using foundation;
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.Module.Common.Manager;
using DG.Tweening;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Newtonsoft.Json;

namespace Assets.Scripts.Module.EldatoGongGao.Ui
{
    public class EldatoGongGaoPanel : NBasePanel
    {
        public GameObject LeftGongGao;//左选项卡公告
        public GameObject LeftKeFu;//左选项卡客服
        public GameObject BtnX;//关闭
        public GameObject TextNotMail;//没有任何公告
        public BaseScrollView MyBaseScrollView;//公告list
        public GameObject RightGongGao;//公告右面板
        public GameObject RightKeFu;//客服右面板
        public InputField InputKeFu;//客服输入框
        public GameObject BtnKeFu;//客服发送按钮
        // 20190717 新增 客服添加上传图片
        public GameObject BtnUpLoadImg;//客服上传图片按钮

        // 接收php验证

        private PhpLoader<PhpPaymentNormalMyT<Strurl>> MyUrlData = null;

        /// <summary>
        /// Relative path that OnBtnUpLoadImg appends to AppConfig.ChatUrl.
        /// </summary>
        private string Url = "/api/feedback/view/";

        protected override void OnStart()
        {
            // Paired with the removal in OnRemove, so the manager does not keep this handler after
            // the panel is removed.
            AlwaySingle<EldatoGongGaoMananger>.Instance.addEventListener("RefreshMail", BackRefreshMail);
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(LeftGongGao).onClick += OnLeftGongGao;
            UGUIEventTriggerListener.Get(LeftKeFu).onClick += OnLeftKeFu;
            UGUIEventTriggerListener.Get(BtnKeFu).onClick += OnBtnKeFu;
            UGUIEventTriggerListener.Get(BtnUpLoadImg).onClick += OnBtnUpLoadImg;
        }

        protected override void OnInit()
        {
            // The list arrives later through the "RefreshMail" event, so the empty hint below
            // stays visible until BackRefreshMail decides.
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailList();
            BaseNDoTween.StartScaleAnimaton();
            
            TextNotMail.SetActive(true);
        }

        protected override void OnRemove()
        {  
            AlwaySingle<EldatoGongGaoMananger>.Instance.removeEventListener("RefreshMail", BackRefreshMail);
        }

        /// <summary>
        /// 接收后刷新Mail
        /// </summary>
        /// <param name="obj"></param>
        private void BackRefreshMail(EventX obj)
        {
            var bMialList = (List<PacketMail>)obj.mData;
            // An empty list is treated like null: with Count 0 the hint is shown and
            // RefreshPrefabs is skipped, so the scroll view keeps whatever items it already had.
            if (bMialList != null && bMialList.Count == 0)
            {
                bMialList = null;
            }

            TextNotMail.SetActive(bMialList == null);
            if (bMialList != null)
            {
                MyBaseScrollView.RefreshPrefabs(bMialList, false);
            }

        }

        /// <summary>
        /// 点击左侧 公告
        /// </summary>
        /// <param name="obj"></param>
        private void OnLeftGongGao(GameObject obj)
        {
            // When the tab already reports itself selected, the click does nothing, so the list is
            // not requested again.
            if (LeftGongGao.GetComponent<UGUISelect>().IsSelect)
            {
                return;
            }
            // The list is requested again each time this tab becomes active.
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailList();
            RightGongGao.SetActive(true);
            RightKeFu.SetActive(false);
        }

        /// <summary>
        /// 点击左侧 客服
        /// </summary>
        /// <param name="obj"></param>
        private void OnLeftKeFu(GameObject obj)
        {
            if (LeftKeFu.GetComponent<UGUISelect>().IsSelect)
            {
                return;
            }
            RightGongGao.SetActive(false);
            RightKeFu.SetActive(true);
        }

        /// <summary>
        /// Public overload that opens the service tab with prefilled text. The selection state is
        /// read before OnImgClick, because that call can change it. The text is always written, and
        /// only the panel switch is skipped if the tab was already selected.
        /// </summary>
        public void OnLeftKeFu(string str)
        {
            bool IsSelect = LeftKeFu.GetComponent<UGUISelect>().IsSelect;
            LeftKeFu.GetComponent<UGUISelect>().OnImgClick(LeftKeFu);
            InputKeFu.text = str;
            if (IsSelect)
            {
                return;
            }
            RightGongGao.SetActive(false);
            RightKeFu.SetActive(true);
        }

        private void OnBtnKeFu(GameObject obj)
        {
            // Only an exactly empty string is rejected, so whitespace-only text is still sent. The
            // box is cleared after sending.
            if (InputKeFu.text == "")
            {
                UGUITool.ShowMessageLog("输入内容不能为空", false);
                return;
            }
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendKeFuQingShu(InputKeFu.text);
            InputKeFu.text = "";
        }


        private void OnBtnUpLoadImg(GameObject obj)
        {
            var tempUrl = new PhpUrl(AppConfig.ChatUrl + Url);
            // Builds ChatUrl + Url with the current user id as the "uid" parameter.
            tempUrl.AddParameter("uid", CommonManager.UserId.ToString());
            MyUrlData =  new PhpLoader<PhpPaymentNormalMyT<Strurl>>(tempUrl.GetPhpUrl(), () =>
            {
                // Runs when the request finishes. A missing loader or missing parsed data ends the
                // callback silently.
                if (MyUrlData == null || MyUrlData.PhpLoaderData == null)
                {
                    return;
                }

                // Code 200 opens the returned url in the system browser. Any other code shows an
                // error message.
                if (MyUrlData.PhpLoaderData.code == 200)
                {
                    Application.OpenURL(MyUrlData.PhpLoaderData.data.url);
                }
                else
                {
                    UGUITool.ShowMessageLog("提交 - 数据类型错误", false);
                }

            });

        }

        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel(null, 0);
        }

    }

    /// <summary>
    /// Shape of the "data" payload that PhpLoader parses for the upload request: a single url
    /// field.
    /// </summary>
    public class Strurl
    {
        public string url;
    }


}
