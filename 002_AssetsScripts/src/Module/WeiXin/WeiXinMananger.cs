/*
 * Connects the game to the Android host activity for WeChat login and sharing, the clipboard,
 * photo picking, APK install and the device ID. It also receives the host's replies through public
 * string callbacks. Init caches the current Unity activity in jo on Android. Most requests write
 * their fields into the shared json object and pass it to a named Java method, so they need jo
 * from Init. Among the callbacks, UserInfo parses login data for the login manager, ShareCallBack
 * raises the share events and PasteCallBack dispatches pasted text. SendPhpLoaderWeiXin loads the
 * agency data that WeiXinKeFu reads.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using Assets.Scripts.Module.Tool;
using LuaFramework;
using Assets.Scripts.Core.Common;

namespace Assets.Scripts.Module.WeiXin
{

    public class WeiXinMananger : AlwaySingle<WeiXinMananger>
    {

        #region           Event

        /// <summary>
        /// ShareCallBack is the only method that raises these three events.
        /// </summary>
        public event Action OnCompleted;

        public event Action OnError;

        public event Action OnCanel;


        #endregion



        public string AppId = "YOUR_WECHAT_APP_ID";

        public string AppSecret = "YOUR_WECHAT_APP_SECRET";

        public PhpLoader<PhpShareWeiXin> PhpLoaderWeiXin;


        /// <summary>
        /// Every request builder shares this buffer and clears it before filling it, so no keys
        /// carry over from one request to the next.
        /// </summary>
        JsonData json = new JsonData();

        /// <summary>
        /// Init and OssSdk set these only on Android; on other platforms jo stays null.
        /// </summary>
        AndroidJavaClass jc;
        AndroidJavaObject jo;


        /// <summary>
        /// Starts true and only IsInstallCallBack can turn it false; no method here sets it back to
        /// true.
        /// </summary>
        public bool wxIsInstall = true;


        #region   检查是否安装了微信

        /// <summary>
        /// Returns a constant true and does not consult wxIsInstall or AppConfig.
        /// </summary>
        public bool WechatInstallationState()
        {
            return true;
        }

        #endregion
        #region  检查应用是否已安装

        /// <summary>
        /// Matching uses substring checks. Any reply containing "0" clears wxIsInstall. A reply
        /// with "1" but no "0" is then scanned for each package name, and each name found sets its
        /// AppConfig flag. So a reply that holds both "0" and "1" takes only the first branch.
        /// </summary>
        public void IsInstallCallBack(string isInstall)
        {
            Debug.Log("是否安装:" + isInstall);
            if (isInstall.Contains("0"))
            {
                wxIsInstall = false;
            }
            else if (isInstall.Contains("1"))
            {
                if (isInstall.Contains("com.tencent.mm"))
                {
                    AppConfig.haveWechat = true;
                }
                if (isInstall.Contains("com.eg.android.AlipayGphone"))
                {
                    AppConfig.haveAlipay = true;
                }
            }

        }

        #endregion


        #region  选择相册图片，上传到OSS

        /// <summary>
        /// Rebuilds the activity handle and passes token to the Java SelectPhoto method. On other
        /// platforms it does nothing.
        /// </summary>
        public void OssSdk(string token)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                Debug.Log(token);
                jo.Call("SelectPhoto", token);
            }
        }

        #endregion





        //微信客服
        public String WeiXinKeFu
        {
            get
            {
                // Until SendPhpLoaderWeiXin has loaded a response that has a data section, this
                // getter returns the string "Null" rather than null.
                if (PhpLoaderWeiXin != null && PhpLoaderWeiXin.PhpLoaderData != null && PhpLoaderWeiXin.PhpLoaderData.data != null)
                {
                    return PhpLoaderWeiXin.PhpLoaderData.data.wx;
                }

                return "Null";
            }
        }


        protected override void Init()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        /// <summary>
        /// Returns AppConfig.device, which is separate from the value GetDeviceId caches.
        /// </summary>
        public string GetUUID()
        {
            return AppConfig.device;
        }


        #region  微信登录


        public void RegisterToWeChat()
        {

            // Builds a request of type 2 in a local JsonData, which hides the shared json field.
            if (Application.platform == RuntimePlatform.Android)
            {
                JsonData json = new JsonData();
                json["type"] = 2;

                jo.Call("WeChat", json.ToJson());
            }
        }



        //微信回调返回用户信息
        public void UserInfo(string userInfo)
        {

            Debug.Log("用户信息：  " + userInfo);

            // A reply that is not valid JSON makes ToObject throw here, before the login manager
            // is called.
            JsonData jsonData = JsonMapper.ToObject(userInfo);

            AlwaySingle<Assets.Scripts.Module.Login.Mananger.LoginManager>.Instance.RegistertByWeichat(jsonData);

        }
        //微信回调返
        public void CallBack(string str)
        {

            Debug.Log(str);

        }


        /// <summary>
        /// Unity calls this both when focus is gained and when it is lost, so either change
        /// dismisses the waiting indicator.
        /// </summary>
        void OnApplicationFocus(bool hasFocus)
        {
            UGUITool.StopWaiting();
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// 发送微信客服数据
        /// </summary>
        public void SendPhpLoaderWeiXin()
        {
            string url = AppConfig.WebUrl + "/api/Rule/getAgency";
            // The final delegate calls this method again, which builds a new loader and replaces
            // PhpLoaderWeiXin. Nothing limits how many times that repeats.
            PhpLoaderWeiXin = new PhpLoader<PhpShareWeiXin>(url, delegate
            {
            }, false, false, () =>
            {

            }, () =>
            {
                SendPhpLoaderWeiXin();
            });
            PhpLoaderWeiXin.SendPhpUrl();
        }




        public void CopyToPhone(String copyString, String promptInformation)
        {
            // jo is set only in Init on Android; elsewhere the copy goes to the engine's clipboard
            // (every later jo call still throws off Android).
            if (jo != null) jo.Call("Clipboard", copyString); else GUIUtility.systemCopyBuffer = copyString;
            // With a null prompt the copy happens without any message.
            if (promptInformation != null)
            {
                UGUITool.ShowMessageLog(promptInformation);
            }
        }
        public void PasteFromPhone()
        {
            // Sends type 2 with an empty copyStr to the same Java Clipboard method that
            // CopyToPhone uses. No text is returned here; PasteCallBack is the method that
            // forwards pasted text.
            json.Clear();
            json["type"] = 2;
            json["copyStr"] = "";
            jo.Call("Clipboard", json.ToJson());
        }
        public void GoToAPK(string packageName, string className)
        {
            json.Clear();
            json["packageName"] = packageName;
            json["className"] = className;
            jo.Call("GoToApk", json.ToJson());
        }


        #endregion

        public void PasteCallBack(string str)//剪切板回调
        {
            // Passes the text on through simpleDispatch under the key PasteStr.
            simpleDispatch("PasteStr", str);

        }
        public void Btn_WeChatMoments(String Title, String Text, String Url, string ImageUrl, int type = 3)
        {
            // Sends the same payload as Btn_WeChat except that isCircleOfFriends is true, and it
            // has no type 5 screenshot path.
            json.Clear();
            json["type"] = type;
            json["url"] = Url;
            json["title"] = Title;
            json["imgUrl"] = ImageUrl;
            json["description"] = Text;
            json["isCircleOfFriends"] = true;
            jo.Call("WeChat", json.ToJson());
        }
        public void Btn_WeChat(String Title, String Text, String Url, string ImageUrl, int type = 3)
        {
            // Type 5 shares a screenshot instead. GetCapture builds that request after the frame
            // is drawn, putting the saved file path in imgUrl in place of ImageUrl.
            if (type == 5)
            {
                StartCoroutine(GetCapture(Title, Text, Url, ImageUrl));
                return;
            }
            json.Clear();
            json["type"] = type;
            json["url"] = Url;
            json["title"] = Title;
            json["imgUrl"] = ImageUrl;
            json["description"] = Text;
            json["isCircleOfFriends"] = false;
            jo.Call("WeChat", json.ToJson());
        }

        IEnumerator GetCapture(string Title, string Text, string Url, string ImageUrl, int type = 5)
        {
            // ReadPixels copies the current render target, so waiting for the end of the frame
            // captures the finished image.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
            //读取屏幕像素信息并存储为纹理数据
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
            //然后将这些纹理数据，成一个png图片文件
            byte[] bytes = tex.EncodeToPNG();
            // The bytes are encoded before this compression, so it does not change the file that
            // is written.
            tex.Compress(false);
            //将图片信息编码为字节信息
            File.WriteAllBytes(Application.persistentDataPath + "/screencapture.png", bytes);
            // This method and Screenshot write the same file under persistentDataPath, so each
            // capture replaces the last one.
            json.Clear();
            json["type"] = type;
            json["url"] = Url;
            json["title"] = Title;
            json["imgUrl"] = Application.persistentDataPath + "/screencapture.png";
            json["description"] = Text;
            json["isCircleOfFriends"] = false;
            jo.Call("WeChat", json.ToJson());
        }

        public void LoginCallBack(string str)
        {
            // Every call is reported to the user as a cancelled verification; str is only logged.
            UGUITool.StopWaiting();
            UGUITool.ShowMessageLog("微信验证失败，用户取消...");
            Debug.Log(str);
        }
        public void ShareCallBack(string code)
        {
            // Codes "0", "-2" and "-4" raise OnCompleted, OnCanel and OnError, and any other code
            // is ignored. The events are invoked without a null check, so each needs a subscriber
            // before its code arrives.
            if (code == "0")
            {
                Debug.Log("分享成功");
                OnCompleted();
            }
            else if (code == "-2")
            {
                Debug.Log("分享取消");
                OnCanel();
            }
            else if (code == "-4")
            {
                Debug.Log("分享拒绝");
                OnError();
            }





        }

        public void InviteCallBack(string code)
        {

        }

        public void InstallAPK(string path)
        {
            // The log line shows whether jo was set when the Java static InstallAPK was called
            // with the path.
            GameDebug.Log(string.Format("InstallAPK {0} jo:{1}", path, jo));
            jo.CallStatic("InstallAPK", path);
        }

        public void ForcedToupdate(string url)
        {
        }

        // 微信充值需要的
        public void chongzhi(string url, float alpha = 0f)
        {
            Debug.LogError("----------");
            UGUITool.ShowH5Panel(url, false);
        }

        /// <summary>
        /// These three return fixed values: WeChat reported as installed, Alipay as not installed,
        /// and an empty IDFA.
        /// </summary>
        public bool WeixinInstallState()
        {
            return true;
        }

        public bool AlipayInstallState()
        {
            return false;
        }


        public string GetIOSIDFA()
        {
            return "";
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <returns></returns>
        public IEnumerator Screenshot()
        {
            //等待渲染线程结束
            yield return new WaitForEndOfFrame();
            // As an iterator this does nothing unless started as a coroutine. Unlike GetCapture,
            // it passes the saved PNG path to the Java UpdatePhotoes method.
            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
            //读取屏幕像素信息并存储为纹理数据
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);
            //然后将这些纹理数据，成一个png图片文件
            byte[] bytes = tex.EncodeToPNG();
            tex.Compress(false);
            //将图片信息编码为字节信息
            File.WriteAllBytes(Application.persistentDataPath + "/screencapture.png", bytes);

            jo.Call("UpdatePhotoes", Application.persistentDataPath + "/screencapture.png");
        }

        public void SavaPhotosState(string state)
        {
            // Shows whatever state text the host sends as an on-screen message.
            UGUITool.ShowMessageLog(state);
        }

        /// <summary>
        /// 获取更新地址
        /// </summary>
        /// <returns></returns>
        public string UpdateUrl()
        {
            return AppConst.GetAPKUrl;
        }

        //获取设备唯一标识
        public string GetDeviceId()
        {
            // The ID is fetched from Java once (off Android, where jo is not set, from the
            // engine) and cached in PlayerPrefs. An empty or missing value triggers a new fetch.
            string deviceId = PlayerPrefs.GetString("G_DeviceId");
            if (deviceId == null || deviceId.Length <= 0)
            {
                deviceId = jo != null ? jo.CallStatic<string>("GetDeviceId") : SystemInfo.deviceUniqueIdentifier;
                PlayerPrefs.SetString("G_DeviceId", deviceId);
            }
            return deviceId;
        }
    }
}
