/*
 * Offers two share targets as buttons that hand off directly to ShareMananger.SharePyq and
 * ShareMananger.ShareHqy, plus a close button. The panel scales in on init and, on close, plays a
 * click sound and removes itself. The share buttons play no sound.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Share.Mananger;
    using UnityEngine;

    public class ShareSubPanel : NBasePanel
    {
        public GameObject BtnSharePyq;
        public GameObject BtnShareHqy;
        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnX).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
            UGUIEventTriggerListener.Get(this.BtnSharePyq).onClick += delegate (GameObject o) {
                this.OnBtnSharePyq(o);
            };
            UGUIEventTriggerListener.Get(this.BtnShareHqy).onClick += delegate (GameObject o) {
                this.OnBtnShareHqy(o);
            };
        }

        protected override void OnInit()
        {
            // The callback is null, so no action is handed to the scale animation.
            BaseNDoTween.StartScaleAnimaton(null, false);
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnSharePyq(GameObject obj)
        {
            AlwaySingle<ShareMananger>.Instance.SharePyq();
        }

        private void OnBtnShareHqy(GameObject obj)
        {
            AlwaySingle<ShareMananger>.Instance.ShareHqy();
        }

        /// <summary>
        /// Removes only this panel. Unlike SharePanel it leaves sibling panels in place.
        /// </summary>
        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            base.RemoveStaticPanel(null, 0);
        }
    }
}
