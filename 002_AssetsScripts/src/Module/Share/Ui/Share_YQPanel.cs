/*
 * Shows the invite screen, which slides in from the right and holds ZhuanPan and ZhongJiang
 * components assigned in the inspector. The share button opens the share sub panel through
 * ShareMananger. Closing destroys the sibling panels before removing this one. ShareMananger's
 * WeiXin listener is registered in OnStart and removed in OnRemove, so it lasts exactly as long as
 * the panel.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.Share.Mananger;
    using UnityEngine;

    public class Share_YQPanel : NBasePanel
    {
        public ZhuanPan.ZhuanPan ShareZhuanPan;
        public ZhongJiang.ZhongJiang ShareZhongJiang;
        public GameObject BtnShare;
        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnShare).onClick += delegate (GameObject o) {
                this.OnBtnShare(o);
            };
            UGUIEventTriggerListener.Get(this.BtnX).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
            AlwaySingle<ShareMananger>.Instance.WeiXinListener();
        }

        protected override void OnInit()
        {
            // These flags are set before the tween starts, so the mask behind the panel is
            // configured from its first frame.
            BaseNMaskCollider.IsCollider = true;
            BaseNMaskCollider.IsColor = true;
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.RightInLeft, delegate {
            });
        }

        protected override void OnRemove()
        {
            AlwaySingle<ShareMananger>.Instance.RemoveListener();
        }

        private void OnBtnShare(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<ShareMananger>.Instance.GoToShareSubPanel();
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // Removal runs in the callback, after DestroyAllNBaseSibling, so the sibling panels go
            // first.
            AlwaySingle<NuiManager>.Instance.DestroyAllNBaseSibling(this, delegate {
                this.RemoveStaticPanel(null, 0);
            });
        }
    }
}
