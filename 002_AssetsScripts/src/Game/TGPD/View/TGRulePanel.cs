/*
 * Rule panel: when initialised it turns on the coloured backdrop mask and plays the base scale-in
 * animation. Its close button removes the panel through RemoveStaticPanel, and its left and right
 * buttons page MyCenter back or forward.
 */
using UnityEngine;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool.iOSTool;

namespace Assets.Scripts.Game.TGPD.View
{
    public class TGRulePanel : NBasePanel
    {
        public GameObject BtnX;
        public GameObject BtnLeft;
        public GameObject BtnRight;
        public GameObject Rule1;
        public GameObject Rule2;
        public GameObject Rule3;
        public GameObject Rule4;
        public UGUIContentCenter MyCenter;

        protected override void OnStart()
        {
            // Click handlers are attached here in OnStart, while the mask and the animation are
            // set up in OnInit.
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnLeft).onClick += OnBtnLeft;
            UGUIEventTriggerListener.Get(BtnRight).onClick += OnBtnRight;
        }

        protected override void OnInit()
        {
            //开启MN遮罩
            this.BaseNMaskCollider.IsColor = true;
            this.BaseNDoTween.StartScaleAnimaton(null,false);
        }

        protected override void OnRemove()
        {
           
        }

        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel(null, 0);
        }
        private void OnBtnLeft(GameObject obj)
        {
            MyCenter.PopLeftMove();
        }
        private void OnBtnRight(GameObject obj)
        {
            MyCenter.NextRightMove();
        }
    }
}
