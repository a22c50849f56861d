/*
 * The second demo panel. It shows DemoManager's TextValue and a list of Demo2ViewItemData rows,
 * and it listens for the "Demo2RefreshText" event on DemoManager. BtnSend asks
 * DemoManager.SendRefreshText with this GameObject's name. Whenever that event arrives, its string
 * payload replaces DemoText. After the downward slide it shows a message and opens window 1
 * through ModuleControl.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.Demo.Mananger;
using foundation;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Module.Demo.Ui
{
    public class DemoPanel2 : NBasePanel
    {
        public BaseScrollView BaseView;
        public Text DemoText;

        public GameObject BtnSend;

        public GameObject BtnX;

        protected override void OnStart()
        {

            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnSend).onClick += OnBtnSend;

            // Paired with removeEventListener in OnRemove using the same event name and method, so
            // a closed panel stops receiving text updates.
            AlwaySingle<DemoManager>.Instance.addEventListener("Demo2RefreshText", Demo2RefreshText);
        }
        protected override void OnInit()
        {
            DemoText.text = AlwaySingle<DemoManager>.Instance.TextValue;

            BaseNMaskCollider.IsColor = false;
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown,()=> {
                Assets.Scripts.Module.Tool.UGUITool.ShowSingleMessage("你打开了demopanel2");
                AlwaySingle<ModuleControl>.Instance.JumpModule(DemoModuleType.DemoPanel2Window1);
            });
            BaseView.RefreshPrefabs<Demo2ViewItemData>(AlwaySingle<DemoManager>.Instance.GetDemo2ViewItemList());
        }

        protected override void OnRemove()
        {
            AlwaySingle<DemoManager>.Instance.removeEventListener("Demo2RefreshText", Demo2RefreshText);
        }

        /// <summary>
        /// 测试接收事件
        /// </summary>
        private void Demo2RefreshText(EventX obj)
        {
            // The payload is cast to string; any other payload type throws InvalidCastException.
            string value = (string)obj.mData;
            DemoText.text = value;
        }

        private void OnBtnX(GameObject go)
        {
            RemoveStaticPanel();
        }

        private void OnBtnSend(GameObject go)
        {
            // base.name is the Unity object name of this panel's GameObject.
            AlwaySingle<DemoManager>.Instance.SendRefreshText(base.name);
        }
    }
}
