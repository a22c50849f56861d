/*
 * A registration prompt with two buttons: one removes this panel, and the other only calls
 * EldatoHallManager.JumpRegisteredPanel.
 */
namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 注册页面提示引导
    /// </summary>
    public class ZhuCePanel : NBasePanel
    {
        public GameObject BtnOutBack;
        public GameObject BtnStartZhuCe;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnOutBack).onClick += OnBtnOutBack;
            UGUIEventTriggerListener.Get(BtnStartZhuCe).onClick += OnBtnStartZhuCe;
        }

        protected override void OnInit()
        {
            // The scale tween plays in OnInit, while the click handlers are attached once in
            // OnStart.
            this.BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// 开始注册
        /// </summary>
        /// <param name="obj"></param>
        private void OnBtnStartZhuCe(GameObject obj)
        {
            // This handler does not remove the panel itself; the close button is the only path
            // here that calls RemoveStaticPanel.
            AlwaySingle<EldatoHallManager>.Instance.JumpRegisteredPanel();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="obj"></param>
        private void OnBtnOutBack(GameObject obj)
        {
            this.RemoveStaticPanel();
        }
    }
}
