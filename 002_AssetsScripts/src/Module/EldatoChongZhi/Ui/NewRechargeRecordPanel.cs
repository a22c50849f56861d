/*
 * A static panel that holds a scroll view for recharge records; its only behavior here is closing
 * itself when BtnX is clicked.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class NewRechargeRecordPanel : NBasePanel
    {

        public GameObject BtnX;
        public BaseScrollView TaskScrollView;

        protected override void OnInit()
        {
            // The close handler is attached in OnInit; OnStart and OnRemove do nothing, and
            // TaskScrollView is not used in this class.
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {

        }
        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }
    }
}
