/*
 * Runs the startup network sequence. InitStart tries pre-connect addresses, taking cached ones
 * from PlayerPrefs first and then AppConfig.PreperUrl, until one returns two arrays; the second
 * array is put at the front of AppConfig.WebUrlList. GetInterface then asks each web URL for
 * interface info, which fills AppConfig flags and addresses. Those flags decide the next step:
 * start the game, show a panel, ask for a compulsory renewal, or have StartUpdate fetch module
 * info for HotfixManager. The UrlSucce field is shared: each per-URL coroutine sets it true on
 * success, and the calling loop reads it after yielding, so attempts run one at a time. A second
 * path, GetVersionInfo, reads VersionInfo.json and polls its PHPList, and falls back to
 * PollingSocketinfo when every entry fails.
 */
using LitJson;
using LuaFramework;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Assets.Scripts.Manager;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Module.Tool;
using UnityEngine;
namespace LuaFramework
{
    public class PollingManager :  Manager
    {

        /// <summary>
        /// Filled by ReadVersionInfo from VersionInfo.json and read by PollingPHPinfoIE and
        /// WriteVersionInfo, so ReadVersionInfo has to have finished before either of them runs.
        /// </summary>
        private LocalVersionInfo _LocalVersionInfo;
        /// <summary>
        /// 轮询php
        /// </summary>
        private Coroutine _PollingPHPinfoIE;

        /// <summary>
        /// 是否联网
        /// </summary>
        public bool isNetwork = true;

        /// <summary>
        /// 网络请求超时时间（s）
        /// </summary>
        public int NetworkTime = 10;

        /// <summary>
        /// [note] 是否網址有取得過？
        /// </summary>
        private bool UrlSucce;    //是否成功访问到一个网址

        /// <summary>
        /// 开始更新过程
        /// </summary>
        public void InitStart()
        {
            // Only PollingSocketinfo sets isNetwork to false, so restarting the sequence here
            // clears an earlier offline fallback.
            isNetwork = true;
            GetPreperUrl();
        }

        public void GetPreperUrl() {
            StartCoroutine(GetPreperUrlImpl());
        }

        private IEnumerator GetPreperUrlImpl() {
            // Holds the array1 JSON saved by the last successful pre-connect. On a first run it is
            // empty, so only the configured addresses are tried.
            string jsonCache = PlayerPrefs.GetString("G_PreperUrl");
            GameDebug.Log("GetPreperUrlImpl 缓存的预连接地址: " + jsonCache);

            List<string> webJsonList = new List<string>();

            if (!string.IsNullOrEmpty(jsonCache)) {
                webJsonList = JsonMapper.ToObject<List<string>>(jsonCache);
            }

            string[] preperUrlArr = AppConfig.PreperUrl;

            // Cached addresses come before the configured ones and duplicates are kept. For
            // example, a cache of 2 and a config of 3 gives 5 attempts, shown as 1 / 5 through 5 /
            // 5.
            webJsonList.AddRange(preperUrlArr);

            for (int i = 0; i < webJsonList.Count; i++) {
                string preperUrl = webJsonList[i];

                ViewManager.ShowUpData(string.Format("正在预链接服务器({0} / {1})", i + 1, webJsonList.Count), 0);
                // The inner coroutine only ever sets UrlSucce to true, so it is reset before each
                // attempt; otherwise an earlier success would end the loop at once.
                UrlSucce = false;

                // Yielding the started coroutine waits for the whole attempt, including its
                // timeout, before UrlSucce is read.
                yield return StartCoroutine(GetPreperUrlImpl(preperUrl));

                if (UrlSucce == true) {   //访问到一个可用的网址就跳出
                    break;
                }
            }

            if (UrlSucce == false) {
                // When every address fails, the first callback quits the application and the
                // second restarts the whole pass from the cache.
                ViewManager.SetMessagePanel("预服务器链接失败，请检查网络重试", () => {
                    Application.Quit();
                }, () => {
                    GetPreperUrl();
                }, "取    消", "确    定");
            }
            else {
                GetInterface();
            }
        }

        /// <summary>
        /// Shape of the pre-connect response. array1 is saved as the next run's pre-connect list,
        /// and array2 becomes web URLs for GetInterface.
        /// </summary>
        class WebNewJsonData {
            public string[] array1;
            public string[] array2;
        }
        private IEnumerator GetPreperUrlImpl(string url) {
            // Appending the current timestamp makes each request URL distinct. The "?" assumes the
            // address has no query string of its own.
            string timeStamp = TimeHelp.GetTimeStamp(System.DateTime.Now);
            url = url + "?timestamp=" + timeStamp;

            GameDebug.Log("开始预链接服务器 url " + url);
            WWW www = new WWW(url);
            float _time = 0;

            // Checks every 0.1 s until the request is done or _time passes NetworkTime; with the
            // default of 10 this is roughly 100 checks.
            while (!www.isDone && _time <= NetworkTime) { //轮询网址是否访问完成 访问失败是返回''
                yield return new WaitForSeconds(0.1f);
                _time += 0.1f;
            }
            // Success needs no error and a loop that ended before the time limit, so a request
            // still pending at the limit counts as failed.
            if (www.error == null && _time < NetworkTime) {
                string result = HelpUtils.TrimZWNBSP(www.text);
                GameDebug.Log("开始预链接服务器 result: " + result);
                WebNewJsonData webData = JsonMapper.ToObject<WebNewJsonData>(result);
                if (webData != null)
                {
                    // The returned web URLs go in front of the existing entries, keeping their own
                    // order, so GetInterface tries them first.
                    AppConfig.WebUrlList.InsertRange(0, webData.array2);
                    GameDebug.Log(string.Format("webUrlList len: {0}", AppConfig.WebUrlList.Count));

                    string webJson = JsonMapper.ToJson(webData.array1);
                    PlayerPrefs.SetString("G_PreperUrl", webJson);
                    GameDebug.Log("存入预连接地址 " + webJson);

                    // Only set when the response parses to a non-null object; otherwise the caller
                    // moves on to the next address.
                    UrlSucce = true;
                }
            }
            else {
                www.Dispose();
            }
        }

        /// <summary>
        /// 获取interface接口信息
        /// </summary>
        public void GetInterface()
        {
            StartCoroutine(GetInterfaceImpl());
        }

        /// <summary>
        /// 读取异步数据
        /// </summary>
        /// <returns></returns>
        private IEnumerator GetInterfaceImpl()
        {
            GameDebug.Log("开始获取interface接口");

            // 輪詢 web 網址是否合法
            List<string> urlList = AppConfig.WebUrlList;

            // urlList is AppConfig.WebUrlList itself, so it includes the entries the pre-connect
            // step put in front.
            for (int i = 0; i < urlList.Count; i++)
            {
                UrlSucce = false;
                string url = urlList[i];
                ViewManager.ShowUpData(string.Format("正在链接服务器({0}/{1})", i + 1, urlList.Count), 0);

                yield return StartCoroutine(GetInterfaceImpl(url));

                if (UrlSucce == true)
                {   //访问到一个可用的网址就跳出
                    break;
                }
            }

            if (!UrlSucce) {
                ViewManager.SetMessagePanel("链接服务器失败，请检查网络重试", () => {
                    Application.Quit();
                }, () => {
                    GetInterface();
                }, "取    消", "确    定");
            }
            else
            {
                // The flags checked here come from the last successful GetInterfaceImpl(url). Not
                // online starts the game from local version data; a stopped service shows
                // ServiceInfo with quit or retry; a forced update goes to CompulsoryRenewal;
                // anything else runs StartUpdate.
                if (!AppConfig.OnlineVersion) {
                    GameDebug.Log("版本没有上架开始游戏");
                    //开始游戏
                    VersionManager.GetLocalVersionInfo();
                    ViewManager.StartGame();
                }
                else {

                    if (!AppConfig.ServiceStatus) {
                        ViewManager.SetMessagePanel (AppConfig.ServiceInfo, () => {
                            Application.Quit();
                        }, () => {
                            GetInterface();
                        }, "取    消", "确    定");
                    }
                    else {
                        //是否需要强制更新
                        if (AppConfig.ForceUpdate) {
                            ViewManager.CompulsoryRenewal();
                        }
                        //正常更新
                        else {
                            StartUpdate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 开始更新模块信息
        /// </summary>
        public void StartUpdate() {
            StartCoroutine(StartUpdateImpl());

        }

        private IEnumerator StartUpdateImpl()
        {
            GameDebug.Log("开始更新 module info");

            //轮训php，等到数据取回
            AppConst.SetDomain(AppConfig.UpdateUrl);

            // Module info is requested from the WebUrl stored by the interface step, with the base
            // parameters added by UrlTool.
            var urlTool = new UrlTool(AppConfig.WebUrl + "/api/module/info");
            urlTool.AddParameterBaseInfo();

            var newUrl = urlTool.GetPhpUrl();

            ////重新获取 module 資訊
            WWW www = new WWW(newUrl);

            GameDebug.Log("[note] 開始取得 module info 資料：" + newUrl);
            float _time = 0;
            while (!(www.isDone) && _time <= NetworkTime) { //轮询网址是否访问完成 访问失败是返回''
                yield return new WaitForSeconds(0.1f);
                _time += 0.1f;
            }
            if (www.error == null && _time < NetworkTime)
            {
                string result = HelpUtils.TrimZWNBSP(www.text);
                GameDebug.LogYellow("PHP获取成功 " + result);
                if (HotfixManager.VersionAllData == null)
                {
                    HotfixManager.VersionAllData = new VersionAll();
                }
                // The response is expected to be a JSON array of VersionData. It replaces only the
                // data field of the existing VersionAll, which is created first if absent.
                HotfixManager.VersionAllData.data = JsonMapper.ToObject<VersionData[]>(result);

                if (HotfixManager.VersionAllData.data != null) {
                    GameDebug.Log("[note] 成功取得 php 資料，設定 HotfixManager.VersionAllData："  + HotfixManager.VersionAllData?.ToString() + "\n\t詳細：" + result);

                    // The Version fields of all modules are summed and the sum is padded to two
                    // digits. For example, RemoteVersion 3 and module versions 2 and 5 give 7,
                    // shown as "03.00.07"; a sum of 12 gives "03.00.12".
                    int version = 0;
                    foreach (VersionData data in HotfixManager.VersionAllData.data)
                    {
                        version += data.Version;
                    }
                    if (version < 10)
                    {
                        ViewManager.SetVersion("0" + AppConfig.RemoteVersion.ToString() + ".00.0" + version.ToString());
                    }
                    else
                    {
                        ViewManager.SetVersion("0" + AppConfig.RemoteVersion.ToString() + ".00." + version.ToString());
                    }
                    // Runs before HotfixManager.InitStart so VersionManager already holds the
                    // remote module list and is marked not offline.
                    VersionManager.GetPHPVersionInfo(HotfixManager.VersionAllData);
                    HotfixManager.InitStart();
                } else
                {
                    // Code 3 means the request succeeded but parsed to null; code 4 below means
                    // the request failed or timed out.
                    ViewManager.GetPhpFail(3);
                }
     
            }
            else
            {
                GameDebug.LogRed("链接 " + newUrl + " 失败:" + www.error);
                ViewManager.GetPhpFail(4);
            }
            www.Dispose();
        }

        /// <summary>
        /// 开始轮询访问web的url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IEnumerator GetInterfaceImpl(string url)
        {
            // Asks the interface-info endpoint of this web URL, with promotionId fixed to "0".
            var urlTool = new UrlTool(url + "/api/interfaceinfo/info");
            urlTool.AddParameterBaseInfo();
            urlTool.AddParameter("promotionId", "0");

            var newUrl = urlTool.GetPhpUrl();

            GameDebug.Log("开始链接web服务器 url==" + newUrl);
            WWW www = new WWW(newUrl);

            float _time = 0;

            while (!(www.isDone) && _time <= NetworkTime) { //轮询网址是否访问完成 访问失败是返回''
                yield return new WaitForSeconds(0.1f);
                _time += 0.1f;
            }

            if (www.error == null)  //error是网址不正确或网站问题
            {     
                string result = HelpUtils.TrimZWNBSP(www.text);
                //成功 
                GameDebug.LogYellow("GetInterfaceImpl result:" + www.text);
                InterfaceData _InterfaceData = JsonMapper.ToObject<InterfaceData>(result);
                // A null parse ends this attempt with UrlSucce still false, so the caller tries
                // the next URL.
                if (_InterfaceData == null) {
                    yield break;
                }
                // The callback passed to HttpErrorTip shows the message with quit or retry. When
                // HttpErrorTip returns true, this attempt ends without setting UrlSucce.
                if (HelpUtils.HttpErrorTip(result, (string msg) => {
                    ViewManager.SetMessagePanel(msg, () => {
                        Application.Quit();
                    }, () => {
                        GetInterface();
                    }, "取    消", "确    定");
                }))
                {
                    yield break;
                }
               
                AppConfig.unlimited_status = _InterfaceData.unlimited_status;
                // Set as soon as the response passes the checks above, whatever its status fields
                // say; the caller then branches on the AppConfig flags set below.
                UrlSucce = true;

                 //         -------解析--------

                if (_InterfaceData.status != 1)
                {
                    AppConfig.OnlineVersion = false;
                    // This branch starts the game at once (no GetIp), so the game server's address is taken here.
                    AppConfig.ServerUrl = _InterfaceData.server_ip;
                    AppConfig.PortInit = AppConfig.Port = int.Parse(_InterfaceData.server_port);
                }
                else
                {
                    // A status of 1 means the version is online, and the service status then
                    // decides whether the client may go on.
                    AppConfig.OnlineVersion = true;

                    if (_InterfaceData.service_status != 1)
                    {
                        // The service_info text is what GetInterfaceImpl() later shows in its
                        // panel when ServiceStatus is false.
                        AppConfig.ServiceStatus = false;
                        AppConfig.ServiceInfo = _InterfaceData.service_info;
                    }
                    else
                    {
                        AppConfig.ServiceStatus = true;

                        int packge_value = 0;

                        AppConfig.RemoteVersion = _InterfaceData.package_android_value;
                        AppConfig.ActivityMD5 = _InterfaceData.activity_android_md5;
                        AppConfig.ForceUpdateUrl = _InterfaceData.update_android_package;
                        packge_value = _InterfaceData.package_android_value;
                        AppConfig.ForceUpdateUrl = _InterfaceData.update_package;

                        GameDebug.Log(string.Format("GetInterfaceImpl packge_value:{0} AppVersion:{1} forceUpdateUrl:{2}", packge_value, AppConst.AppVersion, AppConfig.ForceUpdateUrl));
                        // Forces an update when the remote package value is greater than
                        // AppConst.AppVersion: 12 against 11 forces it, 11 against 11 does not.
                        // When forced, the address fields in the else branch are not stored.
                        if (packge_value > AppConst.AppVersion)
                        {
                            AppConfig.ForceUpdate = true;
                        }
                        else
                        {
                            AppConfig.ForceUpdate = false;
                            AppConfig.WebUrl = _InterfaceData.web_url;
                            AppConfig.UpdateUrl = _InterfaceData.update_url;
                            AppConfig.IpUrl = _InterfaceData.ip_url;
                            AppConfig.ChatNewUrl = _InterfaceData.chat_new_url;
                            AppConfig.PayUrl = _InterfaceData.pay_url;
                            AppConfig.ClientIp = _InterfaceData.ip;
                            AppConfig.ServerUrl = _InterfaceData.server_ip;
                            // int.Parse throws a FormatException when server_port is not an
                            // integer.
                            AppConfig.PortInit = int.Parse(_InterfaceData.server_port);
                            AppConfig.Port = int.Parse(_InterfaceData.server_port);
                            AppConfig.IsCdn = _InterfaceData.if_cdn;
                            AppConfig.WebSite = _InterfaceData.website;
                            AppConfig.ActivityUrl = _InterfaceData.activity_url;
                        }
                    }
                }
                
            }
            else
            {
                GameDebug.LogRed("GetInterfaceImpl err: " + www.error + " " + newUrl);
                www.Dispose();
            }
        }

        /// <summary>
        /// 获取version.info
        /// </summary>
        public void GetVersionInfo()
        {
            StartCoroutine(ReadVersionInfo());
        }

        /// <summary>
        /// 读取版本信息
        /// </summary>
        /// <returns></returns>
        private IEnumerator ReadVersionInfo()
        {
            // On Android, streaming assets sit inside the package and cannot be read with File, so
            // they are fetched through WWW and written to the extract path. On other platforms the
            // file is copied over. Either way, the extracted copy is the one that gets parsed.
            string infile;
            GameDebug.Log("infile++++++++++====111");
            infile = Application.streamingAssetsPath + "/VersionInfo.json";
            string outfile = AppConst.ExtractResourcePath + "VersionInfo.json";

            GameDebug.Log("infile++++++++++" + infile);
            GameDebug.Log("outfile-----------" + outfile);
            if (Application.platform == RuntimePlatform.Android) {
                GameDebug.LogWarning("[note] 遠端下載版本資訊：" + infile);
                WWW www = new WWW(infile);
                yield return www;

                if (www.isDone) {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                yield return 0;
            } else {
                GameDebug.LogWarning("[note] 本地載入版本資訊：" + outfile);
                if (File.Exists(outfile)) {
                    File.Delete(outfile);
                }
                File.Copy(infile, outfile, true);
            }

            string txt = File.ReadAllText(outfile);
            GameDebug.LogWarning("[note] 解析版本資訊：" + txt);
            _LocalVersionInfo = JsonMapper.ToObject<LocalVersionInfo>(txt);

            // Polling starts only after _LocalVersionInfo has been parsed, because
            // PollingPHPinfoIE iterates its PHPList.
            PollingPHPinfo();
        }

        /// <summary>
        /// 写入文件 versionInfo.json
        /// </summary>
        /// <param name="_ip"></param>
        public void WriteVersionInfo(string _ip) {
            // _ip is added and the extracted VersionInfo.json rewritten only when the address is
            // not already in PHPList. The game starts in either case.
            List<string> newPHPlill = _LocalVersionInfo.PHPList.toList();
            if (!newPHPlill.Contains(_ip)) {
                newPHPlill.Add(_ip);
                _LocalVersionInfo.PHPList = newPHPlill.ToArray();
                string json = JsonMapper.ToJson(_LocalVersionInfo);
                ResourceManager.Write(AppConst.ExtractResourcePath + "VersionInfo.json", json);
            }
            ViewManager.StartGame();
        }
        /// <summary>
        /// 开始轮询php
        /// </summary>
        public void PollingPHPinfo() {
            GameDebug.LogYellow("开始轮询php 获取地址");
            StartCoroutine(PollingPHPinfoIE());
        }

        private IEnumerator PollingPHPinfoIE() {
            // Each PHPList entry in turn becomes the domain, and AppConst.WebUrl is requested with
            // HotfixManager.GetDateTime appended. The first success stops the loop.
            for (int i = 0; i < _LocalVersionInfo.PHPList.Length; i++) {

                AppConst.SetDomain(_LocalVersionInfo.PHPList[i]);

                //重新获取 module 資訊
                WWW www = new WWW(AppConst.WebUrl + "?" + HotfixManager.GetDateTime);


                GameDebug.Log("[note] 開始取得 php 資料：" + AppConst.WebUrl);
                float _time = 0;
                while (!(www.isDone) && _time <= NetworkTime) { //轮询网址是否访问完成 访问失败是返回''
                    yield return new WaitForSeconds(0.1f);
                    _time += 0.1f;
                }

                if (www.error == null && _time < NetworkTime) {
                    //成功 
                    GameDebug.LogYellow("PHP获取成功");
                    string result = HelpUtils.TrimZWNBSP(www.text);
                    print(result);
                    // Unlike StartUpdateImpl, which parses only a data array, this parses a whole
                    // VersionAll, including its version field.
                    HotfixManager.VersionAllData = JsonMapper.ToObject<VersionAll>(result);
                    GameDebug.Log("[note] 成功取得 php 資料，設定 HotfixManager.VersionAllData：" + HotfixManager.VersionAllData?.ToString() + "\n\t詳細：" + result);

                    int version = 0;
                    foreach (VersionData data in HotfixManager.VersionAllData.data) {
                        version += data.Version;
                    }
                    if (version < 10) {

                        // The major part of the display string comes from the parsed
                        // VersionAll.version here, not from AppConfig.RemoteVersion; the two-digit
                        // padding of the sum is the same.
                        ViewManager.SetVersion("0" + HotfixManager.VersionAllData.version.ToString() + ".00.0" + version.ToString());
                    }
                    else {

                        ViewManager.SetVersion("0" + HotfixManager.VersionAllData.version.ToString() + ".00." + version.ToString());
                    }

                    VersionManager.GetPHPVersionInfo(HotfixManager.VersionAllData);

                    HotfixManager.InitStart();
                    break;

                }
                else {
                    GameDebug.LogRed("链接 " + AppConst.WebUrl + " 失败:" + www.error);

                }

                // The fallback only runs after the last entry fails. An empty PHPList runs no
                // iteration, so it never reaches this fallback.
                if (i + 1 == _LocalVersionInfo.PHPList.Length) {
                    GameDebug.LogYellow("开始socokt 获取地址");
                    PollingManager.PollingSocketinfo();
                }
                www.Dispose();
            }
        }

        /// <summary>
        /// 轮询Socketinfo
        /// </summary>
        public void PollingSocketinfo() {
            // Marks the client as off the network and starts the game from the bundled version
            // data, which GetLocalVersionInfo loads.
            isNetwork = false;
            VersionManager.GetLocalVersionInfo();
            ViewManager.StartGame();
        }
    }
}
