/*
 * Drives the recharge screen: it registers the record and payment sub-panels, fills the panel's
 * left category list and right price list, and answers diamond-to-gold exchange results with a
 * tip. Each price-list request goes through PaymentMananger, and its reply replaces MoneyList or
 * MasonryList. Listeners then learn through "NotBind" whether any row carries a gift, and through
 * a refresh event that the list is ready. Init and OnReset add and remove the exchange listener as
 * a pair.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.RechargePanel.Ui;
using Assets.Scripts.Module.Tool;
using foundation;
using System.Collections.Generic;

namespace Assets.Scripts.Module.RechargePanel.Mananger
{
    using RechargePanel = Assets.Scripts.Module.RechargePanel.Ui.RechargePanel;
    public class RechargeManager : AlwaySingle<RechargeManager>
    {
        private List<RechargetRightItemData> moneyList = new List<RechargetRightItemData>();
        private List<RechargetRightItemData> masonryList = new List<RechargetRightItemData>();

        // 传入的物品Money的list集合
        public List<RechargetRightItemData> MoneyList
        {
            get { return moneyList; }
            private set { moneyList = value; }
        }

        // 传入的物品masonry的list集合
        public List<RechargetRightItemData> MasonryList
        {
            get { return masonryList; }
            private set { masonryList = value; }
        }

        /// <summary>
        /// Registers RechargeRecordManager and binds each sub-panel type to its prefab path, so the
        /// Open and GoTo methods below can add those panels by type alone.
        /// </summary>
        public override void Restart()
        {
            AlwaySingle<RechargeRecordManager>.Instance.Register();
            AlwaySingle<NuiManager>.Instance
                .RegisterPanel<RechargeRecordPanel>(typeof(RechargeRecordPanel), "Module/Recharge/RechargeRecordPanel");
            AlwaySingle<NuiManager>.Instance
                .RegisterPanel<RechargeSubPanel>(typeof(RechargeSubPanel), "Module/Recharge/RechargeSubPanel");
        }

        public void OpenRechargeRecord()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<RechargeRecordPanel>(typeof(RechargeRecordPanel));
        }

        public void GoToRechargSubPanel()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<RechargeSubPanel>(typeof(RechargeSubPanel));
        }

        protected override void Init()
        {
            // OnReset removes this same handler, so the two calls must stay paired.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<MSG_GR_JewelToMoney>(GetJewelToMoneyStat);
        }

        private void GetJewelToMoneyStat(EventX x)
        {
            MSG_GR_JewelToMoney jewelToMoneyStat = (MSG_GR_JewelToMoney)x.mData;

            string tips = "";

            // uResult 0 is success, 1 means too few diamonds are held, and 2 means an invalid
            // amount; any other value leaves tips empty and still reaches ShowSingleMessage.
            switch (jewelToMoneyStat.uResult)
            {
                case 0:
                    tips = "钻石转金币成功...";
                    break;
                case 1:
                    tips = "实际钻石数不够...";
                    break;
                case 2:
                    tips = "兑换钻石数不合法...";
                    break;
            }

            UGUITool.ShowSingleMessage(tips);
        }

        /// <summary>
        /// 发送钻石换算金币
        /// </summary>
        /// <param name="jewelNum">要换算的金额</param>
        public void SendJewelToMoney(string jewelNum)
        {
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<MSG_GR_JewelToMoney>(GetJewelToMoneyStat);
        }

        /// <summary>
        /// Builds the two left-hand tabs, diamonds first and gold second, and type picks which one
        /// starts open; e.g. 1 opens only the gold tab, and any value other than 0 or 1 opens
        /// neither.
        /// </summary>
        public List<RechargeItemData> GetRechargeItemDataList(int type)
        {
            return new List<RechargeItemData>()
            {
                new RechargeItemData()
                {
                    InitOpen = type == 0,
                    Type = RechargeItemEnum.Ms,
                    Text = "钻  石"
                },
                new RechargeItemData()
                {
                    InitOpen = type == 1,
                    Type = RechargeItemEnum.Money,
                    Text = "金  币"
                }
            };
        }

        // 设置为Money的展示右边的物品界面
        public void SetRechargeRightItemDataListForMoney()
        {
            // The request is asynchronous: the scroll view below is filled from MoneyList as it
            // stands now, which is empty before the first reply and the old list after it. The
            // fresh list is announced by the "RefreshPaymentMoneyList" event.
            AlwaySingle<PaymentMananger>.Instance.SendPaymentList((data) =>
            {
                RefreshMoney(data);
            });
            RechargePanel panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<RechargePanel>(typeof(RechargePanel));
            // Passes 1 so the gold tab shows as open beside the gold price list.
            panel.RechargeScrollView.RefreshPrefabs(GetRechargeItemDataList(1));
            panel.RechargeRightScrollView.RefreshPrefabs(MoneyList);
        }
        // 设置为Mason的展示右边的物品界面
        public void SetRechargeRightItemDataListForMasonry()
        {
            AlwaySingle<PaymentMananger>.Instance.SendPaymentList((data) =>
            {
                RefreshMasonry(data);
            });
            RechargePanel panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<RechargePanel>(typeof(RechargePanel));
            // Only the right-hand list is refreshed here. As on the gold path, it shows
            // MasonryList as it stands before the reply arrives, and the new rows are announced by
            // "RefreshPaymentMasryList".
            panel.RechargeRightScrollView.RefreshPrefabs(MasonryList);
        }

        // 刷新 Money的List集合
        private void RefreshMoney(PhpPaymentMyT<PhpMoneyOrMasryListData> data)
        {
            // A new list is assigned rather than the old one being cleared, so a list already
            // handed to the scroll view keeps its rows until the view is refreshed again.
            MoneyList = new List<RechargetRightItemData>();
            int idx = 0;
            bool bind = false;
            foreach (var phpMoneyOrMasryListData in data.data)
            {
                idx++;
                // bind turns true at the first row with a non-zero gift and bind 1, then stays
                // true; e.g. rows (givecoin 0, bind 1) and (givecoin 50, bind 1) give true.
                if (!bind && phpMoneyOrMasryListData.givecoin != 0 && phpMoneyOrMasryListData.bind == 1)
                {
                    bind = true;
                }
                // idx counts from 1, so the third row uses sprite "Image/Recharge/3"; the sprite
                // follows row order, not the row's values.
                MoneyList.Add(new RechargetRightItemData
                {
                    Money = phpMoneyOrMasryListData.coin,
                    NameSprite = "Image/Recharge/" + idx,
                    Rmb = phpMoneyOrMasryListData.cash,
                    Type = RechargetRightItemEunm.Money,
                    applePay = phpMoneyOrMasryListData.applePay,
                    Give = phpMoneyOrMasryListData.givecoin,
                    Bind = phpMoneyOrMasryListData.bind,
                });
            }
            // The gift flag is dispatched before the list-ready event.
            simpleDispatch("NotBind", bind);
            simpleDispatch("RefreshPaymentMoneyList", null);
        }
        //刷新Masonry的List集合

        private void RefreshMasonry(PhpPaymentMyT<PhpMoneyOrMasryListData> data)
        {
            MasonryList = new List<RechargetRightItemData>();
            int idx = 0;
            bool bind = false;
            foreach (var phpMoneyOrMasryListData in data.data)
            {
                // Walks the rows like RefreshMoney but reads diamond and givediamond, and prefixes
                // sprite names with "z"; e.g. the first row uses "Image/Recharge/z1".
                idx++;
                if (!bind && phpMoneyOrMasryListData.givediamond != 0 && phpMoneyOrMasryListData.bind == 1)
                {
                    bind = true;
                }
                MasonryList.Add(new RechargetRightItemData
                {
                    Money = phpMoneyOrMasryListData.diamond,
                    NameSprite = "Image/Recharge/z" + idx,
                    Rmb = phpMoneyOrMasryListData.cash,
                    Type = RechargetRightItemEunm.Masonry,
                    applePay = phpMoneyOrMasryListData.applePay,
                    Give = phpMoneyOrMasryListData.givediamond,
                    Bind = phpMoneyOrMasryListData.bind,
                });
            }
            simpleDispatch("NotBind", bind);
            simpleDispatch("RefreshPaymentMasryList", null);
        }
    }
}
