/*
 * One selectable entry in the recharge panel's left-hand list. RefreshChildData stores the entry's
 * RechargeItemData and applies its label and starting highlight. OnReceived later switches the
 * highlight and text colour. A tap plays a click and, depending on the entry's Type, either asks
 * RechargeManager to fill the right-hand list or opens the recharge record.
 */
namespace Assets.Scripts.Module.RechargePanel.Ui
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.RechargePanel.Mananger;
    using Assets.Scripts.Module.Tool;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    /// <summary>
    /// Row data handed in through RefreshChildData; InitOpen is the highlight state shown before
    /// any tap.
    /// </summary>
    public class RechargeItemData
    {
        public bool InitOpen;
        public RechargeItemEnum Type;
        public string Text;
    }

    [LuaCallCSharp]
    public class RechargeItem : ViewItem
    {
        public GameObject MySelectGameObject;
        public Button BtnSelect;
        public Text SelectText;

        private RechargeItemData _rechargeItemData;

        /// <summary>
        /// When isMine is true the selection marker is shown; when false it is hidden. The same
        /// flag goes to SetTxetColor for the label.
        /// </summary>
        public override void OnReceived(bool isMine)
        {
            MySelectGameObject.SetActive(isMine);
            ThisTool.SetTxetColor(SelectText.gameObject.gameObject, isMine);
        }

        protected override void OnStart()
        {
            BtnSelect.onClick.AddListener(OnBtnSelect);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// Must run before OnBtnSelect, which reads _rechargeItemData; the cast throws if data is
        /// not a RechargeItemData.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            _rechargeItemData = (RechargeItemData) data;
            SelectText.text = _rechargeItemData.Text;
            MySelectGameObject.SetActive(_rechargeItemData.InitOpen);
        }

        #region 响应代码

        private void OnBtnSelect()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);

            switch (_rechargeItemData.Type)
            {
                case RechargeItemEnum.Ms:
                    AlwaySingle<RechargeManager>.Instance.SetRechargeRightItemDataListForMasonry();
                    break;
                    
                case RechargeItemEnum.Money:
                    AlwaySingle<RechargeManager>.Instance.SetRechargeRightItemDataListForMoney();
                    break;
                    
                case RechargeItemEnum.Recharge:
                    AlwaySingle<RechargeManager>.Instance.OpenRechargeRecord();
                    break;
              
                default:
                    break;
            }

            // The Recharge entry only opens the record view and returns before SendAllViewItem;
            // Ms, Money and unmatched types still reach that call.
            if (_rechargeItemData.Type == RechargeItemEnum.Recharge) return;          
            SendAllViewItem();
        }

        #endregion
    }
}
