/*
 * Hosts the share screen. On init it slides in from above and hands DelegateAction to the tween,
 * then fills its scroll view with the list ShareMananger returns for argument 0. Closing first
 * destroys the sibling panels through NuiManager and only then removes this panel, in the
 * callback.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.Share.Mananger;
    using System;
    using UnityEngine;

    public class SharePanel : NBasePanel
    {
        public BaseScrollView ShareScrollView;
        public GameObject BtnX;
        public Action DelegateAction;
        /// <summary>
        /// Set on the first close click and never cleared here, so further clicks during teardown
        /// do nothing.
        /// </summary>
        private bool _isRemoving;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnX).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown, this.DelegateAction);
            this.ShareScrollView.RefreshPrefabs(AlwaySingle<ShareMananger>.Instance.GetShareItemDataDataList(0), false);
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnX(GameObject obj)
        {
            if (!this._isRemoving)
            {
                this._isRemoving = true;
                AlwaySingle<NuiManager>.Instance.DestroyAllNBaseSibling(this, delegate {
                    this.RemoveStaticPanel(null, 0);
                });
            }
        }
    }
}
