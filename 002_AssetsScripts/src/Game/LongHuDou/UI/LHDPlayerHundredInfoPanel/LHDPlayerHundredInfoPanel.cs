/*
 * Defines a closable panel whose BtnX click removes it as a static panel, together with an item
 * class whose lifecycle overrides do nothing.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDPlayerHundredInfoPanel
{
    public class LHDPlayerHundredInfoItem : ViewItem
    {
        public override void OnReceived(bool isMine)
        {
        }
        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void RefreshChildData(object data)
        {
        }
    }

    public class LHDPlayerHundredInfoPanel : NBasePanel
    {
        public GameObject BtnX;
        public BaseScrollView BaseScrollView;

        protected override void OnStart()
        {
            // The click handler is registered in OnStart, so the close button does nothing until
            // the panel has started.
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }

    }
}
