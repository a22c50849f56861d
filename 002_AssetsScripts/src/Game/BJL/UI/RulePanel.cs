/*
 * Shows a rules panel with two pages switched by toggles. OnStart wires the exit button and both
 * toggles, and starts with Content shown and Content1 hidden. When a toggle turns on, its handler
 * points ScrollView_ at that page's RectTransform and hides the other page, so only one page is
 * visible and scrollable at a time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.Manager;
using LitJson;
using Assets.Scripts.Game.Common;
using DG.Tweening;
using Assets.Scripts.Game.BJL.UI;
using XLua;

namespace Assets.Scripts.Game.BJL.UI
{
    /// <summary>
    /// 规则面板
    /// </summary>
    [Hotfix]
    public class RulePanel : NBasePanel
    {
        /// <summary>
        /// 规则界面退出按钮
        /// </summary>
        public Button BtnExit;
        /// <summary>
        /// 游戏规则切换按钮
        /// </summary>
        public Toggle gamerule;
        /// <summary>
        /// 路单说明切换按钮
        /// </summary>
        public Toggle ludan;
        public GameObject Content;
        public GameObject Content1;
        public ScrollRect ScrollView_;

        #region Callback
        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        protected override void OnStart()
        {
            //初始化监听事件
            BtnExit.onClick.AddListener(OnExit);
            // The toggles and Content are each null-checked, so a prefab without the tab controls
            // still opens with its first page shown.
            if (gamerule != null)
            {
                gamerule.onValueChanged.AddListener(Ongamerule);
            }
            if (ludan != null)
            {
                ludan.onValueChanged.AddListener(Onludan);
            }
            if (Content != null)
            {
                Content.SetActive(true);
                Content1.SetActive(false);
            }
        }
        #endregion

        /// <summary>
        /// 退出界面
        /// </summary>
        public void OnExit()
        {
            // Closing goes through the base panel's RemoveStaticPanel; this class has no cleanup
            // of its own in OnRemove.
            RemoveStaticPanel();
        }
        /// <summary>
        /// 切换游戏规则规则说明
        /// </summary>
        /// <param name="ison"></param>
        public void Ongamerule(bool ison)
        {
            // Only the switch-on event acts. A toggle turning off does nothing here, because the
            // page change is made by the other toggle's true event.
            if (ison)
            {
                // Reassigning content makes the scroll view drag the page being shown rather than
                // the hidden one.
                ScrollView_.content = Content.transform as RectTransform;
                Content.SetActive(true);
                Content1.SetActive(false);
            }
        }
        /// <summary>
        /// 路单说明
        /// </summary>
        /// <param name="ison"></param>
        public void Onludan(bool ison)
        {
            if (ison)
            {
                // Same switch as Ongamerule with the roles of Content and Content1 swapped.
                ScrollView_.content = Content1.transform as RectTransform;
                Content1.SetActive(true);
                Content.SetActive(false);
            }
        }

    }
}
