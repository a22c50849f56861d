/*
 * Lets the player bind an invite code. On init the panel animates in and asks BindingMananger for
 * the current binding. The reply arrives as a BindingRefresh event carrying the bound code, and
 * SetBingState locks or unlocks the controls from it. The listener is added in OnStart and removed
 * in OnRemove, so those two calls must stay paired.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.foundation;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.Recharge.Mananger;
    using Assets.Scripts.Module.Share.Mananger;
    using Assets.Scripts.Module.Tool;
    using foundation;
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class Share_FXPanel : NBasePanel
    {
        public GameObject BtnX;
        public Button BtnBangding;
        public InputField BangdingInput;

        protected override void OnStart()
        {
            this.BtnBangding.onClick.AddListener(new UnityAction(this.OnOnClick));
            UGUIEventTriggerListener.Get(this.BtnX.gameObject).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
            AlwaySingle<BindingMananger>.Instance.addEventListener("BindingRefresh", new Action<EventX>(this.BindingRefresh), 0);
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = true;
            BaseNMaskCollider.IsColor = true;
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown, delegate {
            });
            AlwaySingle<BindingMananger>.Instance.SendBindingQuery();
        }

        protected override void OnRemove()
        {
            // A new Action over the same instance and method compares equal to the one added in
            // OnStart, which lets this removal match it.
            AlwaySingle<BindingMananger>.Instance.removeEventListener("BindingRefresh", new Action<EventX>(this.BindingRefresh));
        }

        private void OnOnClick()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // An empty field shows a prompt instead of sending. A disabled button means a code is
            // already bound, so nothing is sent.
            if (this.BangdingInput.text == "")
            {
                UGUITool.ShowMessageLog("请输入邀请码", false);
            }
            else if (this.BtnBangding.enabled)
            {
                AlwaySingle<BindingMananger>.Instance.SendStartBinding(this.BangdingInput.text);
            }
        }

        private void OnBtnX(GameObject go)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<PaymentMananger>.Instance.Reset();
            base.RemoveStaticPanel(null, 0);
        }

        /// <summary>
        /// The string "0" means no code is bound: the input and button stay enabled, the button
        /// offers binding, and the field's text is left untouched. Any other value, null included,
        /// counts as bound: the code is shown, both controls are disabled and the label changes.
        /// </summary>
        public void SetBingState(string invite_code)
        {
            bool flag = invite_code != "0";
            this.BangdingInput.enabled = !flag;
            if (flag)
            {
                this.BangdingInput.text = invite_code;
            }
            this.BtnBangding.enabled = !flag;
            if (flag)
            {
                this.BtnBangding.GetComponentInChildren<Text>().text = "已绑定";
            }
            else
            {
                this.BtnBangding.GetComponentInChildren<Text>().text = "绑定邀请码";
            }
        }

        private void BindingRefresh(EventX obj)
        {
            // The cast throws if the event carries anything other than a string.
            string invite_code = (string) obj.mData;
            this.SetBingState(invite_code);
        }
    }
}
