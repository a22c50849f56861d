/*
 * Holds process-wide settings as public static fields that any code can read or overwrite: server
 * and CDN addresses, game and channel identifiers, platform feature flags, and maintenance and
 * forced-update state. Some fields start with fixed values. The server, web, update, chat and pay
 * endpoints start as null or zero and stay that way until something assigns them, so code that
 * reads them must handle unset values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class AppConfig
    {
        public static string PhpUrl = "http://203.0.113.10/";
        public static int GameId = 20171220;
        public static string version = "5.0.0";
        public static string IconImgUrl = "";
        public static string ShareUrl = "";
        public static string device = "333222141";
        public static string IDFA = "";
        public static bool haveQQ = false;
        public static bool haveWechat = false;
        public static bool haveAlipay = false;
        /// <summary>
        /// Reads Application.identifier on every access instead of storing a copy.
        /// </summary>
        public static string PackageName => Application.identifier;
        public static bool isChangeAccount = false;

        /// <summary>
        /// Candidate addresses for a remote JSON configuration, kept in array order.
        /// </summary>
        public static string[] PreperUrl = new[]
        {
            "https://cdn1.config-mirror.example/web_new_6.json",
            "https://cdn2.config-mirror.example/web_new.json",
            "https://cdn3.config-mirror.example/web_new.json",
            "https://cdn4.config-mirror.example/web_new.json",
            "http://203.0.113.11/web_new.json"
        };
        public static List<string> WebUrlList = new List<string>()
        {
            "https://u1.game-hall.example",
            "https://game-hall-a.example",
            "https://game-hall-b.example",
            "https://pp.game-hall.example"
        };

        public static bool OnlineVersion = false;

        public static bool ServiceStatus = false; //是否正在维护

        public static string ServiceInfo = "服务器维护中，请稍后再试"; //维护提示

        public static bool ForceUpdate = false;
        public static string ForceUpdateUrl = "";

        /// <summary>
        /// ServerUrl and the endpoint fields below start unset (null or 0). C# concatenation treats
        /// a null string as empty, so a URL built from WebUrl before it is assigned is only the
        /// appended path.
        /// </summary>
        public static string ServerUrl;

        public static int PortInit;
        public static int Port;


        public static int RemoteVersion = 0; //当前平台的版本号

        //备用资源路径(web)


        public static string WebUrl = null;

        public static string UpdateUrl = null;

        public static string IpUrl = null;
        public static string ChatUrl = null;
        public static string ChatNewUrl = null;

        public static string PayUrl = null;

        public static string ClientIp = "127.0.0.1";

        public static int IsCdn = 0;

        public static int ServerId = 2;

        public static int ChannelId = 1001;

        public static int PromotionId = 10001;

        public static int PartnerId = 0;

        public static string WebSite = "";

        public static string ActivityUrl = "";

        public static string ActivityMD5 = "";

        public static string unlimited_status = "";
    }
}
