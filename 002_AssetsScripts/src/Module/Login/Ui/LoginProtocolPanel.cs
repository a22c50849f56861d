/*
 * Shows the user agreement popup: on init it starts the shared panel tween with the UpInDown start
 * position, and its close button removes the panel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Loader.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Login.Ui
{
    /// <summary>
    /// 用户协议弹窗
    /// </summary>
    public class LoginProtocolPanel : NBasePanel
    {
        public GameObject BtnX;
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;

        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);
        }

        protected override void OnRemove()
        {
            
        }

        private void OnBtnX(GameObject go)
        {
            RemoveStaticPanel(null);
        }

        
    }
}
