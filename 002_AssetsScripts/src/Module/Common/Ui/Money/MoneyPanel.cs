/*
 * Money panel with a Text field for the amount and an add-money button; once the panel's start
 * hook runs, clicking the button calls the currency manager singleton's JumpInRecharge.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Money
{
    /// <summary>
    /// 金币
    /// </summary>
    public class MoneyPanel : NBasePanel
    {
        /// <summary>
        /// 金币
        /// </summary>
        public Text MoneyText;

        /// <summary>
        /// Must be assigned before OnStart runs, because the click listener is attached to this
        /// object there.
        /// </summary>
        public GameObject BtnAddMoney;
        #region 系统function
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnAddMoney).onClick += OnBtnAddMoney;
        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {
        }
        #endregion

        private void OnBtnAddMoney(GameObject obj)
        {
            CurrencyManager.Instance.JumpInRecharge();
        }
    }
}
