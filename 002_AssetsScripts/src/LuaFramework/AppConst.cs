using Assets.Scripts.Manager;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// 应用常量: 版本, 资源解压目录, 更新域名
    /// </summary>
    public class AppConst
    {
        /// <summary>
        /// External-network build: bundles are read from StreamingAssets instead of the extracted
        /// copy, and the hot-update path is skipped.
        /// </summary>
        public static bool GetExternalNetwork = false;

        /// <summary>
        /// a.b.c as a*100+b*10+c, set by ViewManager from Application.version
        /// </summary>
        public static int AppVersion { get; set; }

        /// <summary>
        /// 包号, sent with login and recharge requests
        /// </summary>
        public static int pcMail = 0;

        /// <summary>
        /// 当前更新域名, set through SetDomain
        /// </summary>
        public static string WebUrl { get; private set; }

        /// <summary>
        /// 资源解压目录, where ResourceManager reads bundles from (ends with "/")
        /// </summary>
        public static string ExtractResourcePath
        {
            get { return Application.persistentDataPath + "/Arts/"; }
        }

        /// <summary>
        /// 安装包下载地址
        /// </summary>
        public static string GetAPKUrl
        {
            get { return AppConfig.ForceUpdateUrl; }
        }

        public static void SetDomain(string url)
        {
            WebUrl = url;
        }

        /// <summary>
        /// 更新域名下的文件地址
        /// </summary>
        public static string GetWebUrl(string path)
        {
            return WebUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }
}
