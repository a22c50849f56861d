/*
 * Connects UI buttons to native actions that open another app, copy text or open a link. During
 * Init, DebugPlatformMesaage checks whether the game runs on Android. If so, it stores the current
 * Unity activity, and each button method then calls a Java method on that activity by name. On
 * other platforms, only Btnqq and Btnwx do anything: they open a URL scheme through
 * Application.OpenURL.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Module.Common.Manager
{
    public class Call_Calss : AlwaySingle<Call_Calss>
    {
        /// <summary>
        /// 应用类检测
        /// </summary>

        private AndroidJavaClass jc;
        /// <summary>
        /// Current Android activity. Every jo.Call names a method ("openAppqq", "openAppwx",
        /// "onClickCopy", "OpenURL") that must exist on that activity's Java class.
        /// </summary>
        private AndroidJavaObject jo;

        string platform = string.Empty;
        /// <summary>
        /// Stays false until Init has run on Android, so all Android branches are skipped before
        /// then.
        /// </summary>
        bool IsAndroid = false;
        string qq = "com.tencent.mobileqq";
        string wx = "com.tencent.mm";

        public void Btnqq()
        {
            if (IsAndroid)
            {
                jo.Call("openAppqq", qq, "100000001");
            }
            else
            {
                Application.OpenURL("mqq://im/chat?chat_type=wpa&uin=100000001&version=1&src_type=web");
            }
        }


        public void Btnwx()
        {
            if (IsAndroid)
            {
                jo.Call("openAppwx", wx);
            }
            else
            {
                Application.OpenURL("weixin://WECHAT_APP_ID");
            }
        }

        /// <summary>
        /// Copies the same fixed id string that Btnqq passes to "openAppqq".
        /// </summary>
        public void BtnCopy_QQ()
        {
            if (IsAndroid)
            {
                jo.Call("onClickCopy", "100000001");
            }
        }

        public void BtnCopy_WX(string text)
        {
            if (IsAndroid)
            {
                jo.Call("onClickCopy", text);
            }
        }

        public void BtnCoyp_Text(GameObject obj)
        {
        }

        public void BtnOpenURL(string url)
        {
            if (IsAndroid)
            {
                jo.Call("OpenURL", url);
            }
        }


        void DebugPlatformMesaage()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                platform = "hi，大家好,我是ANDROID平台";
                IsAndroid = true;

                // UnityPlayer's static currentActivity is how Unity exposes the running Android
                // activity to C#.
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            Debug.Log("Current\u00A0Platform:" + platform);
        }


        #region 底层函数
        protected override void Init()
        {
            DebugPlatformMesaage();
        }

        protected override void OnReset()
        {

        }
        #endregion

    }
}
