/*
 * UI panel for the BaoXianXiang module: on start it subscribes to the manager's RefreshData event
 * and attaches a click handler to each button through UGUIEventTriggerListener. On removal it
 * unsubscribes from the manager, and its close button removes the panel.
 */
using Assets.Loader.Scripts.UI;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.BaoXianXiang.Event;
using Assets.Scripts.Module.BaoXianXiang.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.BaoXianXiang.Ui
{
    public class BaoXianXiangPanel : NBasePanel
    {
        /// <summary>
        /// Public fields so Unity can serialize the references to the panel's text, slider and
        /// button objects.
        /// </summary>
        public Text Balance;
        public Text Cash;
        public Text AmountOfMoneyState;
        public Text AmountOfMoneyTxt;
        public GameObject AmountOfMoneyAddBut;
        public Slider MoneySlide;
        public GameObject MaxBut;
        public GameObject ResetBut;
        public GameObject DetermineBut;
        public GameObject DepositBut;
        public GameObject ProfitListBut;
        public GameObject Btn_X;
        #region 面板的事件处理程序

        protected override void OnStart()
        {
            // Subscribes on the long-lived manager singleton; OnRemove must undo this, or the
            // manager would keep calling into a removed panel.
            AlwaySingle<BaoXianXiangManager>.Instance.addEventListener(BaoXianXiangEvent.RefreshData,
                RefreshDataInterface);
            // Each button object is mapped to its own handler method; Btn_X maps to the handler
            // that closes the panel.
            UGUIEventTriggerListener.Get(AmountOfMoneyAddBut).onClick += BaoXianXiangPanel_onClick;
            UGUIEventTriggerListener.Get(MaxBut).onClick += BaoXianXiangPanel_onClick1;
            UGUIEventTriggerListener.Get(ResetBut).onClick += BaoXianXiangPanel_onClick2;
            UGUIEventTriggerListener.Get(DetermineBut).onClick += BaoXianXiangPanel_onClick3;
            UGUIEventTriggerListener.Get(DepositBut).onClick += BaoXianXiangPanel_onClick4;
            UGUIEventTriggerListener.Get(ProfitListBut).onClick += BaoXianXiangPanel_onClick5;
            UGUIEventTriggerListener.Get(Btn_X).onClick += BaoXianXiangPanel_onClick6;
        }


        protected override void OnInit()
        {
           
        }

        protected override void OnRemove()
        {
            // Mirrors the subscription in OnStart with the same handler, so the manager drops its
            // reference to this panel.
            AlwaySingle<BaoXianXiangManager>.Instance.removeEventListener(BaoXianXiangEvent.RefreshData,
                RefreshDataInterface);
        }

        private void BaoXianXiangPanel_onClick(GameObject obj)
        {
            
        }

        private void BaoXianXiangPanel_onClick1(GameObject obj)
        {
            
        }

        private void BaoXianXiangPanel_onClick2(GameObject obj)
        {
            
        }

        private void BaoXianXiangPanel_onClick3(GameObject obj)
        {
            
        }

        private void BaoXianXiangPanel_onClick4(GameObject obj)
        {
            
        }

        private void BaoXianXiangPanel_onClick5(GameObject obj)
        {
           
        }

        private void BaoXianXiangPanel_onClick6(GameObject obj)
        {
            // The close button removes this panel through the base class, passing null.
            RemoveStaticPanel(null);
        }

        #region 自定义事件

        /// <summary>
        ///     刷新界面
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshDataInterface(EventX obj)
        {
        }

        #endregion

        #endregion
    }
}
