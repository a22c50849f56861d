/*
 * Holds the recharge price-list rows and the confirmation popup they open. Each RechargetRightItem
 * shows one RechargetRightItemData, with a gift badge only when Bind is 1 and Give is non-zero.
 * Clicking a row adds RechargeSubPanel, fills its labels and hands the row over to it. The popup's
 * two pay buttons send that row to PaymentMananger.SendPayMent and differ only in the WeiXin flag,
 * while its close button plays a click and removes the popup.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.RechargePanel.Mananger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.RechargePanel.Ui
{
    public class RechargeSubPanel : NBasePanel
    {
        public GameObject BtnZB;
        public GameObject BtnWeiXin;
        public GameObject BtnX;
        public Text goodsText;
        public Text moneyText;
        /// <summary>
        /// Set by RechargetRightItem.OnBtnClick after the panel is added; both pay buttons read it.
        /// </summary>
        public RechargetRightItemData _data; 
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnZB).onClick += OnBtnZB;
            UGUIEventTriggerListener.Get(BtnWeiXin).onClick += OnBtnWeiXin;
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null);
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnZB(GameObject obj)
        {
            payForOrder(false);
        }

        private void OnBtnWeiXin(GameObject obj)
        {
            payForOrder(true);
        }

        private void payForOrder(bool isWeiXin)
        {
            // Passes the WeiXin flag, true for a gold row and false for diamonds, then the price
            // and the amount; the leading 0 is passed as it is.
            AlwaySingle<PaymentMananger>.Instance
                .SendPayMent(0, isWeiXin, _data.Type == RechargetRightItemEunm.Money, _data.Rmb,_data.Money);
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }
    }

    public class RechargetRightItemData
    {
        public RechargetRightItemEunm Type;
        public string NameSprite;
        public int Money;
        public int Rmb;
        public int applePay;
        public int Give;
        // bind为 1   givecoin 或者givediamond 有数值增加文本显示
        public int Bind;
    }

    public class RechargetRightItem : Common.Ui.BaseScrollView.ViewItem
    {
        public Text Money;
        public Image MoneyBg;
        public Text RmbText;
        public Text Givetxt;
        public GameObject Givebg;
        public GameObject BtnClick;
        public RechargetRightItemData _data;
        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
            BtnClick.GetComponent<Button>().onClick.AddListener(OnBtnClick);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            // The row arrives untyped from the scroll view and is cast back, and NameSprite picks
            // the background art.
            _data = (RechargetRightItemData)data;
            var sprite = ResourceManager.LoadABSprite(_data.NameSprite);
            MoneyBg.sprite = sprite;
            MoneyBg.SetNativeSize();
            Money.text = _data.Money.ToString() +
                         (_data.Type == RechargetRightItemEunm.Masonry ? "钻" : "金币");
            RmbText.text = _data.Rmb.ToString();
            // E.g. Give 50 with Bind 1 shows "+<i>50</i>" with its background; Give 0, or any Bind
            // other than 1, clears the text and hides the background.
            if (_data.Bind == 1 && _data.Give != 0)
            {
                Givetxt.text = "+<i>" + _data.Give.ToString() + "</i>";
                Givebg.SetActive(true);
            }
            else
            {
                Givetxt.text = "";
                Givebg.SetActive(false);
            }
        }

        private void OnBtnClick()
        {
            // The popup is added first and then fetched to fill its labels; e.g. a gold row with
            // Money 1000 and Rmb 6 shows "1000金币" and "6元".
            AlwaySingle<RechargeManager>.Instance.GoToRechargSubPanel();
            var panel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<RechargeSubPanel>(typeof(RechargeSubPanel));
            panel.goodsText.text = _data.Money.ToString() + (_data.Type == RechargetRightItemEunm.Masonry ? "钻" : "金币");
            panel.moneyText.text = _data.Rmb.ToString() + "元";
            panel._data = _data;
        }
    }
}
