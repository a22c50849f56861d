/*
 * Runs an agent panel that fills its fields from two server requests and loads server-supplied web
 * pages into embedded web views. OnInit fires both requests. The info response fills the labels,
 * QR code, link and button visibility. The settings response shows or hides the bind, search and
 * filter parts, then starts the first performance page request. Tab buttons switch panels in
 * parallel arrays, and some tabs load a URL fetched for a path suffix into a CanvasWebViewPrefab.
 * Most handlers depend on state those responses leave behind: _unlimitedInfo,
 * _performancePagination, the reused _pageRequestInfo and the per-view load record.
 */
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using QRCoder;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.EldatoYinHang.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.Tools;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    /// <summary>
    /// 无限代
    /// </summary>
    public class YueRuBaiWanPanel : NBasePanel
    {
        /// <summary>
        /// The dropdown's selected index picks an entry here to send as registration_time, so the
        /// order must match the dropdown options; for example, index 2 sends "last_week".
        /// </summary>
        public string[] regTimeList =
        {
            "yesterday", "this_week", "last_week", "this_month", "last_month", "all_time"
        };

        /// <summary>
        /// btnList and panelList are indexed in parallel: button i shows panel i, index 1 is the
        /// direct-members tab and index 2 is the performance tab in OnBtnClick.
        /// </summary>
        public GameObject ObjOutBack;
        public GameObject[] btnList;
        public GameObject[] panelList;

        public Text txtParentId;

        // 佣金记录
        public GameObject btnDividends;
        public GameObject dividendsTitle;
        public GameObject recordTitle;
        public GameObject panelDividends;
        public GameObject btnDividendClose;
        public CanvasWebViewPrefab vuplexViwDividends;

        //代理业绩
        public CanvasWebViewPrefab vuplexViewPerformance;

        //我的直属
        public CanvasWebViewPrefab vuplexViewDirect;

        // 团队业绩
        [Header("我的ID")]
        public Text txt_myID;
        public Text txt_superiorRecommendationID;
        public Text txt_totalTeamMembers;
        public Text txt_todayTeamPerformance;
        public Text txt_directMembers;
        public Text txt_todayDirectPerformance;
        public Text txt_totalRecharge;
        public Text txt_todayTotalPerformance;
        
        [Header("昨日佣金")]
        public Text txt_yesterdayCommission;
        public Text txt_todayCommissionForecast;

        [Header("历史佣金")]
        public Text txt_historicalCommission;
        public Text txt_currentWithdrawableCommission;
        public Text txt_availableTime;
        public Text txt_notes;
        public GameObject btn_getCommision;
        
        [Header("Social")]
        public RawImage ri_qrcode;
        public Text txt_link;
        public GameObject btn_wechat;
        public GameObject btn_saveQrCode;
        public GameObject btn_friend;
        public GameObject btn_tranfer;
        public GameObject btn_copyUrl;
        public GameObject btn_record;

        [Header("直属明细")]
        public Text txt_directUsersCount;
        public Text txt_directAgents;
        public Text txt_todayRevenue;

        // 过滤
        public GameObject btn_reset;
        public GameObject Btn_search;
        public GameObject panel_filter;
        public GameObject btnPrevPage;
        public GameObject btnNextPage;
        public Text txt_page_index;

        public Toggle toggleLevel1;
        public Toggle toggleLevel2;
        public Toggle toggleLevel3;
        
        public Toggle toggleSearchId;
        public Toggle toggleSearchTime;
        public InputField inputSearchId;
        public Dropdown dpSearchTime;

        // 绑定上级
        [Header("绑定上级")]
        public GameObject btnShowBindPanel;
        public GameObject panelBindParent;
        public GameObject btnBindParentClose;
        public GameObject btnBindParent;
        public InputField inputParentId;
        public InputField inputParentIdConfirm;

        /// <summary>
        /// Stays null until the info response parses with a 200 code; OnBtnClick refuses every tab
        /// and OnBtnCopyUrl dereferences it, so both rely on that response having arrived.
        /// </summary>
        private UnlimitedInfo _unlimitedInfo = null;
        private string _urlBase = "https://panel-test.example";
        /// <summary>
        /// Records, per web view, the suffix whose URL was last loaded into it, so RequestWebUrl
        /// can skip a repeat request for the same page.
        /// </summary>
        private Dictionary<CanvasWebViewPrefab, string> _vuplexLodedDic = new Dictionary<CanvasWebViewPrefab, string>();

        private bool _isPerformanceInited = false;
        /// <summary>
        /// One-based page number, copied into cur_page before every performance request and kept
        /// within 1..totalPage by the two page buttons.
        /// </summary>
        private int _performancePageIndex = 1;
        /// <summary>
        /// Last parsed performance response; it supplies the page URL and totalPage, and is null
        /// until the first response parses.
        /// </summary>
        private PerformancePagination _performancePagination;

        /// <summary>
        /// A single request object reused by every performance request; search and level toggles
        /// change its fields, and each later request (paging included) sends all of them together,
        /// so filters persist across pages.
        /// </summary>
        private QMPageRequestInfo _pageRequestInfo = new QMPageRequestInfo();

        /// <summary>
        /// 加载结束后，在前端和UGUI的管理下做一些事务处理
        /// </summary>
        protected override void OnStart()
        {
            _urlBase = AppConfig.UpdateUrl + "/web";
            UGUIEventTriggerListener.Get(ObjOutBack).onClick += OnObjOutBack;
            UGUIEventTriggerListener.Get(btnDividends).onClick += OnBtnDividends;
            UGUIEventTriggerListener.Get(btnDividendClose).onClick += OnBtnDividendsClose;
            UGUIEventTriggerListener.Get(btn_saveQrCode).onClick += OnBtnSaveQrCode;
            UGUIEventTriggerListener.Get(btn_copyUrl).onClick += OnBtnCopyUrl;
            UGUIEventTriggerListener.Get(btn_tranfer).onClick += OnBtnTransfer;
            UGUIEventTriggerListener.Get(btn_getCommision).onClick += OnBtnGetCommision;
            UGUIEventTriggerListener.Get(btn_record).onClick += OnBtnRecord;
            UGUIEventTriggerListener.Get(btnPrevPage).onClick += OnBtnPrevPage;
            UGUIEventTriggerListener.Get(btnNextPage).onClick += OnBtnNextPage;
            for (int i = 0; i < btnList.Length; ++i)
            {
                // A per-iteration copy, so each click handler passes its own button's position
                // rather than the loop variable's final value.
                var index = i;
                var go = btnList[index];
                UGUIEventTriggerListener.Get(go).onClick += (GameObject go) => { OnBtnClick(index); };
                if (i == 0)
                {
                    // The first button's UGUISelect gets a click call at start, so the first tab
                    // begins in its selected look.
                    go.GetComponent<UGUISelect>().OnImgClick(go);
                }
            }
            
            UGUIEventTriggerListener.Get(btnShowBindPanel).onClick += OnBtnShowBindPanel;
            UGUIEventTriggerListener.Get(btnBindParentClose).onClick += OnBtnBindParentClose;
            UGUIEventTriggerListener.Get(btnBindParent).onClick += OnBtnBindParent;
            
            UGUIEventTriggerListener.Get(btn_reset).onClick += OnBtnResetClick;
            UGUIEventTriggerListener.Get(Btn_search).onClick += OnBtnSearchClick;
            toggleLevel1.onValueChanged.AddListener(OnToggleLevel1Change);
            toggleLevel2.onValueChanged.AddListener(OnToggleLevel2Change);
            toggleLevel3.onValueChanged.AddListener(OnToggleLevel3Change);
            toggleSearchId.onValueChanged.AddListener(OnToggleSearchIdChange);
            toggleSearchTime.onValueChanged.AddListener(OnToggleSearchTimeChange);
            dpSearchTime.onValueChanged.AddListener(OnDropDownTimeChange);
        }

        protected override void OnInit()
        {
            // The two requests below are independent and their responses can arrive in either
            // order; the waiting indicator started here is stopped by the info request's success
            // or failure callback.
            BaseNDoTween.StartScaleAnimaton(null, false);
            UGUITool.ShowTimeWaiting(6, 10f);
            AlwaySingle<HttpManager>.Instance.GetUnlimited(OnGetUnlimitedSuccess, (string msg) =>
            {
                UGUITool.StopWaiting();
            });
            
            AlwaySingle<HttpManager>.Instance.GetUnlimitedGetSet(GetUnlimitedGetSet);
        }

        protected override void OnRemove()
        {
        }

        private void OnObjOutBack(GameObject obj)
        {
            RemoveStaticPanel();
        }

        private void OnBtnDividends(GameObject obj)
        {
            panelDividends.SetActive(true);
            recordTitle.SetActive(false);
            dividendsTitle.SetActive(true);

            // Dividends and withdraw records share one panel and one web view; because the load
            // record keeps only the last suffix, switching between these two buttons reloads the
            // view each time.
            RequestWebUrl(vuplexViwDividends, "unlimited6/get_dividends");
        }

        /// <summary>
        /// 请求url
        /// </summary>
        /// <param name="suffix"></param>
        /// <param name="webview"></param>
        private void RequestWebUrl(CanvasWebViewPrefab webview, string suffix)
        {
            // A web view that already shows the suffix's page is only re-shown. A view that two
            // suffixes share loads again when the other page was shown last. A failed or url-less
            // response changes no entry, so the next tap retries.
            if (_vuplexLodedDic.ContainsKey(webview) && _vuplexLodedDic[webview] == suffix)
            {
                GameDebug.Log("RequestWebUrl " + suffix + " already exist");
                return;
            }

            UGUITool.ShowTimeWaiting(6, 5f);

            AlwaySingle<HttpManager>.Instance.UnlimitedGetWebUrl(suffix, response =>
            {
                UGUITool.StopWaiting();
                // The url check and the code check are separate, so a response carrying a url and
                // a non-200 code both loads the page and shows the server message.
                var json = JsonMapper.ToObject(response);
                GameDebug.Log(suffix + " " + response);
                if (json.ContainsKey("url"))
                {
                    ShowVuplexWebView(webview, json["url"].ToString());
                    _vuplexLodedDic[webview] = suffix;
                }

                if (json.ContainsKey("code") && json["code"].ToString() != "200")
                {
                    UGUITool.ShowSingleStaticMessage(json["msg"].ToString());
                }
            }, (err) =>
            {
                UGUITool.StopWaiting();
            });
        }

        private void OnBtnRecord(GameObject obj)
        {
            panelDividends.SetActive(true);
            recordTitle.SetActive(true);
            dividendsTitle.SetActive(false);

            RequestWebUrl(vuplexViwDividends, "unlimited5/get_withdraw_record");
        }

        /// <summary>
        /// Although named "Prev", this handler moves the page index up by one. An index past
        /// totalPage is clamped to totalPage and no request is sent. It assumes
        /// _performancePagination is already set; before the first pagination response arrives it
        /// is null.
        /// </summary>
        private void OnBtnPrevPage(GameObject obj)
        {
            _performancePageIndex++;

            if (_performancePageIndex > _performancePagination.totalPage)
            {
                _performancePageIndex = _performancePagination.totalPage;
                UGUITool.ShowSingleMessage("已达最小页数");
                return;
            }

            // The label updates before the request so it shows the new index while the request is
            // pending; totalPage here still comes from the previous response.
            ShowPageIndex();
            RequestPerformancePagination();
        }

        private void OnBtnNextPage(GameObject obj)
        {
            // Stepping below the first page is undone: for example, index 1 becomes 0, is reset to
            // 1, a message shows and nothing is requested.
            _performancePageIndex--;

            if (_performancePageIndex < 1)
            {
                _performancePageIndex = 1;
                UGUITool.ShowSingleMessage("已达最大页数");
                return;
            }

            ShowPageIndex();
            RequestPerformancePagination();
        }

        /// <summary>
        /// 请求代理的业绩详细
        /// </summary>
        private void RequestPerformancePagination(bool showWaiting = true, System.Action callback = null)
        {
            UGUITool.ShowTimeWaiting(6, 10f);
            // Every caller pages through this one field, so toggles and searches request whatever
            // page the buttons last set.
            _pageRequestInfo.cur_page = _performancePageIndex;
            AlwaySingle<HttpManager>.Instance.GetPerformance(_pageRequestInfo, (string msg) =>
            {
                UGUITool.StopWaiting();
                try
                {
                    GameDebug.Log("GetPerformance success " + msg);
                    // Each response replaces the stored pagination, and its URL loads into the
                    // performance view with enableAlpha false, so the view is not faded out during
                    // the reload.
                    _performancePagination = JsonMapper.ToObject<PerformancePagination>(msg);

                    // 显示业绩详情
                    ShowPerformaceView(_performancePagination.url, false);

                    var data = JsonMapper.ToObject(msg);
                    // The code is checked after the page load has been started, so a non-200 reply
                    // still attempts to load whatever url it parsed.
                    if (data.ContainsKey("code") && data["code"].ToString() != "200")
                    {
                        UGUITool.ShowSingleStaticMessage(data["msg"].ToString());
                    }
                }
                catch (System.Exception ee)
                {
                    // A parse failure only shows a message; the stored pagination keeps its
                    // previous value unless the assignment above succeeded.
                    UGUITool.ShowSingleStaticMessage("数据解析失败");
                }
                // Runs after both the success path and the caught parse failure.
                callback?.Invoke();
            });
        }

        private void ShowPageIndex()
        {
            if (_performancePagination == null)
            {
                return;
            }
            // For example, page 3 of 7 shows "3 / 7".
            txt_page_index.text = string.Format("{0} / {1}", _performancePageIndex, _performancePagination.totalPage);
        }

        #region 搜索相关
        private void OnBtnResetClick(GameObject obj)
        {
            // Reset only clears the inputs; _pageRequestInfo keeps its values and nothing is
            // requested until the next search.
            inputSearchId.text = "";
            dpSearchTime.value = 0;
        }

        private void OnBtnSearchClick(GameObject obj)
        {
            if (toggleSearchId.isOn)
            {
                // The fields are assigned before the empty check, so an aborted search still
                // leaves both search fields cleared in _pageRequestInfo for the next paging or
                // toggle request.
                _pageRequestInfo.registration_time = "";
                _pageRequestInfo.target_id_search = inputSearchId.text;
                if (string.IsNullOrEmpty(inputSearchId.text))
                {
                    UGUITool.ShowSingleMessage("请输入正确的玩家ID");
                    return;
                }
            }
            // If both toggles are on, this branch runs second and its values replace the ID
            // search.
            if (toggleSearchTime.isOn)
            {
                var val = dpSearchTime.value;
                // An index outside regTimeList leaves registration_time at its previous value
                // while the ID search is still cleared.
                if (val >= 0 && val < regTimeList.Length)
                {
                    _pageRequestInfo.registration_time = regTimeList[dpSearchTime.value];
                }
                _pageRequestInfo.target_id_search = "";
            }

            RequestPerformancePagination();
        }

        private void OnToggleLevel1Change(bool state)
        {
            // Each level toggle writes its flag as 1 or 0, but only switching on sends a request;
            // switching off takes effect with the next request from any source.
            _pageRequestInfo.direct_subordinate = (state ? 1 : 0);
            GameDebug.Log(string.Format("OnToggleLevel1Change {0}", state));

            if (state)
            {
                RequestPerformancePagination();
            }
        }

        private void OnToggleLevel2Change(bool state)
        {
            _pageRequestInfo.second_level = (state ? 1 : 0);
            GameDebug.Log(string.Format("OnToggleLevel2Change {0}", state));

            if (state)
            {
                RequestPerformancePagination();
            }
        }

        private void OnToggleLevel3Change(bool state)
        {
            _pageRequestInfo.third_level = (state ? 1 : 0);
            GameDebug.Log(string.Format("OnToggleLevel3Change {0}", state));
            if (state)
            {
                RequestPerformancePagination();
            }
        }

        private void OnToggleSearchIdChange(bool state)
        {
            // The two search toggles each show their own input and hide the other.
            inputSearchId.gameObject.SetActive(state);
            dpSearchTime.gameObject.SetActive(!state);
        }
        private void OnToggleSearchTimeChange(bool state)
        {
            inputSearchId.gameObject.SetActive(!state);
            dpSearchTime.gameObject.SetActive(state);
        }

        private void OnDropDownTimeChange(int state)
        {
        }

        #endregion

        private void OnBtnDividendsClose(GameObject obj)
        {
            panelDividends.SetActive(false);
        }

        private void OnBtnSaveQrCode(GameObject obj)
        {
            // Saves the QR texture that InitUnlimitInfo created, so this assumes the info response
            // has arrived.
            NativeGallery.SaveImageToGallery((Texture2D)ri_qrcode.texture, "qrcode", "qrcode.png", (success, path) =>
            {
                UGUITool.ShowMessageLog("二维码保存成功", false);
            });
        }

        private void OnBtnCopyUrl(GameObject obj)
        {
            HelpUtils.CopyText(_unlimitedInfo.socialMedia.link, "复制成功");
        }

        private void OnBtnTransfer(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<YinHangPanel>(typeof(YinHangPanel), 0, 0);
        }

        private void OnBtnGetCommision(GameObject obj)
        {
            UGUITool.ShowTimeWaiting(6, 5f);
            // Whatever code the reply carries, its msg is shown; the reply is parsed before the
            // waiting indicator stops.
            AlwaySingle<HttpManager>.Instance.GetCommission((string msg) =>
            {
                HttpResponseBase result = JsonMapper.ToObject<HttpResponseBase>(msg);
                UGUITool.StopWaiting();
                UGUITool.ShowMessageLog(result.msg, false);
                GameDebug.Log("OnBtnGetCommision result: " + msg);
            });
        }

        private void OnBtnClick(int idx)
        {
            bool isDirect = (idx == 1);
            bool isPerformance = (idx == 2);

            // Every tab, including the first, is refused until the info response has been stored.
            if (_unlimitedInfo == null)
            {
                UGUITool.ShowSingleMessage("数据异常");
                return;
            }
            if (isDirect)
            {
                // A non-empty directDetails text from the server is shown as a message instead of
                // opening the tab, which lets the server block this tab.
                if (!string.IsNullOrEmpty(_unlimitedInfo.socialMedia?.directDetails))
                {
                    UGUITool.ShowSingleMessage(_unlimitedInfo.socialMedia?.directDetails);
                    return;
                }
            }
            if (isPerformance)
            {
                // A non-empty performanceDetails text likewise blocks the performance tab.
                if (!string.IsNullOrEmpty(_unlimitedInfo.socialMedia?.performanceDetails))
                {
                    UGUITool.ShowSingleMessage(_unlimitedInfo.socialMedia?.performanceDetails);
                    return;
                }
            }

            // Exactly the panel matching idx becomes active; an idx past panelList's length would
            // hide them all.
            for (int i = 0; i < panelList.Length; i++)
            {
                panelList[i].SetActive(idx == i);
            }

            GameDebug.Log($"[qm] OnBtnClick {idx} isDirect:{isDirect} isPerformance:{isPerformance} ");
            if (isDirect)
            {
                // Repeat taps on this tab do not refetch, because RequestWebUrl skips a view
                // already showing this suffix.
                RequestWebUrl(vuplexViewDirect, "unlimited3/get_direct");
            }
            // The performance view is loaded here only when it has never been initialized. Later
            // loads come from the pagination request, which also loads it when its answer comes
            // after this tap.
            if (isPerformance && vuplexViewPerformance != null && _performancePagination != null)
            {
                if (vuplexViewPerformance.WebView == null || !vuplexViewPerformance.WebView.IsInitialized)
                {
                    ShowPerformaceView(_performancePagination.url);
                }
            }
        }

        private void ShowPerformaceView(string url, bool enableAlpha = true)
        {
            ShowVuplexWebView(vuplexViewPerformance, url, enableAlpha);
        }

        private async void ShowVuplexWebView(CanvasWebViewPrefab webViewPrefab, string url, bool enableAlpha = true)
        {
            GameDebug.Log($"ShowVuplexWebView {webViewPrefab.name} url:{url} WebView:{webViewPrefab.WebView}");
            // The event handlers attach only on a call that finds the view uninitialized, so later
            // loads into the same view do not subscribe again.
            if (webViewPrefab.WebView == null || !webViewPrefab.WebView.IsInitialized)
            {
                await webViewPrefab.WaitUntilInitialized();
                GameDebug.Log($"ShowVuplexWebView is initialized");
                webViewPrefab.WebView.LoadFailed += OnVuplexViewLoadFailed;
                webViewPrefab.WebView.MessageEmitted += OnWebViewMessageEmitted;
                webViewPrefab.WebView.SetDefaultBackgroundEnabled(false);
            }

            UGUITool.ShowTimeWaiting(6, 8f);
            // The URL gets extra base parameters from UrlTool before loading; GetPhpUrl returns
            // the final string that is loaded.
            var urlTool = new UrlTool(url);
            urlTool.AddParameterBaseInfo();
            var newUrl = urlTool.GetPhpUrl();
            CanvasGroup canvasGroup = null;
            // With enableAlpha, the view's CanvasGroup is set to alpha 0 until the page finishes
            // loading, hiding partial rendering; a view without a CanvasGroup is not hidden.
            if (enableAlpha)
            {
                canvasGroup = webViewPrefab.GetComponent<CanvasGroup>();
                if (canvasGroup)
                {
                    canvasGroup.alpha = 0f;
                }
            }

            GameDebug.Log("ShowVuplexWebView " + webViewPrefab.name + " load url: " + newUrl);
            webViewPrefab.WebView?.LoadUrl(newUrl);
            
            // The 8-second waiting indicator started above stops only after the page load
            // completes.
            await webViewPrefab.WebView?.WaitForNextPageLoadToFinish();
            if (canvasGroup)
            {
                canvasGroup.alpha = 1f;
            }
            UGUITool.StopWaiting();
        }

        private void OnVuplexViewLoadFailed(object sender, LoadFailedEventArgs e)
        {
            UGUITool.ShowMessageLog("加载失败，请稍后再试", false);
            GameDebug.LogError($"vuplexView load failed, {e}");
        }

        private void OnWebViewMessageEmitted(object sender, EventArgs<string> e)
        {
            // Text a page sends through the web view's message channel is shown directly as a
            // message.
            UGUITool.ShowMessageLog(e.Value, false);
        }

        private bool OnShouldClose(UniWebView webView)
        {
            return false;
        }

        /// <summary>
        /// 获取无限代理的数据
        /// </summary>
        /// <param name="message"></param>
        private void OnGetUnlimitedSuccess(string message)
        {
            // This stops the waiting indicator that OnInit started.
            UGUITool.StopWaiting();
            GameDebug.Log("OnGetUnlimitedSuccess " + message);
            try
            {
                var response = JsonMapper.ToObject(message);
                // A non-200 code shows the server message and leaves _unlimitedInfo null, so tab
                // clicks keep showing the data error.
                if (response.ContainsKey("code") && response["code"].ToString() != "200")
                {
                    UGUITool.ShowSingleStaticMessage(response["msg"].ToString());
                    return;
                }
                // Deserialization and InitUnlimitInfo both run inside the try, so an exception in
                // either shows the parse-error message.
                _unlimitedInfo = JsonConvert.DeserializeObject<UnlimitedInfo>(message);
                InitUnlimitInfo();
            }
            catch (System.Exception ee)
            {
                GameDebug.LogError("数据解析异常，请稍后再试 " + ee.Message);
                UGUITool.ShowSingleStaticMessage("数据解析异常，请稍后再试.");
            }
        }

        private void GetUnlimitedGetSet(string message)
        {
            GameDebug.Log("GetUnlimitedGetSet " + message);
            var info = JsonMapper.ToObject<GetSetInfo>(message);
            // Each setting flag shows its part only when it equals 1; any other value hides it.
            btnShowBindPanel.SetActive(info.isBindSuperior == 1);
            // 上级绑定
            
            btn_reset.transform.parent.gameObject.SetActive(info.queryId == 1);

            // 是否显示业绩详情
            panel_filter.SetActive(info.levelQuery == 1);
            // The page label is written only after this first response, because ShowPageIndex
            // needs totalPage from it.
            RequestPerformancePagination(false, ()=> 
            { 
                ShowPageIndex();
            });
        }

        /// <summary>
        /// 设置无限代界面显示
        /// </summary>
        private void InitUnlimitInfo()
        {
            if (_unlimitedInfo == null)
            {
                return;
            }
            txt_myID.text = string.Format("{0}", _unlimitedInfo.myID);
            // Missing sections come out as empty text through the null-conditional and ??
            // operators rather than throwing.
            txt_superiorRecommendationID.text = string.Format("{0}", _unlimitedInfo.bindingInfo?.superiorRecommendationID);
            // Concatenation turns null parts into empty strings: totalTeamMembers 12 and
            // newMembers 3 give "12(3)", and a missing teamInfo gives "()".
            txt_totalTeamMembers.text = _unlimitedInfo.teamInfo?.totalTeamMembers + "(" + _unlimitedInfo.teamInfo?.newMembers + ")";
            txt_todayTeamPerformance.text = _unlimitedInfo.financials?.todayTeamPerformance ?? "";
            txt_directMembers.text = _unlimitedInfo.teamInfo?.directMembers + "(" + _unlimitedInfo.teamInfo?.newDirectMembers + ")";
            txt_todayDirectPerformance.text = _unlimitedInfo.financials?.todayDirectPerformance ?? "";
            txt_totalRecharge.text = _unlimitedInfo.financials?.totalRecharge ?? "";
            txt_todayTotalPerformance.text = _unlimitedInfo.financials?.todayTotalPerformance ?? "";

            txt_yesterdayCommission.text = _unlimitedInfo.financials?.yesterdayCommission ?? "";
            txt_todayCommissionForecast.text = _unlimitedInfo.financials?.todayCommissionForecast ?? "";

            txt_historicalCommission.text = _unlimitedInfo.financials?.historicalCommission ?? "";
            txt_currentWithdrawableCommission.text = _unlimitedInfo.financials?.currentWithdrawableCommission ?? "";
            txt_notes.text = _unlimitedInfo.notes ?? "";
            txt_availableTime.text = _unlimitedInfo.commissionWithdrawal?.availableTime ?? "";

            // socialMedia is accessed without a null check here and below, so a reply without it
            // throws into OnGetUnlimitedSuccess's catch; the QR code is built at size 150 with
            // error-correction level M.
            ri_qrcode.texture = HelpUtils.CreateQRCode(_unlimitedInfo.socialMedia.link, 150, QRCodeGenerator.ECCLevel.M);
            txt_link.text = _unlimitedInfo.socialMedia.link;

            txt_directUsersCount.text = _unlimitedInfo.myPromotion?.performanceDetails?.directUsersCount ?? "";
            txt_directAgents.text = _unlimitedInfo.myPromotion?.performanceDetails?.directAgents ?? "";
            txt_todayRevenue.text = _unlimitedInfo.myPromotion?.performanceDetails?.todayRevenue ?? "";

            // These three buttons follow the server's boolean flags in socialMedia.
            btn_wechat.SetActive(_unlimitedInfo.socialMedia.wechatFriends);
            btn_friend.SetActive(_unlimitedInfo.socialMedia.moments);
            btn_record.SetActive(_unlimitedInfo.socialMedia.commissionRecords);
        }

        private void OnBtnShowBindPanel(GameObject go)
        {
            panelBindParent?.SetActive(true);
        }
        private void OnBtnBindParentClose(GameObject go)
        {
            panelBindParent?.SetActive(false);
        }
        private void OnBtnBindParent(GameObject go)
        {
            string pId = inputParentId.text;
            var id2 = inputParentIdConfirm.text;
            // Binding needs a non-empty ID typed identically in both fields; either failure shows
            // a message and sends nothing.
            if (string.IsNullOrEmpty(pId))
            {
                UGUITool.ShowMessageLog("请输入上级id", false);
                return;
            }

            if (pId != id2)
            {
                UGUITool.ShowMessageLog("两次输入的上级id不一致", false);
                return;
            }

            GameDebug.Log("OnBtnBindParent " + pId);
            // The server message shows in every case; only code 200 updates the displayed superior
            // ID locally, hides the bind button and closes the bind panel.
            AlwaySingle<HttpManager>.Instance.BindSuperior(pId, response =>
            {
                var loginResult = JsonMapper.ToObject<HttpResponseBase>(response);
                UGUITool.ShowSingleStaticMessage(loginResult.msg);
                if (loginResult.code == 200)
                {
                    txt_superiorRecommendationID.text = pId ?? "";
                    btnShowBindPanel.SetActive(false);
                    OnBtnBindParentClose(null);
                }
            });
        }
    }
}
