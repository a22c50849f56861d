/*
 * Renders one entry of the share screen's left-hand list as a button. Its label and highlight come
 * from the ShareLeftItemData given to RefreshChildData. A click tells ShareMananger to switch to
 * the section named by the item's Type, then calls SendAllViewItem so that items can update their
 * highlight through OnReceived.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.Share.Mananger;
    using Assets.Scripts.Module.Tool;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class ShareLeftItem : ViewItem
    {
        public GameObject BtnSelectGameObject;
        public GameObject BtnSelect;
        public Text BtnText;
        public ShareLeftItemData ShareLeftItemData;

        /// <summary>
        /// Shows the highlight object only when isMine is true, which is how a selection elsewhere
        /// can turn this item's highlight off.
        /// </summary>
        public override void OnReceived(bool isMine)
        {
            this.BtnSelectGameObject.SetActive(isMine);
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnSelect).onClick += delegate (GameObject o) {
                this.OnBtnSelect(o);
            };
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// Any argument that is not a ShareLeftItemData throws InvalidCastException at the cast.
        /// IsOpen sets the starting highlight.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            this.ShareLeftItemData = (ShareLeftItemData) data;
            this.BtnText.text = this.ShareLeftItemData.TextString;
            this.BtnSelectGameObject.SetActive(this.ShareLeftItemData.IsOpen);
        }

        /// <summary>
        /// Reads the data stored by RefreshChildData. A Type other than the two handled leaves the
        /// manager unchanged but still calls SendAllViewItem.
        /// </summary>
        private void OnBtnSelect(GameObject obj)
        {
            switch (this.ShareLeftItemData.Type)
            {
                case ShareLeftItemEnum.YaoQingYouLi:
                    AlwaySingle<ShareMananger>.Instance.ChangeYaoQIngYouLi();
                    break;

                case ShareLeftItemEnum.Share:
                    AlwaySingle<ShareMananger>.Instance.ChangeShare();
                    break;

                default:
                    break;
            }
            base.SendAllViewItem();
        }
    }
}
