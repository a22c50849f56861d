/*
 * Drives the startup screen before the Lua side runs. It finds the update panel and the message
 * dialog in the scene and reads the channel settings and the app version. It then either starts
 * address polling or, when the extracted manifest is missing, clears prefs and extracts resources.
 * Other code reports back through ShowUpData, the dialog helpers and StartGame, which hands
 * control to LuaManager. StartRemoteHotfixImpl queries the hotfix endpoint, schedules GetIp every
 * ten seconds and starts the game. ShowUpData and its coroutine share m_startFixedUpdate, m_index
 * and m_StartCoroutine.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Manager;
using LitJson;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework {
    /// <summary>
    /// 界面管理
    /// </summary>
    public class ViewManager : Manager
    {
        /// <summary>
        /// Parts of the update panel: the panel itself, its fill bar, its caption and the version
        /// label. All of them are resolved once in Awake.
        /// </summary>
        private GameObject UpData;
        private Image Progress;
        private Text UpDataTxt;
        private Text Version;

        /// <summary>
        /// Parts of the two-button dialog. RightX carries the first action and text, and LeftOk
        /// carries the second.
        /// </summary>
        private GameObject MessagePanel;
        private Text Messagetxt;
        private Button RightX;
        private Text RightXtxt;
        private Button LeftOk;
        private Text LeftOktxt;
        /// <summary>
        /// Keeps the dot-animation coroutine looping; ShowUpData clears it when a real caption
        /// arrives.
        /// </summary>
        private bool m_startFixedUpdate = false;
        /// <summary>
        /// 正在下载的状态的时候用到
        /// </summary>
        int m_index = 0;
        /// <summary>
        /// Handle of the running animation, so that ShowUpData starts at most one animation and can
        /// stop it.
        /// </summary>
        Coroutine m_StartCoroutine;

        /// <summary>
        /// GameObject.Find only returns active objects, so the update panel and MessagePanel must
        /// be active in the scene when Awake runs; Start hides the dialog afterwards. A missing
        /// path leaves a null, and the GetComponent chain that follows then throws.
        /// </summary>
        private void Awake() {
            UpData = GameObject.Find("Canvas/UpDataBG/UpData");
            Progress = UpData.transform.Find("Progress").GetComponent<Image>();
            UpDataTxt = UpData.transform.Find("UpDataTxt").GetComponent<Text>();
            Version = GameObject.Find("Canvas/UpDataBG/Version").GetComponent<Text>();

            MessagePanel = GameObject.Find("Canvas/MessagePanel");
            Messagetxt = MessagePanel.transform.Find("BgText/Text").GetComponent<Text>();
            RightX = MessagePanel.transform.Find("Grid/RightX").GetComponent<Button>();
            RightXtxt = RightX.transform.GetComponentInChildren<Text>();
            LeftOk = MessagePanel.transform.Find("Grid/LeftOk").GetComponent<Button>();
            LeftOktxt = LeftOk.transform.GetComponentInChildren<Text>();
            // The chat button is optional, unlike the other objects, so it is checked for null.
            var btnChat = GameObject.Find("Canvas/UpDataBG/btn_chat");
            if (btnChat != null) {
                btnChat.GetComponent<Button>().onClick.AddListener(() => {
                    HelpUtils.OpenChatUrl();
                });
            }
        }

        // Use this for initialization
        public void Start() {
            Debug.Log("[note] ViewManager2 啟動，版本号：" + Application.version);

            Version.text = "版本号" + Application.version;
            MessagePanel.gameObject.SetActive(false);
            // Channel settings and the numeric version are filled in first, so both are set before
            // either startup branch below runs.
            StartReadChannelSync();
            InitAppVersion();

            //判斷安裝包內是否有 StreamingAssets.manifest 檔案，有的話就調用「開啟PHP輪巡」
            var _path = AppConst.ExtractResourcePath + "StreamingAssets.manifest";
            var _fileActive = File.Exists(_path);
            GameDebug.Log($"[note] 判斷 StreamingAssets.manifest 檔{(_fileActive ? "存在" : "不存在")}，StreamingAssets_path：{_path}");

            // If the manifest exists in the extract folder, polling starts. Otherwise every
            // PlayerPrefs entry is deleted, not only cached keys, and then resources are
            // extracted.
            if (_fileActive) {
                GameDebug.Log($"[note] 有 StreamingAssets.manifest 檔，开始获取PHP地址，StreamingAssets_path：{_path}");
                GameDebug.LogYellow("开始获取PHP地址");
                PollingManager.InitStart();
            } else {
                GameDebug.LogYellow("开始解压,清除所有缓存");
                PlayerPrefs.DeleteAll();
                //复制StringAsset中的资源文件到持续化目录
                HotfixManager.OnExtractResource();
            }
        }

        //异步读取方法
        void StartReadChannel()
        {
            Debug.Log("开始读取渠道信息");
            // The file holds JSON with server_id, channel_id and promotion_id, which are copied
            // into AppConfig below.
            var channelPath = Application.streamingAssetsPath + "/channel/channel.txt";
            string strReadChannel = "";
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW channelWWW = new WWW(channelPath);
                while (!channelWWW.isDone)
                {
                    Debug.Log("reading channel file");
                }
                strReadChannel = channelWWW.text;
            }
            else
            {
                strReadChannel = File.ReadAllText(channelPath);
            }

            if (strReadChannel != null)
            {
                ChannelData data = JsonMapper.ToObject<ChannelData>(strReadChannel);
                if (data != null)
                {
                    AppConfig.ServerId = data.server_id;
                    AppConfig.ChannelId = data.channel_id;
                    AppConfig.PromotionId = data.promotion_id;
                }
            }
            Debug.Log("完成读取渠道信息");
        }

        //同步读取方法
        void StartReadChannelSync()
        {
            GameDebug.Log("StartReadChannelSync");
            // Resources.Load looks for a TextAsset named channel under a Resources folder and
            // returns null if there is none. That case only logs an error and leaves AppConfig
            // unchanged.
            TextAsset textAsset = Resources.Load<TextAsset>("channel");
            if (textAsset != null)
            {
                // Malformed JSON is caught and logged, so startup continues with whatever
                // AppConfig already held.
                try
                {
                    GameDebug.Log("StartReadChannelSync text:" + textAsset.text);
                    ChannelData data = JsonMapper.ToObject<ChannelData>(textAsset.text);
                    if (data != null)
                    {
                        AppConfig.ServerId = data.server_id;
                        AppConfig.ChannelId = data.channel_id;
                        AppConfig.PromotionId = data.promotion_id;
                        GameDebug.Log(string.Format("StartReadChannelSync ServerId:{0} ChannelId:{1} PromotionId:{2}", AppConfig.ServerId, AppConfig.ChannelId, AppConfig.PromotionId));
                    }
                }
                catch (System.Exception e)
                {
                    GameDebug.LogError("StartReadChannelSync error: " + e.Message);
                }
            }
            else
            {
                GameDebug.LogError("StartReadChannelSync 渠道读取错误，检查channel是否在Resouces下");
            }
        }

        void InitAppVersion() {
            string appVersionStr = Application.version;
            // Expects exactly three dot-separated parts, weighted 100, 10 and 1. For example,
            // "1.2.3" gives 1*100 + 2*10 + 3 = 123. A non-numeric part counts as 0 because
            // TryParse fails. Any other part count only logs an error and leaves AppVersion
            // untouched.
            string[] verParts = appVersionStr.Split('.');

            if (verParts.Length == 3) {
                int.TryParse(verParts[0], out int verMax);
                int.TryParse(verParts[1], out int verMid);
                int.TryParse(verParts[2], out int verMin);

                AppConst.AppVersion = verMax * 100 + verMid * 10 + verMin;
                GameDebug.Log(string.Format("InitAppVersion appVersion:{0}", AppConst.AppVersion));
            } else {
                GameDebug.LogError($"InitAppVersion error，({appVersionStr}), 版本号格式不正确");
            }
        }

        /// <summary>
        /// 显示下载面板
        /// </summary>
        /// <param name="tip">提示</param>
        /// <param name="_fillAmount">进度</param>
        public void ShowUpData(string tip, float _fillAmount = 0) {
            // A non-empty tip is shown as given and stops the dot animation. string.Empty starts
            // the animation instead, or reuses one that is already running. The bar's fillAmount
            // is set in either case, on a scale from 0 to 1.
            UpData.gameObject.SetActive(true);
            if (tip != string.Empty) {
                UpDataTxt.text = tip;
                m_startFixedUpdate = false;
                if (m_StartCoroutine != null) {
                    StopCoroutine(m_StartCoroutine);
                    m_StartCoroutine = null;
                }
            } else {
                m_startFixedUpdate = true;
                if (m_StartCoroutine == null) {
                    m_StartCoroutine = StartCoroutine(StartUpDataTxt());
                }
            }
            Progress.fillAmount = _fillAmount;
        }

        IEnumerator StartUpDataTxt() {
            // Cycles four captions every 0.5 s, so one full cycle takes 2 s. m_index runs 0, 1, 2,
            // 3; at 3 it is set to -1 and the increment brings it back to 0. The loop ends once
            // m_startFixedUpdate turns false, and m_index keeps its value for the next run.
            while (m_startFixedUpdate) {
                if (m_index == 0) {
                    UpDataTxt.text = "正在更新资源";
                } else if (m_index == 1) {
                    UpDataTxt.text = "正在更新资源.";
                } else if (m_index == 2) {
                    UpDataTxt.text = "正在更新资源..";
                } else if (m_index == 3) {
                    UpDataTxt.text = "正在更新资源...";
                    m_index = -1;
                }
                m_index++;
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// 设置版本
        /// </summary>
        /// <param name="_Version"></param>
        public void SetVersion(string _Version) {
        }

        /// <summary>
        /// 设置错误提示面板
        /// </summary>
        /// <param name="tip">提示内容</param>
        /// <param name="actionv">有 确定 取消 按钮执行的方法</param>
        /// <param name="txt1">有 确定 取消 按钮的文字</param>
        public void SetMessagePanel(string tip, System.Action action1, System.Action action2, string txt1 = "取    消", string txt2 = "确    定") {
            // Clearing the listeners first stops handlers from earlier calls firing as well. Each
            // handler hides the dialog before its action runs, so an action may show the dialog
            // again. A null action hides its button.
            Messagetxt.text = tip;
            MessagePanel.gameObject.SetActive(true);
            RightX.onClick.RemoveAllListeners();
            if (action1 != null) {
                RightX.onClick.AddListener(() => {
                    MessagePanel.gameObject.SetActive(false);
                    action1();
                });
                RightXtxt.text = txt1;
                RightX.gameObject.SetActive(true);
            } else {
                RightX.gameObject.SetActive(false);
            }
            LeftOk.onClick.RemoveAllListeners();
            if (action2 != null) {
                LeftOk.onClick.AddListener(() => {
                    MessagePanel.gameObject.SetActive(false);
                    action2();
                });
                LeftOktxt.text = txt2;
                LeftOk.gameObject.SetActive(true);
            } else {
                LeftOk.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// PHP 获取失败 弹框
        /// </summary>
        /// <param name="code"></param>
        public void GetPhpFail(int code) {
            // Refreshes the version label, then offers to quit or to request the interface again
            // through PollingManager.GetInterface.
            Version.text = "版本号" + Application.version;
            SetMessagePanel(
                string.Format("获取版本信息失败[{0}]，确定重新获取", code),
                () => {
                    //退出/关闭遊戲
                    Application.Quit();
                },
                () => {
                    //重新呼叫
                    GameDebug.Log("GetPhpFail 重新获取interface");
                    PollingManager.GetInterface();
                },
                "取    消", "确    定");
        }

        /// <summary>
        /// 設置更新公告
        /// </summary>
        public void SetInstallationNotice(string msg) {
            // Both actions are null, so both buttons are hidden. The notice stays up until another
            // call changes the dialog.
            ViewManager.SetMessagePanel(msg, null, null, "取    消", "确    定");
        }

        /// <summary>
        /// 设置强制规新
        /// </summary>
        public void CompulsoryRenewal() {
            // Confirm calls CompulsoryRenewal again before opening the update URL, because the
            // click handler has already hidden the dialog. This keeps the dialog on screen, so the
            // player cannot continue.
            SetMessagePanel("版本过低，请重新下载游戏", () => {
                //退出/关闭遊戲
                Application.Quit();
            }, () => {
                //重新进入地址
                CompulsoryRenewal();
                HelpUtils.OpenUrl(AppConfig.ForceUpdateUrl);
            }, "取    消", "确    定");
        }

        /// <summary>
        /// 下载资源成功卡牌进入游戏
        /// </summary>
        public void StartGame() {
            GameDebug.LogYellow("=========开始游戏==========");
            // Fills the bar and hands control to LuaManager. The non-empty caption also stops the
            // dot animation.
            ViewManager.ShowUpData("进入游戏", 1);
            LuaManager.InitStart();
        }

        /// <summary>
        /// 获取ip
        /// </summary>
        public void GetIp() {
            // StartRemoteHotfixImpl calls this by name through InvokeRepeating, so the method name
            // must stay GetIp.
            StartCoroutine(GetIpImpl());
        }

        IEnumerator GetIpImpl() {
            UrlTool url = new UrlTool(AppConfig.WebUrl + "/api/ip/info", true, "?", "=", "&");
            url.AddParameterBaseInfo();
            string remote = url.GetPhpUrl();

            GameDebug.Log("开始获取ip GetIpImpl " + remote);
            WWW _www = new WWW(remote);
            float _time = 0;
            // Polls every 0.5 s. The loop ends when the request finishes or when _time passes 9,
            // which takes 19 waits. A result is used only when there is no error and _time is
            // below 9, so a timeout drops the result silently.
            while (!_www.isDone && _time <= 9) {
                yield return new WaitForSeconds(0.5f);
                _time += 0.5f;
            }
            if (_www.error == null && _time < 9) {
                string text = HelpUtils.TrimZWNBSP(_www.text);
                GameDebug.Log("GetIpImpl www.text:" + text);
                GetIpData data = JsonMapper.ToObject<GetIpData>(text);
                if (data != null) {
                    AppConfig.ChatUrl = data.chat_url;
                    AppConfig.ChatNewUrl = data.chat_new_url;
                    AppConfig.PayUrl = data.pay_url;
                    AppConfig.ServerUrl = data.ip;
                    AppConfig.IsCdn = data.if_cdn;
                    // update_url replaces the current value only when it is non-empty. The other
                    // fields are copied even when they are missing.
                    if (!string.IsNullOrEmpty(data.update_url)) {
                        AppConfig.UpdateUrl = data.update_url;
                    }
                    // int.Parse throws on a missing or non-numeric port. That ends this coroutine
                    // after the earlier fields have already been set.
                    AppConfig.PortInit = int.Parse(data.port);
                    AppConfig.Port = int.Parse(data.port);
                }
            }
        }

        /// <summary>
        /// 启动远程补丁游戏
        /// </summary>
        public void StartRemoteHotfix() {
            StartCoroutine(StartRemoteHotfixImpl());
        }

        IEnumerator StartRemoteHotfixImpl() {
            GameDebug.Log("开始补丁游戏 StartRemoteHotfixImpl");
            ShowUpData("开始补丁游戏", 0f);

            UrlTool url = new UrlTool(AppConfig.WebUrl + "/api/hotfix/info", true, "?", "=", "&");
            url.AddParameterBaseInfo();
            string remote = url.GetPhpUrl();

            WWW _www = new WWW(remote);
            float _time = 0;
            // Same timeout pattern as GetIpImpl, here about 5 s in 0.1 s steps. The response is
            // only logged, and success and failure differ only in the caption.
            while (!_www.isDone && _time <= 5) {
                yield return new WaitForSeconds(0.1f);
                _time += 0.1f;
            }
            if (_www.error == null && _time < 5) {
                GameDebug.Log("开始补丁游戏 StartRemoteHotfixImpl " + _www.text);
                ShowUpData("补丁游戏成功", 0f);
            } else {
                ShowUpData("补丁游戏失败", 0f);
            }
            // CancelInvoke runs first so that repeated calls do not stack schedules. GetIp then
            // runs after 1 s and every 10 s after that.
            CancelInvoke("GetIp");
            InvokeRepeating("GetIp", 1, 10);
            // The game starts whatever the hotfix request returned.
            StartGame();
        }

        /// <summary>
        /// Passes the download fraction to the progress bar with a fixed caption, which also stops
        /// the dot animation.
        /// </summary>
        private void OnDownloadProgress(float percent) { this.ShowUpData("下载进度", percent); }

    }
}
