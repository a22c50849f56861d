using System;
using QRCoder;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Tool;
using LuaFramework;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Module.Tool
{
    public class HelpUtils
    {
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void OpenURL(string url);

        public static void OpenUrl(string url)
        {
#if UNITY_EDITOR
            Application.OpenURL(url);
#elif UNITY_IPHONE || UNITY_IOS
            OpenURL(url);
#else
            Application.OpenURL(url);
#endif
        }

        public static int GetPromotionId()
        {
            var promotionId = PlayerPrefs.GetString("promotionId");
            var promotionIdInt = 0;
            int.TryParse(promotionId, out promotionIdInt);
            return promotionIdInt;
        }

        public static Texture2D CreateQRCode(string data, int width, QRCodeGenerator.ECCLevel level = QRCodeGenerator.ECCLevel.M)
        {
            using (var qrGenerator = new QRCodeGenerator())
            {
                using (var qrData = qrGenerator.CreateQrCode(data, level))
                {
                    var pixelPerModule = width / qrData.ModuleMatrix.Count;
                    return new UnityQRCode(qrData).GetGraphic(pixelPerModule);
                }
            }
        }

        public static void CopyText(string text, string tip)
        {
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(text, tip);
        }

        public static void OpenChatUrl()
        {
            var chatUrl = AppConfig.ChatNewUrl;
            var key = PlayerPrefs.GetString("RoleId");
            chatUrl = chatUrl + "&fn=" + key + "&id=" + key + "&deviceId=" +
                      AlwaySingle<WeiXinMananger>.Instance.GetDeviceId()+"&v="+AppConst.AppVersion.ToString();
            GameDebug.Log("OpenChatUrl "+chatUrl);
            OpenUrl(chatUrl);
        }

        public static void PlayButtonSound()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
        }

        public static string TrimZWNBSP(string oriText)
        {
            return oriText.Trim(char.ConvertFromUtf32(0xfeff).ToCharArray());
        }
        
        /// <summary>
        /// 响应http请求错误
        /// </summary>
        /// <returns>true代表错误</returns>
        public static bool HttpErrorTip(string msg, Action<string> callback = null)
        {
            var json = JsonMapper.ToObject(msg);
            if (json.ContainsKey("code") && json["code"].ToString() != "200")
            {
                if (callback == null)
                {
                    UGUITool.ShowSingleMessage(json["msg"].ToString());
                }
                else
                {
                    callback(json["msg"].ToString());
                }

                return true;
            }
            return false;
        }
    }
}
