/*
 * A dialog that takes text from an input field and asks ZhanJiManager to create a replay share
 * with it. OnStart wires all three buttons. Confirm sends the field's current text through
 * SendShareData and leaves the panel open, while both cancel buttons remove it.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    public class HuiFangPanel : NBasePanel
    {
        //确认按钮
        public GameObject BtnSure;
        //取消按钮
        public GameObject BtnCanel;
        //右上角取消按钮
        public GameObject BtnCanelX;
        //输入框
        public InputField MyInputField;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnSure).onClick += OnBtnSure;
            UGUIEventTriggerListener.Get(BtnCanel).onClick += OnBtnCanel;
            UGUIEventTriggerListener.Get(BtnCanelX).onClick += OnBtnCanelX;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        //请求创建回放
        private void OnBtnSure(GameObject obj)
        {
            // The text is passed on exactly as typed with no check here, so an empty field sends
            // an empty string.
            AlwaySingle<ZhanJiManager>.Instance.SendShareData(MyInputField.text);
        }

        private void OnBtnCanel(GameObject obj)
        {
            RemoveStaticPanel();
        }

        private void OnBtnCanelX(GameObject obj)
        {
            RemoveStaticPanel();
        }
    }
}
