/*
 * Shows the diamond balance with a button for adding more. OnStart hooks the add button to a
 * handler that plays the click sound and asks CurrencyManager to jump to recharge. RefreshMasonry
 * takes the balance from an EventX payload, writes it into the label and shrinks the font for long
 * numbers.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.Tween;
using foundation;
using UnityEngine;
using UnityEngine.UI;
using UGUIEventTriggerListener = Assets.Loader.Scripts.UI.UGUIEventTriggerListener;

namespace Assets.Scripts.Module.Common.Ui.Money
{
    public class MasonryPanel : NBasePanel
    {
        /// <summary>
        /// 钻石数量
        /// </summary>
        public Text MasonryText;

        /// <summary>
        /// 添加按钮
        /// </summary>
        public GameObject BtnAddMasonry;

        protected override void OnStart()
        {
            // Subscribes with +=, so the handler is attached once per OnStart call.
            UGUIEventTriggerListener.Get(BtnAddMasonry).onClick += OnBtnAddMasonry;
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        /// <summary>
        /// 刷新钻石数量
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshMasonry(EventX obj)
        {
            // The event payload must be a boxed int, or the unboxing cast throws.
            var value = (int) obj.mData;

            var masonryText = value.ToString();

            MasonryText.text = masonryText;

            // Up to six digits keep the label's current size. Each extra digit takes 3 points off
            // a base of 24, so a 7-digit value gets 21 and an 8-digit value gets 18. Shorter
            // values do not reset the size.
            if (masonryText.Length > 6)
            { 
                MasonryText.fontSize = 24 - ((masonryText.Length - 6) * 3);
            }
        }

        /// <summary>
        /// 点击了添加按钮
        /// </summary>
        private void OnBtnAddMasonry(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // The argument 1 is passed through to the recharge jump unchanged.
            AlwaySingle<CurrencyManager>.Instance.JumpInRecharge(1); 
        }
    }
}
