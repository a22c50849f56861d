/*
 * The main demo panel. On init it slides in from the right, and only when the slide finishes does
 * it show a timed waiting popup with red text, whose own callback then shows message log 1.
 * Meanwhile the scroll view is filled right away from DemoManager's demo list. BtnX hands control
 * to DemoManager.JumpDemo2.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.Demo.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Demo.Ui
{
    public class DemoPanel : NBasePanel
    {
        public BaseScrollView BaseScroll;
        public GameObject BtnX;
        protected override void OnStart()
        { 
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsRemove = false;
            // The waiting popup is chained inside the tween's completion callback, while the
            // RefreshPrefabs call below runs at once and does not wait for the slide.
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.RightInLeft,()=> {
                UGUITool.ShowTimeWaiting(0,3f,()=> {
                    UGUITool.ShowMessageLog(1);
                }).WaitText.color = Color.red;
            });
            

            BaseScroll.RefreshPrefabs<ViewDemeItem>( AlwaySingle<DemoManager>.Instance.GetDemoViewList());
        }

        protected override void OnRemove()
        {
           
        }

        /// <summary>
        /// 进入测试界面
        /// </summary>
        private void OnBtnX(GameObject go)
        {
            AlwaySingle<DemoManager>.Instance.JumpDemo2();
        }
    }
}
