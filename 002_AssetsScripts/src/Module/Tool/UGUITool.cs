/*
 * Static front end for popups: each helper asks the NuiManager singleton to add or look up a panel
 * (MessagePanel, WaitPanel, H5Panel, JiangLiPanel) and then sets it up with text or callbacks,
 * while floating log lines go through MsgLogManager. Texts chosen by index come from tables on the
 * MessageBox singleton. Waiting panels are looked up by index when stopped, and RemoveAllWaitPanel
 * clears every static panel whose key contains WaitPanel. LastDoubleText is the only state kept
 * here.
 */
using System;
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BasePanel;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.Hall.Ui;
using Assets.Scripts.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool
{
    public class UGUITool : MonoBehaviour
    {
        /// <summary>
        /// Holds the text of the last double-choice dialog, which ShowDoubleMessage compares
        /// against to drop repeats.
        /// </summary>
        public static string LastDoubleText;

        /// <summary>
        /// 单选的显示框
        /// </summary>
        public static NBasePanel ShowSingleMessage(string text)
        {
            // Unlike the other message helpers, this one uses AddMaxPanel instead of
            // AddStaticPanel.
            var messagePanel = AlwaySingle<NuiManager>.Instance.AddMaxPanel<MessagePanel>(typeof(MessagePanel));
            messagePanel.InitSingle(text);
            return messagePanel;
        }


        public static NBasePanel ShowSingleStaticMessage(string text, Action completed = null)
        {
            var messagePanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<MessagePanel>(typeof(MessagePanel), true);
            messagePanel.InitSingle(text, completed);
            return messagePanel;
        }

        public static NBasePanel ShowSingleMessage(string text, Action completed)
        {
            var messagePanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<MessagePanel>(typeof(MessagePanel), true);
            messagePanel.InitSingle(text, completed);
            return messagePanel;
        }

        /// <summary>
        /// 显示提示框，可以自定义确定事件
        /// </summary>
        public static NBasePanel ShowDoubleMessage(string text, Action completed, Action canelAction = null, int canvasdepth = 0,bool _Horizontal = false)
        {
            // When the text matches the previous call, no panel opens and null is returned, so
            // callers must handle null; the same text shows again only once LastDoubleText holds
            // something else.
            if (text.Equals(LastDoubleText))
            {
                return null;
            }

            LastDoubleText = text;

            var messagePanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<MessagePanel>(typeof(MessagePanel), true);
            // Horizontal mode starts the panel's scale animation and rotates the panel 90 degrees
            // around Z.
            if (_Horizontal)
            {
                messagePanel._Horizontal = false;

                messagePanel.BaseNDoTween.StartScaleAnimaton(null, true);
                messagePanel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }

            // The wrappers let completed and canelAction be null while the panel still receives
            // non-null delegates.
            messagePanel.InitDoubleSelection(text, () =>
            {
                if (completed != null)
                {
                    completed();
                }
            }, () =>
            {
                if (canelAction != null)
                {
                    canelAction();
                }
            });
            return messagePanel;
        }


        public static void ShowMessageLog(int index, bool _Horizontal = false)
        {
            // index must exist in MessageFloatText.
            AlwaySingle<MsgLogManager>.Instance.ShowMessageLog(AlwaySingle<MessageBox>.Instance.MessageFloatText[index], _Horizontal);
        }

        public static void ShowMessageLog(string tipString, bool _Horizontal = false)
        {
            AlwaySingle<MsgLogManager>.Instance.ShowMessageLog(tipString, _Horizontal);
        }


        public static WaitPanel ShowWaiting(int index = 0, int depth = 0, bool _Horizontal = false)
        {
            var _waitPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<WaitPanel>(typeof(WaitPanel), true);
            if (_Horizontal)
            {
                _waitPanel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }

            string text = "";
            // An index that is not found still shows the panel, using whatever text TryGetValue
            // leaves.
            AlwaySingle<MessageBox>.Instance.WaitingText.TryGetValue(index, out text);
            _waitPanel.InitWaitPanel(text);
            return _waitPanel;
        }


        /// <summary>
        /// 销毁所有等待动画
        /// </summary>
        public static void RemoveAllWaitPanel()
        {
            // Matches keys by substring and copies the matches into a new dictionary, so the loop
            // runs over that copy and not over StaticPanel while RemoveStaticPanelKey runs.
            foreach (var VARIABLE in AlwaySingle<NuiManager>.Instance.StaticPanel.Select(panel => new { panel, keyWait = panel.Key }).Where(a => a.keyWait.Contains("WaitPanel")).Select(a => a.panel).ToDictionary(panel => panel.Key, panel => panel.Value))
            {
                VARIABLE.Value.RemoveStaticPanelKey(VARIABLE.Key);
            }
        }


        /// <summary>
        /// 显示一个有时间同时自动销毁的等待面板
        /// --在指定时间内移除指定索引条件的等待动画
        /// </summary>
        /// <param name="index">等待动画的显示索引</param>
        /// <param name="timer">要持续多长时间才销毁</param>
        public static WaitPanel ShowTimeWaiting(int index, float timer = 6f, Action action = null)
        {
            // Depth and orientation take ShowWaiting's defaults, and InitTimerAction receives the
            // duration and the callback.
            WaitPanel waitPanel = ShowWaiting(index);
            waitPanel.InitTimerAction(timer, action);
            return waitPanel;
        }


        public static void StopStaticMessagePanel()
        {
            var _waitPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<MessagePanel>(typeof(MessagePanel));
            if (_waitPanel != null)
            {
                // Moves the panel to the last sibling position, since Unity clamps the large
                // index, before removing it.
                _waitPanel.transform.SetSiblingIndex(100000);
                _waitPanel.RemoveStaticPanel();
            }
        }


        public static void StopWaiting(int index = 0)
        {
            // Looks the panel up by the same index given to ShowWaiting; if nothing is found,
            // nothing happens.
            var _waitPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<WaitPanel>(typeof(WaitPanel), index);
            if (_waitPanel != null)
            {
                _waitPanel.RemoveStaticPanel(null, index);
            }
        }
        
        public static void ShowH5Panel(string url,bool notZhiFu=true)
        {
            GameDebug.Log("ShowH5Panel "+url);
            // notZhiFu is passed unchanged to SetUrl along with the url.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<H5Panel>(typeof(H5Panel), true).SetUrl(url,notZhiFu);
        }

        /// <summary>
        /// 显示领取钱窗口
        /// </summary>
        public static void ShowAlawd(long money)
        {
            // money goes to SetInit on the newly added JiangLiPanel.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<JiangLiPanel>(typeof(JiangLiPanel), 0, 0, 0, null).SetInit(money);
        }
    }
}
