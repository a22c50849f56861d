/*
 * Builds a request URL from key/value pairs: callers add pairs in order, then GetPhpUrl appends a
 * timestamp and server id, optionally signs the pairs with a token hashed twice by
 * NuiTool.UserMd5, and joins everything after the base address and escape string. Every step
 * appends to one shared Parameter list, so GetPhpUrl should run once per instance; a second call
 * adds another timestamp, serverid and token.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using LuaFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace Assets.Scripts.Core.Common
{
    [LuaCallCSharp]
    [ReflectionUse]
    public class PhpUrl
    {
        public string Url { get; private set; }
        public List<string> Parameter { get; private set; }
        public string EqualInterval { get; private set; }  //等号间隔
        public string Interval { get; private set; }  // 参数间隔
        public const string KeyMd5A = "KEY_MD5_A_PLACEHOLDER";
        public const string KeyMd5B = "KEY_MD5_B_PLACEHOLDER";
        /// <summary>
        /// When false, GetPhpUrl adds no token and returns the pairs as joined.
        /// </summary>
        private readonly bool _isKey;
        public PhpUrl(string url, bool isKey = true, string escape = "?", string equalInterval = "=", string interval = "&")
        {
            Url = url + escape;
            EqualInterval = equalInterval;
            Interval = interval;
            Parameter = new List<string>();
            _isKey = isKey;
        }

        public void AddParameter(string key, string value)
        {
            Parameter.Add(key+EqualInterval+value);
        }

        
        public string GetPhpUrl()
        {
            var timeStamp = TimeHelp.GetTimeStamp(System.DateTime.Now, 10);
            AddParameter("timestamp", timeStamp);  //当前时间
            AddParameter("serverid", AppConfig.ServerId.ToString());
            var retUrl = string.Join(Interval, Parameter.ToArray());
          
              // Signing runs after timestamp and serverid are added, so the token covers both; the
              // list is joined again so the token pair comes last.
              if (_isKey)
            {
                JiaMi();
                retUrl = string.Join(Interval, Parameter.ToArray());
            }
            return Url + retUrl;
        }

        /// <summary>
        /// 将所有参数从小到大排序，和消息密钥，拼接成字符串。RoleID=123&CMD=ChangeName  这些参数
        /// </summary>
     
        private void JiaMi()
        {
            List<string> tmpList = new List<string>(Parameter);
            // Sorting a copy makes the hash independent of the order pairs were added in, while
            // the URL itself keeps insertion order.
            tmpList.Sort(String.Compare);                  //所有参数从小到大排序
            var strTemp = NuiTool.UserMd5(string.Join(Interval, tmpList.ToArray()) + KeyMd5A);  //拼接给后台的密钥，将消息参数和消息密钥拼接成字符串加密
            strTemp = NuiTool.UserMd5(strTemp + KeyMd5B);
            AddParameter("token", strTemp);  //把加密后的token参数加到参数集合里

        }
    }
}
