/*
 * 消息管理器: shows short message panels (MessageLog) and keeps one entry per distinct text. Each call
 * first finds the last existing log with the same text and destroys it. It then creates a new log
 * with a callback that removes it from the list when it closes. Finally it asks every other log to
 * shift upward once. Because MyDontDestroyOnLoad is false, the manager is not kept across scene
 * loads.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.Tween;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Manager
{
    /// <summary>
    /// 消息管理器
    /// </summary>
    public class MsgLogManager : AlwaySingle<MsgLogManager>
    {
        #region 变量
        /// <summary>
        /// 消息组
        /// </summary>
        public List<MessageLog> MsgLogList = new List<MessageLog>();

        /// <summary>
        /// Set to true when the duplicate being removed has the same text as the newest log,
        /// meaning the repeat replaces the latest message.
        /// </summary>
        private bool _isResetZero;
        #endregion

        #region 属性
        protected override bool MyDontDestroyOnLoad => false;
        #endregion

        #region API
        /// <summary>
        /// 显示一个消息Log
        /// </summary>
        /// <param name="text">文本内容</param>
        public void ShowMessageLog(string text, bool _Horizontal)
        {
            // 1. 如果相同消息存在, 那么就销毁之前相同的消息
            MsgIsEqual(text);

            // 2. 创建一个新的消息log
            CreateMessageLog(text, _Horizontal);

            // 3.消息偏移
            MsgOffectOther(text);
        }

        /// <summary>
        /// 判断消息是否相等
        /// </summary>
        private void MsgIsEqual(string text)
        {
            MessageLog tempLog = null;
            // The loop keeps the last match, so if several logs share the text, only the most
            // recent one is removed here.
            foreach (var item in MsgLogList)
            {
                // 拿到文本内容控件
                Text temText = item.TextString;
                if (temText.text.Equals(text))
                {
                    tempLog = item;
                }
            }
            // 找到, 销毁这个消息log
            if (tempLog != null)
            {
                // 如果当前的消息已经被找到, 那么代表最后一个消息就是当前比较的消息
                _isResetZero = MsgLogList[(MsgLogList.Count - 1)].TextString.text.Equals(text);

                MsgLogList.Remove(tempLog);
                tempLog.RemoveDestroyPanel();
            }
        }

        /// <summary>
        /// 消息偏移
        /// </summary>
        private void MsgOffectOther(string text)
        {
            foreach (var item in MsgLogList)
            {
                // After the old duplicate is removed and the new log is added, the only entry with
                // this text is the new one. So this shifts only the older messages, each by one
                // step.
                if (item != null && !item.TextString.text.Equals(text))
                {
                    item.OffectOnceY();
                }
            }
        }

        /// <summary>
        /// 创建一个消息log
        /// </summary>
        /// <param name="text"></param>
        /// <param name="_Horizontal"></param>
        /// <returns></returns>
        private MessageLog CreateMessageLog(string text, bool _Horizontal)
        {

            MessageLog log = NuiManager.Instance.AddMaxPanel<MessageLog>(typeof(MessageLog));
            log.InvokeLocalMoveY();
            MsgLogList.Add(log);
            if (_Horizontal)
            {
                // A 90° turn about the z axis lays the message along the side of the screen for
                // horizontal layouts.
                log.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }

            // This closing callback removes the log from MsgLogList as well as destroying it, so
            // later duplicate checks and offsets never touch a destroyed panel.
            log.InitMessageLog(text, () =>
            {
                log.RemoveDestroyPanel();
                MsgLogList.Remove(log);
            });


            return log;
        }
        #endregion

        protected override void Init()
        {
        }
        protected override void OnReset()
        {
        }

        protected override void Update()
        {
            base.Update();
        }
    }
}
