/*
 * 货币管理器: caches the player's gold, diamond and 理券 amounts and passes each change to simpleDispatch
 * under a Refresh key. Init subscribes to User_Payment_Info_ret. When a notice arrives with
 * paystatus 3, uType decides which amount is set and whether CurrencyChangePanel is shown, and the
 * packet is then sent back through NetWorkManager. JumpInRecharge stores a type before it switches
 * to the recharge module, and GetRechargeRightItemDataList later reads that type to pick the item
 * list.
 */
using System;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.Money;
using Assets.Scripts.Module.RechargePanel.Mananger;
using UnityEngine;

using Assets.Scripts.Manager.NetWork.Manager;



namespace Assets.Scripts.Module.Common.Manager
{
    /// <summary>
    /// 货币管理器
    /// 包括：
    /// 钻石、理券、钻石等
    /// </summary>
    public class CurrencyManager : AlwaySingle<CurrencyManager>
    {
        /// <summary>
        /// 金币
        /// </summary>
        public long Money { get; private set; }
        /// <summary>
        /// 钻石
        /// </summary>
        public long Masonry { get; private set; }
        /// <summary>
        /// 理券
        /// </summary>
        public long LiQuan { get; private set; }

        /// <summary>
        /// Stored by JumpInRecharge and read by GetRechargeRightItemDataList. A value of 0 selects
        /// the gold list and any other value selects the diamond list.
        /// </summary>
        private int CurrencyTypeType;

        protected override void Init()
        {
            // Paired with the removal in OnReset, so that a reset followed by a new Init leaves
            // exactly one subscription instead of stacking handlers.
            EventManager.Instance.AddVoEventListener<User_Payment_Info_ret>(Payment_Info_ret);
        }
        protected override void OnReset()
        {
            EventManager.Instance.RemoveVoEventListener<User_Payment_Info_ret>(Payment_Info_ret);
        }
        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="type"></param>
        /// <param name="number"></param>
        public void ShowCurrency(CurrencyType type, int number, Action okAction)
        {
            // Opens the panel as a max panel and initialises it directly, so okAction runs only if
            // the panel invokes it.
            NuiManager.Instance.AddMaxPanel<CurrencyChangePanel>(typeof(CurrencyChangePanel))
                .InitCurrency(type, number, okAction);
        }
        /// <summary>
        /// 跳转充值购买
        /// </summary>
        public void JumpInRecharge(int type = 0)
        {
            // Has to be set before the recharge module asks for its item list. Otherwise the
            // previous value, or 0 (gold), is used.
            CurrencyTypeType = type;
            ModuleControl.Instance.JumpModule(HallModuleType.Recharge);
        }

        public override void Restart()
        {
            base.Restart();
        }

        public void GetRechargeRightItemDataList()
        {
            if (CurrencyTypeType == 0)
            {
                RechargeManager.Instance.SetRechargeRightItemDataListForMoney();
            }
            else
            {
                RechargeManager.Instance.SetRechargeRightItemDataListForMasonry();
            }
        }

        #region EventsListener

        private void Payment_Info_ret(foundation.EventX obj)
        {
            User_Payment_Info_ret retData = (User_Payment_Info_ret)obj.mData;
            // uType picks the currency. Types 1, 2, 3 and 13 go to diamonds, and 5, 6, 8 and 12 go
            // to gold. Both use UsrDiamond as the new total and diamond as the amount shown in the
            // panel.
            int uType = retData.uType;

            // Only paystatus 3 is handled. Any other status is ignored and is not sent back.
            switch (retData.paystatus)
            {
                case 3:
                    switch (uType)
                    {
                        case 1:
                            SetMasonry(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Masonry, retData.diamond, null);
                            break;
                        case 2:
                            SetMasonry(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Masonry, retData.diamond, null);
                            break;
                        case 3://升级奖励
                            SetMasonry(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Masonry, retData.diamond, null);
                            break;
                        case 4://现阶段默认updown就为领取等级钻石
                            // Type 4 writes the property directly, so it skips both the
                            // RefreshMasonry dispatch and the panel.
                            Masonry = retData.UsrDiamond;
                            break;
                        case 5://下分
                            SetMoney(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Money, retData.diamond, null);
                            break;
                        case 6:
                            SetMoney(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Money, retData.diamond, null);
                            break;
                        case 7:
                            // Type 7 likewise sets gold silently, with no dispatch and no panel.
                            Money = retData.UsrDiamond;
                            break;
                        case 8:
                            SetMoney(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Money, retData.diamond, null);
                            break;
                        case 12:
                            SetMoney(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Money, retData.diamond, null);
                            break;
                        case 13:
                            SetMasonry(retData.UsrDiamond);
                            ShowCurrency(CurrencyType.Masonry, retData.diamond, null);
                            break;
                    }

                    Debug.Log("通知的返回的钻石：  " + CurrencyType.Masonry + "  =  " + uType);

                    // Runs for every paystatus-3 notice, including uTypes with no case above,
                    // which change no amount but are still sent back.
                    NetWorkManager.Instance.SendPacket(retData, false);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 设置会员货币金额

        public void SetLiQuan(long liquan)
        {

            LiQuan = liquan;
            // Every setter first stores the value and then dispatches it, so listeners that read
            // the property see the new amount.
            simpleDispatch("RefreshLiQuan", liquan);
        }

        /// <summary>
        /// 设置会员金额（金币）
        /// </summary>
        /// <param name="money">金额</param>
        public void SetMoney(long money)
        {
            Money = money;
            simpleDispatch("RefreshMoney", money);
        }

        /// <summary>
        /// 设置会员钻石（钻石）
        /// </summary>
        /// <param name="masonry">钻石</param>
        public void SetMasonry(int masonry)
        {
            // Takes an int while the property is a long, so a diamond total above int range cannot
            // be passed through here.
            Masonry = masonry;
            simpleDispatch("RefreshMasonry", masonry);
        }

        public void OpenEffect(bool Istrue)
        {
            simpleDispatch("RefreshOpen", Istrue);
        }
        #endregion
    }

}
