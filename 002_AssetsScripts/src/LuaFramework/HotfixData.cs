/*
 * Plain data holders for the hot-update flow. HotfixManager reads VersionAll.data to pick which
 * packages to check, fills FileData from each "path|md5|size" manifest line, and compares Md5
 * against local files to decide what to download. The remaining classes only declare fields and
 * have no logic of their own.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Tool;
using LitJson;

namespace LuaFramework
{
	public class LocalVersionInfo { public string[] PHPList; }
    /// <summary>
    /// One manifest entry. HotfixManager builds it by splitting a line on '|', so Size comes from
    /// int.Parse of the third field and a malformed line throws there.
    /// </summary>
    public class FileData
    {
        public string Path;
        public string Md5;
        public int Size;
        public override string ToString()
        {
           return string.Format("file path：{0}, md5：{1}, size：{2}", Path, Md5, Size);
        }
    }
    public class VersionAll
    {
        public int code;
        public string codemsg;
        public int version;
        public string versionmsg;
        /// <summary>
        /// Package list that HotfixManager scans. Entries with a negative Id are the ones
        /// StartHotfix() and SetInitialPackage treat as the initial package set.
        /// </summary>
        public VersionData[] data;
        public override string ToString() { return string.Format("code：{0}, version：{1}, codemsg：{2}, versionmsg：{3}", codemsg, version, codemsg, versionmsg); }
    }
    public class VersionData
    {
        /// <summary>
        /// GetVersionData returns the first entry with a matching Id, so a duplicate Id hides any
        /// later entry that shares it.
        /// </summary>
        public int Id;
        /// <summary>
        /// Name is appended to "DradaVoVersion/" to form the PlayerPrefs key for the stored
        /// version. FilePath is turned into the download URL for this package's manifest.
        /// </summary>
        public string Name;
        public int Version;
        public string FilePath;
        public override string ToString()
        {
             return string.Format("id：{0}, name：{1}, ver：{2}, filePath：{3}", Id, Name, Version, FilePath);
        }
    }
    public class InterfaceData
    {
        public int status;                      //维护状态
        public int service_status;
        public string service_info;
        public string unlimited_status;         //防沉迷
        public int package_value;               //初始值
        public int package_android_value;       //初始值
        public int package_ios_value;           //初始值
        public string web_url;                  //官网地址
        public string update_url;               //补丁
        public string chat_url;                 //内网聊天开启状态
        public string chat_new_url;             //外网聊天开启状态
        public string ip_url;                   //外网状态，获取最新ip的接口
        public string pay_url;                  //充值接口
        public string server_ip;                //服务器IP
        public string server_port;              //服务器PORT
        public string update_package;           //补发图标接口
        public string update_android_package;   //补发图标接口
        public string update_ios_package;       //补发图标接口
        public string ip;                       //JAVA接口
        public int if_cdn;                      //是否启用CDN
        public string website;                  //官网链接
        public string activity_url;             //地址
        public string activity_android_md5;     //安卓地址
        public string activity_ios_md5;         //ios地址
        public string share_url;                //域名分享
        public string json_type;                //转盘类型
    }
    public class GetIpData
    {
        public string ip;
        public string port;
        public string pay_url;
        public string chat_url;
        public string chat_new_url;
        public string update_url;
        public int if_cdn;
    }
     public class ChannelData {
        public int server_id;
        public int channel_id;
        public int promotion_id;
     }
}
