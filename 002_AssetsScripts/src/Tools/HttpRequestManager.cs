/*
 * Defines two plain data shapes: HttpResponseBase holds a result code, where 0 means normal, and a
 * message, and the serializable QMPageRequestInfo has page and direct-subordinate fields that
 * start at 1.
 */
using System;

namespace Assets.Scripts.Tools
{
    /// <summary>
    /// http请求状态返回结果
    /// </summary>
    public class HttpResponseBase
    {
        /// <summary>
        /// 错误码 0：正常
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 失败原因
        /// </summary>
        public string msg { get; set; }
    }

    [Serializable]
    public class QMPageRequestInfo
    {
        public int cur_page = 1;
        public int direct_subordinate = 1;
        public string target_id_search;
        public string registration_time;
        public int second_level;
        public int third_level;
    }
}
