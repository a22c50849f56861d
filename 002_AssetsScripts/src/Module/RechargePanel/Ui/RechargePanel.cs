/*
 * Recharge panel whose lists are filled by RechargeManager events, with buttons to close it or
 * open the recharge record. OnStart wires the close, record and copy buttons and subscribes to
 * three RechargeManager events, then asks CurrencyManager for the right-hand item data. The money
 * and masonry events refill RechargeRightScrollView from the matching manager list, and the
 * NotBind event toggles DiscountImg. OnRemove drops the same three subscriptions. Regaining
 * application focus calls PaymentMananger.ShowTitle.
 */
namespace Assets.Scripts.Module.RechargePanel.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.Common;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.Recharge.Mananger;
    using Assets.Scripts.Module.RechargePanel.Mananger;
    using Assets.Scripts.Module.Tool;
    using foundation;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    [LuaCallCSharp]
    public class RechargePanel : NBasePanel
    {
        /// <summary>
        /// Set from Unity's pause and focus messages; only OnApplicationFocus reads it.
        /// </summary>
        private bool _isPaused;

        public BaseScrollView RechargeScrollView;

        public BaseScrollView RechargeRightScrollView;

        public Text KeFuText;

        public GameObject BtnFuZhi;

        public Image DiscountImg;

        public GameObject RecordBut;

        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(RecordBut).onClick += OnRecordBut;
            UGUIEventTriggerListener.Get(BtnFuZhi).onClick += OnBtnFuZhi;

            // Subscribing before the request on the last line of this method means a reply raised
            // during that call already reaches these handlers.
            AlwaySingle<RechargeManager>.Instance.addEventListener("RefreshPaymentMoneyList",
                RefreshPaymentMoneyList);
            AlwaySingle<RechargeManager>.Instance.addEventListener("RefreshPaymentMasryList",
                RefreshPaymentMasryList);
            
            AlwaySingle<RechargeManager>.Instance.addEventListener("NotBind",
                RefreshNotBind);
            
          AlwaySingle<CurrencyManager>.Instance.GetRechargeRightItemDataList();
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            _isPaused = pauseStatus;
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            // Losing focus marks the panel as paused. Regaining focus clears the flag and calls
            // ShowTitle.
            _isPaused = !hasFocus;

            if (!_isPaused)
            {
                AlwaySingle<PaymentMananger>.Instance.ShowTitle();
            }
        }

        /// <summary>
        /// Removes the same handler delegates that OnStart added; without this the singleton
        /// manager would keep references to this panel's methods after the panel is removed.
        /// </summary>
        protected override void OnRemove()
        {
            AlwaySingle<RechargeManager>.Instance.removeEventListener("RefreshPaymentMoneyList",
                RefreshPaymentMoneyList);

            AlwaySingle<RechargeManager>.Instance.removeEventListener("RefreshPaymentMasryList",
                RefreshPaymentMasryList);
            
            AlwaySingle<RechargeManager>.Instance.removeEventListener("NotBind",
                RefreshNotBind);
        }

        #region 刷新界面

        private void RefreshPaymentMoneyList(EventX obj)
        {
            RechargeRightScrollView.RefreshPrefabs(AlwaySingle<RechargeManager>.Instance.MoneyList, false);
        }

        private void RefreshPaymentMasryList(EventX obj)
        {
            RechargeRightScrollView.RefreshPrefabs(AlwaySingle<RechargeManager>.Instance.MasonryList, false);
        }
        
        /// <summary>
        /// The event payload must be a boxed bool. True shows DiscountImg, false hides it, and any
        /// other payload throws on the cast.
        /// </summary>
        private void RefreshNotBind(EventX obj)
        {
            DiscountImg.transform.gameObject.SetActive((bool)obj.mData);
        }

        #endregion



        #region 响应代码

        private void OnRecordBut(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<RechargeManager>.Instance.OpenRechargeRecord();
        }

        private void OnBtnFuZhi(GameObject obj)
        {
            UGUITool.ShowMessageLog("复制成功");
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }

        #endregion
    }
}
